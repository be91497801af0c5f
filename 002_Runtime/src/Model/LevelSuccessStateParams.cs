namespace Runtime.Model
{
    /// <summary>
    /// What the level success sequence reads: the number of the level won.
    /// </summary>
    public class LevelSuccessStateParams
    {
        public int LevelNumber;
    }
}
