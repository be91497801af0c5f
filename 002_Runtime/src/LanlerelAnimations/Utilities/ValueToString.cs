/*
 * Turns incoming float, int, bool, string, Object, Vector3 and Vector2 values into text and raises
 * a StringEvent with the result, so it can sit between an event source and a text target. Float
 * and vector overloads use FloatDecimals fixed decimals, and Prefix and Suffix are joined with
 * single spaces when they are non-empty.
 */
using LanlerelAnimations.Events;
using UnityEngine;

namespace LanlerelAnimations.Utilities;

[AddComponentMenu("Lanlerel/Utilities/Value To String")]
public class ValueToString : MonoBehaviour
{
	/// <summary>
	/// Used as the "F" format precision; for example, 2 turns 3.14159 into "3.14".
	/// </summary>
	public int FloatDecimals = 2;

	public string Prefix;

	public string Suffix;

	[Space]
	public StringEvent toString;

	public virtual void ToString(float value)
	{
		// Example: value 5.5, FloatDecimals 1, Suffix "m" and Prefix "Speed" give "Speed 5.5 m".
		string text = value.ToString("F" + FloatDecimals) + (string.IsNullOrEmpty(Suffix) ? "" : (" " + Suffix));
		if (!string.IsNullOrEmpty(Prefix))
		{
			text = Prefix + " " + text;
		}
		toString.Invoke(text);
	}

	public virtual void ToString(int value)
	{
		string text = value.ToString() + (string.IsNullOrEmpty(Suffix) ? "" : (" " + Suffix));
		if (!string.IsNullOrEmpty(Prefix))
		{
			text = Prefix + " " + text;
		}
		toString.Invoke(text);
	}

	/// <summary>
	/// Bool and string overloads pass the text through without Prefix or Suffix.
	/// </summary>
	public virtual void ToString(bool value)
	{
		toString.Invoke(value.ToString());
	}

	public virtual void ToString(string value)
	{
		toString.Invoke(value);
	}

	public virtual void SetPrefix(string value)
	{
		Prefix = value;
	}

	public virtual void SetSufix(string value)
	{
		Suffix = value;
	}

	public virtual void ToString(Object value)
	{
		string text = value.ToString() + (string.IsNullOrEmpty(Suffix) ? "" : (" " + Suffix));
		if (!string.IsNullOrEmpty(Prefix))
		{
			text = Prefix + " " + text;
		}
		toString.Invoke(text);
	}

	/// <summary>
	/// Vector overloads add Prefix but never Suffix.
	/// </summary>
	public virtual void ToString(Vector3 value)
	{
		string text = value.ToString("F" + FloatDecimals);
		if (!string.IsNullOrEmpty(Prefix))
		{
			text = Prefix + " " + text;
		}
		toString.Invoke(text);
	}

	public virtual void ToString(Vector2 value)
	{
		string text = value.ToString("F" + FloatDecimals);
		if (!string.IsNullOrEmpty(Prefix))
		{
			text = Prefix + " " + text;
		}
		toString.Invoke(text);
	}
}
