/*
 * Lists two patrol choices: LastWaypoint and UseRuntimeSet.
 */
namespace LanlerelAnimations.Controller.AI
{
    public enum  PatrolType { LastWaypoint, UseRuntimeSet }
}
