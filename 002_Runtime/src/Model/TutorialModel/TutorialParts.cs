using Runtime.Model.Runner;

namespace Runtime.Model.TutorialModel
{
    public enum TutorialStates
    {
        NotStarted,
        Started,
        Completed
    }

    /// <summary>
    /// The tutorial's arrow: the building the player picked, the energy it asks for, whether it
    /// points and whether it was followed.
    /// </summary>
    public class ArrowPointerSignal
    {
        public TutorialBuildingPointer SelectedBuilding;
        public int TutorialBuildingValue;
        public bool IsPointing;
        public bool GotoBased;
    }

    public class TutorialBuildingPointer
    {
        public HqBuildingType HqBuildingType;
    }
}
