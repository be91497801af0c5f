namespace Runtime.Signals
{
    /// <summary>
    /// The step count sent with ModelSignals.onMoneyBuildingStepCount.
    /// </summary>
    public class StepVo
    {
        public readonly int stepCount;

        public StepVo(int stepCount) => this.stepCount = stepCount;
    }
}
