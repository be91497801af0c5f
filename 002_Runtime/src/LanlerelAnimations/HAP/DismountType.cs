/*
 * Three dismount choices: Random, Input, or Last.
 */
namespace LanlerelAnimations.HAP
{
   public enum DismountType { Random, Input, Last };
}
