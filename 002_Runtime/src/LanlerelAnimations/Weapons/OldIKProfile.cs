/*
 * Abstract ScriptableObject base for IK profiles; subclasses override either empty hook, each
 * given the weapon owner.
 */
using UnityEngine;

namespace LanlerelAnimations.Weapons
{
	public abstract class OldIKProfile : ScriptableObject
	{
		public virtual void LateUpdate_IK(IMWeaponOwner weaponOwner)
		{
		}

		public virtual void OnAnimator_IK(IMWeaponOwner weaponOwner)
		{
		}
	}
}
