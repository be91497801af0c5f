// Stand-in for the maker's MVC framework screen signals (MVC.Base.Runtime.Signals) and the screen manager that acts on
// them: a screen is a screen view's object, opened and closed by activating it; a key names the screens whose view
// class name starts with it.
using System;
using System.Collections.Generic;
using System.Linq;
using MVC.Base.Runtime.Abstract.View;
using MVC.Base.Runtime.Impl.Signals;
using strange.extensions.signal.impl;
using UnityEngine;

namespace MVC.Base.Runtime.Signals
{
    public class ScreenSignals
    {
        public readonly Signal<bool> CloseAll = new Signal<bool>();
        public readonly Signal ClosePanelSignal = new Signal();
        public readonly Signal<Type> Open = new Signal<Type>();
        /// <summary>A screen by key turned on or off.</summary>
        public readonly Signal<Key, bool> onScreenActivated = new Signal<Key, bool>();

        /// <summary>Screens opened by type or key, the last on top.</summary>
        private readonly List<GameObject> _opened = new List<GameObject>();

        /// <summary>The screens opened by type through Open: the popups over the game.</summary>
        private readonly List<GameObject> _popups = new List<GameObject>();

        public ScreenSignals()
        {
            Open.AddListener(type =>
            {
                foreach (var screen in Screens(v => type.IsInstanceOfType(v) || v.GetComponent(type)))
                {
                    screen.SetActive(true);
                    _opened.Remove(screen);
                    _opened.Add(screen);
                    if (!_popups.Contains(screen)) _popups.Add(screen);
                }
            });
            ClosePanelSignal.AddListener(() =>
            {
                var top = _opened.LastOrDefault(s => s && s.activeSelf);
                if (top) Close(top);
            });
            CloseAll.AddListener(_ =>
            {
                foreach (var screen in _opened.ToArray()) Close(screen);
            });
        }

        public bool AnyInternalScreenOpens() => _popups.Any(s => s && s.activeInHierarchy);

        /// <summary>Opens the screens whose view class name starts with the key; Clear closes every open screen.</summary>
        public void DispatchPopPanel(PopPanelArgs args)
        {
            if (args.StateOperator == MVC.Base.Runtime.Enums.ScreenManagerState.StateOperator.Clear)
            {
                CloseAll.Dispatch(true);
                return;
            }

            foreach (var screen in Screens(v => v.GetType().Name.StartsWith(args.PanelKey)))
            {
                screen.SetActive(true);
                _opened.Remove(screen);
                _opened.Add(screen);
            }
        }

        public void DispatchClearPanel(string panelKey)
        {
            foreach (var screen in Screens(v => v.GetType().Name.StartsWith(panelKey))) Close(screen);
        }

        public void Send(ScreenCloseSignal signal)
        {
            foreach (var screen in Screens(v => v.GetType().Name.StartsWith(signal.screen.ToString()))) Close(screen);
        }

        private void Close(GameObject screen)
        {
            _opened.Remove(screen);
            if (screen) screen.SetActive(false);
        }

        private static IEnumerable<GameObject> Screens(Func<MVCScreenView, bool> match) =>
            GameObject.AllLive().Where(g => g.GetComponents<MVCScreenView>().Any(match)).ToArray();
    }
}

namespace MVC.Base.Runtime.Impl.Signals
{
    /// <summary>Asks the screen manager to close the screens of a key.</summary>
    public class ScreenCloseSignal
    {
        public readonly object screen;

        public ScreenCloseSignal(object screen) => this.screen = screen;
    }
}
