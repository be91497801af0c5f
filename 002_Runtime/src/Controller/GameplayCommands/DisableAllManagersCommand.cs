/*
 * Shuts down gameplay in two stages. First it deactivates every direct child of the injected
 * context object and dispatches CloseAll with true. Then it starts a coroutine on the update
 * provider. One frame later that coroutine deactivates the player soldiers and bullet holders it
 * finds and returns the drop boxes it finds to their pool.
 */
using System.Collections;
using MVC.Base.Runtime.Abstract.Injectable.Provider;
using MVC.Base.Runtime.Concrete.Controller;
using MVC.Base.Runtime.Signals;
using Runtime.Behaviours.Collectables.DropBox;
using Runtime.Entity.Animations;
using Runtime.Entity.Units;
using Runtime.Model.Unit;
using Runtime.Signals;
using UnityEngine;

namespace Runtime.Controller.GameplayCommands
{
    public class DisableAllManagersCommand : MVCCommand
    {
        [Inject] private GameObject context { get; set; }
        [Inject] private ScreenSignals screenSignals { get; set; }
        [Inject] private IUpdateProvider updateProvider { get; set; }

        public override void Execute()
        {
            foreach (Transform child in context.transform)
            {
                child.gameObject.SetActive(false);
            }

            screenSignals.CloseAll.Dispatch(true);
            // The coroutine runs on the injected update provider, so the sweep happens after
            // Execute has returned.
            updateProvider.StartCoroutine(DestroyOnNextFrame());
        }

        private IEnumerator DestroyOnNextFrame()
        {
            // Yielding null resumes on the next frame.
            yield return null;

            // By default FindObjectsOfType returns only active objects, so objects already
            // switched off above are not found again.
            var allPlayerSoldiers = UnityEngine.Object.FindObjectsOfType<PlayerSoldier>();
            var allBulletHolders = UnityEngine.Object.FindObjectsOfType<BulletHolder>();
            var allDropBoxes = UnityEngine.Object.FindObjectsOfType<Box>();

            for (int i = 0; i < allPlayerSoldiers.Length; i++)
            {
                allPlayerSoldiers[i].gameObject.SetActive(false);
            }

            for (int i = 0; i < allBulletHolders.Length; i++)
            {
                allBulletHolders[i].gameObject.SetActive(false);
            }

            for (int i = 0; i < allDropBoxes.Length; i++)
            {
                // Drop boxes are handed back through ReturnToPool rather than only being
                // deactivated.
                allDropBoxes[i].ReturnToPool();
            }
        }
    }
}
