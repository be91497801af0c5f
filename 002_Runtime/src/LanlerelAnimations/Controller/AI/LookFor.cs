/*
 * Lists nine kinds of source that a search can look through.
 */
namespace LanlerelAnimations.Controller.AI
{
    public enum LookFor { AnimalPlayer, Tags, UnityTags, Zones, GameObject ,ClosestWayPoint,CurrentTarget, TransformVar , GameObjectVar}
}
