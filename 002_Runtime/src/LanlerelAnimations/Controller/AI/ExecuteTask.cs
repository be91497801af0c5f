/*
 * Lists three moments a task can run: on start, update, or exit.
 */
namespace LanlerelAnimations.Controller.AI
{
    public enum ExecuteTask { OnStart, OnUpdate, OnExit }
}
