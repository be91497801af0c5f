using strange.extensions.signal.impl;

namespace Runtime.Signals
{
    /// <summary>
    /// Level flow signals. Initialisation, start and handler startup are split into separate steps,
    /// so listeners can react at each stage.
    /// </summary>
    public class LevelSignals
    {
        public readonly Signal InitializeCurrentLevel = new Signal();
        /// <summary>
        /// The config of the level being set up, once its player is in place, for the enemies.
        /// </summary>
        public readonly Signal<Data.ValueObject.LevelVo> OnLevelConfigLoaded = new Signal<Data.ValueObject.LevelVo>();
        public readonly Signal OnLevelInitialized = new Signal();
        public readonly Signal LevelStart = new Signal();

        public readonly Signal StartHandlers = new Signal();
        public readonly Signal LevelSuccess = new Signal();
        public readonly Signal LevelFail = new Signal();
        public readonly Signal SaveLevel = new Signal();
        
        /// <summary>
        /// Raised after a level ends, to say the switch to the next level can go ahead.
        /// </summary>
        public readonly Signal ReadyToSwitchNextLevel = new Signal();
        /// <summary>
        /// Debug: the level index to switch to.
        /// </summary>
        public readonly Signal<int> SetTempLevel = new Signal<int>();

        public readonly Signal OnSectionComplete = new Signal();
        public readonly Signal OnNewSectionLoaded = new Signal();
        public readonly Signal<LevelFinishedEventProperties> LevelFinishedEvent = new Signal<LevelFinishedEventProperties>();
        
    }
}
