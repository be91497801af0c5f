/*
 * Lists the two parties something can apply to: Self or Target.
 */
namespace LanlerelAnimations.Controller.AI
{
    public enum Affected { Self, Target  }
}
