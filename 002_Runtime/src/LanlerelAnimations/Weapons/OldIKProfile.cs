using UnityEngine;

namespace LanlerelAnimations.Weapons
{
	// Token: 0x020003BF RID: 959
	public abstract class OldIKProfile : ScriptableObject
	{
		/// <summary>
		/// Both hooks default to no-ops, so a profile overrides only the ones it needs.
		/// </summary>
		public virtual void LateUpdate_IK(IMWeaponOwner RC)
		{
		}

		public virtual void OnAnimator_IK(IMWeaponOwner RC)
		{
		}
	}
}
