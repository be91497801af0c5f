namespace Runtime.Model.Level
{
    /// <summary>
    /// A level entered for the first time, with the number of steps its money building takes.
    /// </summary>
    public interface ILevelControllerFirstTime
    {
        int StepCount { get; }
    }
}
