namespace Runtime.Model.Constructable
{
    /// <summary>
    /// Resets the resource and pool controllers between levels; they keep no state, so nothing is reset.
    /// </summary>
    public class ResourceAndPoolController
    {
        public static ResourceAndPoolController GetInstance { get; } = new ResourceAndPoolController();

        public void ResetControllers()
        {
        }
    }

    public class AnimatorController
    {
        public static AnimatorController Instance { get; } = new AnimatorController();

        public void DestroySignal()
        {
        }
    }

    /// <summary>
    /// Node spawning and the Doozy UI have no instance: GetInstance is null.
    /// </summary>
    public class NodeSpawnController
    {
        public static NodeSpawnController GetInstance => null;

        public void Reset()
        {
        }
    }

    public class DoozyManager
    {
        public static DoozyManager GetInstance => null;

        public void Reset()
        {
        }
    }

    public static class ObjectExt
    {
        public static bool IsNull(this object obj) => obj == null;
    }
}
