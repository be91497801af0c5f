using Runtime.Model;

namespace Runtime.Data.ValueObject.Wrapper
{
    /// <summary>
    /// An amount of a resource held or asked for.
    /// </summary>
    public class ResourceContainer
    {
        public readonly ReactiveValue<float> Amount = new ReactiveValue<float>();
    }

    /// <summary>
    /// What the player starts the HQ with: its level and resource buildings.
    /// </summary>
    public class StartingHqLevelData
    {
        public int Level;
        public System.Collections.Generic.List<CurrencyVo> Resources = new System.Collections.Generic.List<CurrencyVo>();
    }
}
