using Runtime.Context;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Example
{
    /// <summary>
    /// The scenes, built in code in their plainest form: what the game's code looks up, nothing for looks.
    /// </summary>
    public static class Scenes
    {
        public const string Game = "Game";
        public const string UI = "UI";

        public static void Register()
        {
            SceneManager.Register(Game, () => new GameObject("GameContext").AddComponent<GameContextRoot>());
            SceneManager.Register(UI, () => new GameObject("UIContext").AddComponent<UIContextRoot>());
        }
    }
}
