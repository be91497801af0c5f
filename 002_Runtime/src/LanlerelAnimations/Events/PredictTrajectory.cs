namespace LanlerelAnimations.Events
{
    /// <summary>Show or Hide the Trajectory Prediction  </summary>
    public delegate void PredictTrajectory(bool show);
}
