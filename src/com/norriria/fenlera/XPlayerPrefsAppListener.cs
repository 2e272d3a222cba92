namespace com.norriria.fenlera
{
    /// <summary>
    /// Writes XPlayerPrefs to disk when the app goes to the background or quits, once hooked.
    /// </summary>
    public class XPlayerPrefsAppListener : SingletonMono<XPlayerPrefsAppListener>
    {
        private bool isHooked = false;

        public void Init()
        {
            XPlayerPrefs.Init();
        }

        public void HookListener()
        {
            isHooked = true;
        }

        private void OnApplicationPause(bool paused)
        {
            if (isHooked && paused)
            {
                XPlayerPrefs.Save();
            }
        }

        private void OnApplicationQuit()
        {
            if (isHooked)
            {
                XPlayerPrefs.Save();
            }
        }
    }
}
