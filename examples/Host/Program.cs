using UnityEngine;

namespace Host
{
    public static class Program
    {
        public static void Main()
        {
            Engine.Reset();
            Engine.EchoLog = true;
            Scenes.RegisterBoot();
            Engine.LoadSceneNow("Boot");
            Engine.RunSeconds(3);
            Application.Quit();
        }
    }
}
