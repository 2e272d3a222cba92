using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.norriria.fenlera
{
    /// <summary>
    /// Tells bound listeners when the app comes back to the front.
    /// </summary>
    public class GWAppState : SingletonMono<GWAppState>
    {
        private bool isInitialized = false;
        private readonly Dictionary<string, Action> onGameIsFocused = new Dictionary<string, Action>();

        public void Initialize()
        {
            isInitialized = true;
        }

        /// <summary>
        /// The name identifies the binding, so binding again under the same name replaces it.
        /// </summary>
        public void BindEvent_OnGameIsFocused(Action action, string name)
        {
            onGameIsFocused[name] = action;
        }

        private void OnApplicationFocus(bool focused)
        {
            if (!isInitialized || !focused)
            {
                return;
            }
            foreach (var action in new List<Action>(onGameIsFocused.Values))
            {
                action();
            }
        }
    }
}
