/*
 * Shows war progress as a row of flags and a bar with a moving army marker. SetFlagCount adds or
 * removes flag objects to match a count and recolors them, and SetProgress tweens the bar fill and
 * the marker between two anchor positions.
 */
using System.Collections.Generic;
using DG.Tweening;
using MVC.Base.Runtime.Abstract.View;
using UnityEngine;
using UnityEngine.UI;

namespace Runtime.Views.Screens
{
    public class WarProgressScreensView : MVCScreenView
    {
        [SerializeField] private Transform barStart;
        [SerializeField] private Transform barEnd;

        [SerializeField] private Image blueProgress;
        [SerializeField] private Image blueArmy;

        [SerializeField] private GameObject pfFlag;
        [SerializeField] private Transform flagRoot;

        private List<GameObject> flags = new List<GameObject>();

        public void SetFlagCount(int flagCount)
        {
            while (flags.Count < flagCount)
            {
                var flag = Instantiate(pfFlag, flagRoot);
                flags.Add(flag);
            }

            // Surplus flags are taken from the front of the list and destroyed.
            while (flags.Count > flagCount)
            {
                var flag = flags[0];
                flags.RemoveAt(0);
                Destroy(flag);
            }

            UpdateFlagColors();
        }

        private void UpdateFlagColors()
        {
            int index = 0;

            foreach (var flag in flags)
            {
                var color = new Color(1, 1, 1, 0.5f);

                if (index == 0)
                    color = Color.white;
                else if (index == 1)
                    color = new Color(1, 1, 1, 0);

                flag.GetComponentInChildren<Image>().color = color;
                index++;
                // Each flag moves to first sibling in list order, so the last flag in the list
                // ends first in the hierarchy; the first in the list is white, the second clear,
                // the rest half transparent.
                flag.transform.SetAsFirstSibling();
            }
        }

        private float _lastProgress;
        private float _lastPart;

        public void SetProgress(float progress, int part)
        {
            var begin = barStart.position.x;
            var end = barEnd.position.x;

            // Linear interpolation between the anchors' x: progress 0.25 with start 0 and end 400
            // gives 100.
            var value = (1f - progress) * begin + progress * end;
            var diff = part - _lastPart;
            // A quarter second per part gained since the last call: going from 2 to 5 takes 0.75
            // s, while no change gives zero time.
            var time = diff * 0.25f;
            // Killing running tweens first lets a new call replace an unfinished move instead of
            // competing with it.
            blueArmy.transform.DOKill();
            blueProgress.DOKill();
            blueArmy.transform.DOMoveX(value, time);
            blueProgress.DOFillAmount(progress, time);

            _lastProgress = progress;
            _lastPart = part;
        }
    }
}
