using UnityEngine;

namespace LanlerelAnimations.Weapons
{
	// Token: 0x020003BA RID: 954
	[CreateAssetMenu(menuName = "Lanlerel Animations/Weapons/IK/Gun Combat IK", order = 1230)]
	public class GunCombatIK : OldIKProfile
	{
		/// <summary>
		/// Replaces the base hook with an empty body, so this profile does nothing during the
		/// animator IK pass.
		/// </summary>
		public override void OnAnimator_IK(IMWeaponOwner RC)
		{
		}

		static GunCombatIK()
		{
		}

		// Token: 0x04000F64 RID: 3940
		private static readonly Keyframe[] KeyFrames;

		// Token: 0x04000F65 RID: 3941
		[Space]
		public Vector3 RightHandOffset;

		// Token: 0x04000F66 RID: 3942
		public Vector3 LeftHandOffset;

		// Token: 0x04000F67 RID: 3943
		public float Smoothness;

		// Token: 0x04000F68 RID: 3944
		public float HandDistance;

		// Token: 0x04000F69 RID: 3945
		public AnimationCurve HandIKDistance;
	}
}
