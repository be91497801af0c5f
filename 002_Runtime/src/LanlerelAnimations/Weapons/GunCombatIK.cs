/*
 * Gun-combat IK profile asset, creatable from Unity's asset menu, storing hand offsets,
 * smoothness, hand distance and a hand-distance curve that are edited in the inspector.
 */
using UnityEngine;

namespace LanlerelAnimations.Weapons
{
	[CreateAssetMenu(menuName = "Lanlerel Animations/Weapons/IK/Gun Combat IK", order = 1230)]
	public class GunCombatIK : OldIKProfile
	{
		public override void OnAnimator_IK(IMWeaponOwner weaponOwner)
		{
		}

		static GunCombatIK()
		{
		}

		private static readonly Keyframe[] KeyFrames;

		/// <summary>
		/// Space only adds a gap above this field in the Unity inspector.
		/// </summary>
		[Space]
		public Vector3 RightHandOffset;

		public Vector3 LeftHandOffset;

		public float Smoothness;

		public float HandDistance;

		public AnimationCurve HandIKDistance;
	}
}
