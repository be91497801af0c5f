/*
 * Helicopter rocket weapon that overrides the fire effect with nothing.
 */
namespace Runtime.Entity.Weapons
{
    public class HelicopterRocketWeapon : BaseWeapon
    {
        public override void DoFireEffect()
        {
            
        }
    }
}
