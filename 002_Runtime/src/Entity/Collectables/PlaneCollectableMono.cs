using Runtime.Entity.Stack;

namespace Runtime.Entity.Collectables
{
    /// <summary>
    /// A plane carried as a collectable, by kind and level.
    /// </summary>
    public class PlaneCollectableMono : CollectableMono
    {
        public int PlaneType;
        public int PlaneLevel;
    }
}
