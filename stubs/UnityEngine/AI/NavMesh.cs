// Stand-in for UnityEngine.AI NavMesh and NavMeshObstacle: Unity's built-in area names, and the obstacle as a component.
namespace UnityEngine.AI
{
    public static class NavMesh
    {
        private static readonly string[] Areas = { "Walkable", "Not Walkable", "Jump" };

        public static int GetAreaFromName(string areaName) => System.Array.IndexOf(Areas, areaName);
    }

    public class NavMeshObstacle : Behaviour
    {
    }
}
