/*
 * Drives the title and manga screens by taps and frame steps, then checks which popups appear,
 * which scene loads and what is stored. Each test inherits World, so it starts on a fresh device,
 * and BootToTitle or Enter brings the game up before any tap. Flags and PlayerPrefs written before
 * booting choose the path taken: a new game, the continue prompt, the review prompt, or the ending
 * strip instead of the opening.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class TitleTests : World
    {
        [Fact]
        public void StartPlaysTheMangaOnANewGame()
        {
            BootToTitle();
            // One boot on a fresh device leaves the play count at 1, so a boot counts as one play.
            Assert.Equal(1, UserData.GetPlayCount());
            Tap("ButtonStart");
            Assert.True(Engine.RunUntil(() => Scene == "MangaScene", 60));
        }

        [Fact]
        public void ASavedGameAsksFirstAndYesDeletesIt()
        {
            // The GameStart flag marks existing progress; with it set, Start asks for confirmation
            // instead of leaving the title.
            UserData.SetFlag("GameStart");
            BootToTitle();
            Tap("ButtonStart");
            Engine.Step();
            // One Step is enough for the popup to be instantiated; the "(Clone)" suffix is what
            // Unity gives an instantiated prefab.
            Assert.NotNull(GameObject.Find("Popup_Continue(Clone)"));
            // The label is read only after 0.2 s, once the popup has filled it in.
            Engine.RunSeconds(0.2f);
            Assert.Contains("保存データ", GameObject.Find("Popup_Continue(Clone)/Text").GetComponent<TextMeshProUGUI>().text);
            // No closes the popup and keeps the flag, so Start can be pressed again to reach Yes.
            Tap("ButtonNo");
            Engine.Step();
            Assert.Null(GameObject.Find("Popup_Continue(Clone)"));

            Tap("ButtonStart");
            Engine.Run(2);
            Tap("ButtonYes");
            // Yes clears GameStart at once, before the scene change.
            Assert.False(UserData.GetFlag("GameStart"));
            Assert.True(Engine.RunUntil(() => Scene == "MangaScene", 60));
        }

        [Fact]
        public void SoundSwitchIsKeptAcrossStarts()
        {
            BootToTitle();
            Assert.True(GameObject.Find("SoundON") != null);
            Tap("ButtonSound");
            Assert.Null(GameObject.Find("SoundON"));
            Assert.NotNull(GameObject.Find("SoundOFF"));
            // Quit followed by Restart keeps the files but drops memory, so the OFF state after
            // the reboot must come from saved data.
            Application.Quit();

            Restart();
            BootToTitle();
            Assert.NotNull(GameObject.Find("SoundOFF"));
            // Turning sound off shows up as a global listener volume of 0.
            Assert.Equal(0f, AudioListener.volume);
        }

        [Fact]
        public void LinksOpenTheirPages()
        {
            BootToTitle();
            Tap("ButtonOtherApp");
            Tap("ButtonBanner");
            Tap("ButtonPrivacyPolicy");
            // Skip(Count - 3) keeps only the last three opened URLs, in the order of the taps.
            Assert.Equal(new[] { URL.OtherAppURL(), URL.HelpTheCat1URL(), URL.PrivacyPolicyURL() }, Application.OpenedURLs.Skip(Application.OpenedURLs.Count - 3));
            Assert.True(Logged("Analytics.CustomEvent OnClickOtherApp"));
        }

        [Fact]
        public void TheLogoAsksForAReviewEveryThirdPlayUntilRefused()
        {
            // PlayCount is written directly and EndAnimation is re-sent instead of rebooting; a
            // count of 1 gives no popup, while 3 below does.
            PlayerPrefs.SetInt("PlayCount", 1);
            BootToTitle();
            GameObject.Find("Logo").SendMessage("EndAnimation");
            Engine.Step();
            Assert.Null(GameObject.Find("Popup_Review(Clone)"));

            PlayerPrefs.SetInt("PlayCount", 3);
            GameObject.Find("Logo").SendMessage("EndAnimation");
            Engine.RunSeconds(0.2f);
            Assert.Contains("評価", GameObject.Find("Popup_Review(Clone)/Text").GetComponent<TextMeshProUGUI>().text);
            // The review button opens the store URL and the popup is gone one frame later.
            Tap("ButtonReview");
            Assert.Equal(URL.GetStoreURL(), Application.OpenedURLs.Last());
            Engine.Step();
            Assert.Null(GameObject.Find("Popup_Review(Clone)"));

            // The count is still 3, so the popup returns; NotShow then records a lasting refusal.
            GameObject.Find("Logo").SendMessage("EndAnimation");
            Engine.Step();
            Tap("ButtonNotShow");
            Assert.True(UserData.IsGetNoReviewPopup());
            Engine.Step();
            GameObject.Find("Logo").SendMessage("EndAnimation");
            Engine.Step();
            // After the refusal, even a count that showed the popup before shows nothing.
            Assert.Null(GameObject.Find("Popup_Review(Clone)"));
        }
    }

    public class MangaTests : World
    {
        /// <summary>
        /// Each page turn moves a strip by 1000 in local x, so the x value tells which page is in
        /// view.
        /// </summary>
        static float StripX(string strip) => GameObject.Find("CanvasManga/" + strip).transform.localPosition.x;

        [Fact]
        public void OpeningPagesThenTheGame()
        {
            Enter("MangaScene");
            // The first page has no Return button, and a new game has no Ending strip.
            Assert.Null(GameObject.Find("ButtonReturn"));
            Assert.Null(GameObject.Find("CanvasManga/Ending"));
            Tap("ButtonNext");
            // The 0.6 s waits let each slide finish before the position is read or the next tap is
            // sent.
            Engine.RunSeconds(0.6f);
            Assert.Equal(-1000f, StripX("Opening"), 1);
            Tap("ButtonReturn");
            Engine.RunSeconds(0.6f);
            Assert.Equal(0f, StripX("Opening"), 1);
            Assert.Null(GameObject.Find("ButtonReturn"));
            Tap("ButtonNext");

            // The tap above plus four more make five turns: 5 × -1000 gives the -5000 checked
            // below, and the scene is still MangaScene until the next tap.
            for (int page = 1; page < 5; page++)
            {
                Engine.RunSeconds(0.6f);
                Tap("ButtonNext");
            }
            Engine.RunSeconds(0.6f);
            Assert.Equal(-5000f, StripX("Opening"), 1);
            Assert.Equal("MangaScene", Scene);
            Tap("ButtonNext");
            Assert.True(Engine.RunUntil(() => Scene == "GameScene", 60));
        }

        [Fact]
        public void AfterTheClearTheEndingLeadsToTheClearScene()
        {
            // With GameClear set, only the Ending strip is built; four turns reach -4000, and one
            // more tap goes to ClearScene.
            UserData.SetFlag("GameClear");
            Enter("MangaScene");
            Assert.Null(GameObject.Find("CanvasManga/Opening"));
            for (int page = 0; page < 4; page++)
            {
                Tap("ButtonNext");
                Engine.RunSeconds(0.6f);
            }
            Assert.Equal(-4000f, StripX("Ending"), 1);
            Tap("ButtonNext");
            Assert.True(Engine.RunUntil(() => Scene == "ClearScene", 60));
        }

        [Fact]
        public void SynopsisPopupOpensAndCloses()
        {
            Enter("MangaScene");
            Tap("ButtonSynopsis");
            Engine.RunSeconds(0.2f);
            Assert.StartsWith("海賊たち", GameObject.Find("Popup_Synopsis(Clone)/Text").GetComponent<TextMeshProUGUI>().text);
            Tap("ButtonClose");
            Engine.Step();
            Assert.Null(GameObject.Find("Popup_Synopsis(Clone)"));
        }
    }
}
