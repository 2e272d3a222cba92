using UnityEngine;

namespace com.norriria.fenlera
{
    /// <summary>
    /// Starts the SDK's shared systems and pauses the game while an ad covers it.
    /// </summary>
    public class FenleraSystem
    {
        private static float pausedTimeScale = 1f;
        private static bool isPaused = false;

        /// <summary>
        /// Starts analytics; ads, payment and saves are started by their own Init calls.
        /// </summary>
        public static void InitAllSystem()
        {
            FenleraTrackerMgr.Instance.Init();
        }

        /// <summary>
        /// Stops game time and audio while active; lifting the pause restores the time scale the
        /// game had.
        /// </summary>
        public static void SetGamePauseActive(bool active)
        {
            if (active == isPaused)
            {
                return;
            }
            isPaused = active;
            if (active)
            {
                pausedTimeScale = Time.timeScale;
                Time.timeScale = 0f;
            }
            else
            {
                Time.timeScale = pausedTimeScale;
            }
            AudioListener.pause = active;
        }
    }
}
