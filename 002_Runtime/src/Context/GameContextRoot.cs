using UnityEngine;

namespace Runtime.Context
{
    /// <summary>
    /// Root object of the game scene: creates GameContext and passes the application messages on to it.
    /// </summary>
    public class GameContextRoot : MonoBehaviour
    {
        private GameContext _context;

        private void Awake() => _context = (GameContext)new GameContext().Start(this);

        private void OnApplicationPause(bool isPaused) => _context.OnApplicationPause(isPaused);

        private void OnApplicationQuit() => _context.OnApplicationQuit();
    }
}
