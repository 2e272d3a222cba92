/*
 * Drives the game without a screen from boot to the first room through Engine, tapping objects by
 * name and printing the visible texts at each stop. Main resets the engine and points
 * persistentDataPath into a player-data folder beside the executable before any scene registers or
 * loads, so the save written at Quit lands where the next run reads it. Until, Tap and ShowScreen
 * are the only ways Main touches the scenes, and Until throws when a wait runs out, which ends the
 * run.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using com.norriria.fenlera.webview;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// Plays the Unity player's part: boot, title, Start, the opening manga, the first room; then
    /// quits, which writes PlayerPrefs and the save file. A second run finds the saved game.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            Engine.Reset();
            Engine.EchoLog = true;
            Application.persistentDataPath = Path.Combine(AppContext.BaseDirectory, "player-data");
            Scenes.RegisterAll();

            Engine.LoadSceneNow("Boot");
            Until("the title", () => GameObject.Find("TitleManager") != null);
            Engine.RunSeconds(1);
            ShowScreen("title");
            ShowPromotionPanel();
            Tap("ButtonStart");
            Engine.RunSeconds(1);

            // When the continue popup is up, ButtonNo closes it before ButtonContinue is tapped;
            // otherwise the run goes through the opening manga.
            if (GameObject.Find("Popup_Continue(Clone)") != null)
            {
                ShowScreen("continue popup");
                Tap("ButtonNo");
                Tap("ButtonContinue");
            }
            else
            {
                Until("the manga", () => GameObject.Find("CanvasManga") != null);
                Engine.RunSeconds(1);
                // Six taps, for pages 0 to 5, match the six Opening pages that Scenes builds.
                for (int page = 0; page <= 5; page++)
                {
                    Tap("ButtonNext");
                    Engine.RunSeconds(0.6f);
                }
            }

            Until("the game", () => GameObject.Find("Room1(Clone)") != null);
            Engine.RunSeconds(1);
            ShowScreen("game scene");
            if (GameObject.Find("Popup_Tutorial1(Clone)") != null)
            {
                Tap("Tutorial1");
                // One Step lets the first tap take effect before Tutorial2, which is built hidden,
                // is looked up.
                Engine.Step();
                Tap("Tutorial2");
                Engine.RunSeconds(0.5f);
            }
            Tap("WhiteCat");
            Engine.RunSeconds(0.5f);
            ShowScreen("room 1");

            Application.Quit();
            Console.WriteLine("Saved to " + Application.persistentDataPath);
        }

        /// <summary>
        /// Online, the promotion panel opens 2 s after launch and fills from the ad server in real time;
        /// with the server stand-in up (BESTHTTP_SERVER), prints it once its items show.
        /// </summary>
        static void ShowPromotionPanel()
        {
            Engine.RunSeconds(1.5f);
            var panel = UnityEngine.Object.FindObjectOfType<SimpleWebview>();
            // Polls up to 3000 times with a 1 ms sleep each, so the wait runs in real time. It
            // ends once Items has children and every one of them is active, or when the count runs
            // out. A missing panel skips the loop.
            for (int i = 0; i < 3000 && panel != null
                && (panel.ItemContents.childCount == 0 || panel.ItemContents.Cast<Transform>().Any(t => !t.gameObject.activeSelf)); i++)
            {
                Thread.Sleep(1);
                Engine.Step();
            }
            if (panel == null) return;
            ShowScreen("promotion panel");
            foreach (Transform item in panel.ItemContents) Console.WriteLine(item.name);
        }

        static void Until(string what, Func<bool> condition)
        {
            if (!Engine.RunUntil(condition, 600)) throw new Exception("the player never reached " + what);
        }

        static void Tap(string name)
        {
            Console.WriteLine("> tap " + name);
            Engine.Tap(GameObject.Find(name));
        }

        static void ShowScreen(string title)
        {
            Console.WriteLine("--- on screen: " + title + " ---");
            foreach (var (name, text) in Engine.ScreenTexts())
                Console.WriteLine(name + ": " + text.Replace("\n", " "));
        }
    }
}
