/*
 * Scene-level tests that enter GameScene, HintScene and ClearScene through the World harness and
 * play them by tapping named objects. They check UserData flags, prefs counters and which clone
 * sits in the Room, Detail and Detail2 containers. Plain registers a bare object under a prefab
 * path, so room changes and close-ups can be checked by clone name alone. Waits are sized to the
 * click guards and blackouts seen in the core tests. The test doubles for the ad SDK and for
 * Application record what was shown and which URLs were opened, and the assertions read those
 * records.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class GameSceneTests : World
    {
        /// <summary>
        /// Looked up on every use instead of cached, so it follows the GameManager of whichever
        /// scene is loaded now.
        /// </summary>
        static GameManager Game => GameObject.Find("GameManager").GetComponent<GameManager>();
        /// <summary>
        /// Name of the only child under the named container, or null when it is empty.
        /// SingleOrDefault throws if there are two or more children, so each use also checks that
        /// the container holds at most one object.
        /// </summary>
        static string Child(string parent) => GameObject.Find(parent).transform.Cast<Transform>().Select(t => t.name).SingleOrDefault();
        static string TapText => GameObject.Find("NText")?.GetComponent<TextMeshProUGUI>().text;

        /// <summary>
        /// The factory makes a bare object named after the last path segment. For example,
        /// Prefabs/Room2/Room2 gives Room2, which shows up as Room2(Clone).
        /// </summary>
        static void Plain(string path) => Engine.RegisterPrefab(path, () => Make(path.Substring(path.LastIndexOf('/') + 1)));

        [Fact]
        public void TheFirstPlayShowsTheTutorialAndRoomOne()
        {
            Enter("GameScene");
            // The first entry sets GameStart, shows room 1 with its room name, and opens the
            // tutorial popup, which raises showPopup.
            Assert.True(UserData.GetFlag("GameStart"));
            Assert.Equal("地下1F:仓库", GameObject.Find("RoomName").GetComponent<TextMeshProUGUI>().text);
            Assert.Equal("Room1(Clone)", Child("Room"));
            Assert.True(UserData.showPopup);
            Tap("Tutorial1");
            Engine.Step();
            Assert.NotNull(GameObject.Find("Tutorial2"));
            // Tapping through both tutorial pages destroys the popup, sets TutorialFinish and
            // clears showPopup. The reload below then shows no tutorial.
            Tap("Tutorial2");
            Engine.Step();
            Assert.Null(GameObject.Find("Popup_Tutorial1(Clone)"));
            Assert.True(UserData.GetFlag("TutorialFinish"));
            Assert.False(UserData.showPopup);

            Engine.LoadSceneNow("GameScene");
            Engine.RunSeconds(0.5f);
            Assert.Null(GameObject.Find("Popup_Tutorial1(Clone)"));
        }

        [Fact]
        public void ArrowsChangeRoomsUnderBlackoutButNotDuringAPopup()
        {
            Plain("Prefabs/Room2/Room2");
            Plain("Prefabs/Room3/Room3");
            Enter("GameScene");
            Game.SetArrow("LR");
            Engine.RunSeconds(0.4f);
            // While the tutorial popup is open, the right arrow does nothing: the room number
            // stays 1 and Room2 is not built.
            Tap("RightButton");
            Assert.Equal(1, UserData.nowRoomNumber);
            Assert.Null(GameObject.Find("Room2(Clone)"));

            Tap("Tutorial1"); Engine.Step(); Tap("Tutorial2"); Engine.Step();
            // With the popup closed, the tap starts a blackout. The room swaps to Room2 within 14
            // frames, and the blackout ends within a further second.
            Tap("RightButton");
            Assert.True(BlackOutController.isBlackOuting);
            Engine.Run(14);
            Assert.Equal("Room2(Clone)", Child("Room"));
            Assert.Equal("1F:医疗实验室", GameObject.Find("RoomName").GetComponent<TextMeshProUGUI>().text);
            Engine.RunSeconds(1);
            Assert.False(BlackOutController.isBlackOuting);

            // Down from room 2 leads to room 3; left goes back one.
            Game.SetArrow("A");
            Tap("DownButton");
            Engine.RunSeconds(1);
            Assert.Equal(3, UserData.nowRoomNumber);
            Tap("LeftButton");
            Engine.RunSeconds(1);
            Assert.Equal("Room2(Clone)", Child("Room"));
        }

        [Fact]
        public void DetailsOpenAndCloseInTheirContainers()
        {
            Plain("Prefabs/Room1/Detail_Box");
            Plain("Prefabs/Room1/Detail_Lid");
            UserData.SetFlag("TutorialFinish");
            Enter("GameScene");
            Game.ShowDetail("Box");
            // ShowDetail is called directly here, so the test sets isDetail and isDetail2 itself.
            // The Down arrow closes according to these flags: first Detail2, clearing isDetail2,
            // then Detail, clearing isDetail and returning to the room.
            UserData.isDetail = true;
            Engine.RunSeconds(0.5f);
            Assert.Equal("Detail_Box(Clone)", Child("Detail"));
            Engine.RunSeconds(0.2f);
            Game.ShowDetailPop("Lid");
            UserData.isDetail2 = true;
            Engine.RunSeconds(0.7f);
            Assert.Equal("Detail_Lid(Clone)", Child("Detail2"));

            Game.SetArrow("B");
            Tap("DownButton");
            Engine.RunSeconds(0.5f);
            Assert.Null(Child("Detail2"));
            Assert.Equal("Detail_Box(Clone)", Child("Detail"));
            Assert.False(UserData.isDetail2);

            Engine.RunSeconds(0.5f);
            Tap("DownButton");
            Engine.RunSeconds(0.5f);
            Assert.Null(Child("Detail"));
            Assert.False(UserData.isDetail);
            Assert.Equal("Room1(Clone)", Child("Room"));
        }

        [Fact]
        public void TapTextsRunThroughTheirContinuations()
        {
            UserData.SetFlag("TutorialFinish");
            Enter("GameScene");
            var table = GameObject.Find("TapTextSetting").GetComponent<TapTextSetting>().tapTextSetting;
            // Entries are written into the live table. Story has continuation set, so the next tap
            // on TextArea shows the entry keyed StoryContinuation1. That entry has continuation
            // clear, so the tap after it closes the text area.
            table["Story"] = new TapTextSettingBase { roomNumber = 1, text = "one", iconImage = "", se = "", continuation = true };
            table["StoryContinuation1"] = new TapTextSettingBase { roomNumber = 1, text = "two", iconImage = "", se = "", continuation = false };
            Game.ShowTapText("Story");
            Assert.Equal("one", TapText);
            Tap("TextArea");
            Assert.Equal("two", TapText);
            Tap("TextArea");
            Assert.Null(GameObject.Find("TextArea"));

            // A stock entry without a continuation closes after a single tap.
            Game.ShowTapText("OnClickWhiteCatR1");
            Assert.Equal("ここはどこにゃ～", TapText);
            Tap("TextArea");
            Assert.Null(GameObject.Find("TextArea"));
        }

        [Fact]
        public void EnoughHintVisitsBringAnInterstitial()
        {
            // Seeding showHintCount at InstCounter makes the scene entry show one interstitial and
            // reset the counter to 0. The banner is shown as well.
            UserData.SetInt("showHintCount", GameAdManager.InstCounter);
            UserData.SetFlag("TutorialFinish");
            Enter("GameScene");
            Engine.Run(3);
            Assert.Equal(new[] { "interstitial" }, GWADSDK.Instance.Shown);
            Assert.Equal(0, UserData.GetInt("showHintCount"));
            Assert.True(GWADSDK.Instance.BannerShown);
        }

        [Fact]
        public void GameOverEventsLockInputAndLeaveForTheMovieAd()
        {
            Engine.RegisterScene("MovieAdBeforeScene", () => Make("MovieAd"));
            UserData.SetFlag("TutorialFinish");
            UserData.SetFlag("GetItemSkull");
            Enter("GameScene");
            var anim = Make("GameOver", null, typeof(Animator), typeof(GameOverAnimationController));
            Engine.Step();
            // StartAnimation and EndAnimation are reached by SendMessage, like animation events,
            // and they toggle isAnimation.
            anim.SendMessage("StartAnimation");
            Assert.True(UserData.isAnimation);
            anim.SendMessage("EndAnimation");
            Assert.False(UserData.isAnimation);
            anim.SendMessage("StartAnimation");
            // ChangeSceneGameOver also clears isAnimation and the GetItemSkull flag. The scene
            // then moves on to MovieAdBeforeScene within RunUntil's limit of 60.
            anim.SendMessage("ChangeSceneGameOver");
            Assert.False(UserData.isAnimation);
            Assert.False(UserData.GetFlag("GetItemSkull"));
            Assert.True(Engine.RunUntil(() => Scene == "MovieAdBeforeScene", 60));
        }
    }

    public class InventoryTests : World
    {
        static GameManager Game => GameObject.Find("GameManager").GetComponent<GameManager>();
        /// <summary>
        /// Item numbers in slots 1 to 6, with 0 for an empty slot.
        /// </summary>
        static int[] Bag => Enumerable.Range(1, 6).Select(UserData.GetItemNumber).ToArray();

        void Start()
        {
            // Every inventory test starts with TutorialFinish set, so no tutorial popup covers the
            // bag.
            UserData.SetFlag("TutorialFinish");
            Enter("GameScene");
        }

        [Fact]
        public void ItemsFillTheFirstFreeSlotUntilTheBagIsFull()
        {
            Start();
            // GetItem puts the item in the first empty slot and creates Item_1. With the second
            // argument left at its default, it also opens the item popup and raises showPopup.
            Game.GetItem(3);
            Assert.Equal(new[] { 3, 0, 0, 0, 0, 0 }, Bag);
            Assert.NotNull(GameObject.Find("Item_1"));
            Assert.True(UserData.showPopup);
            Engine.RunSeconds(0.2f);
            Assert.Equal(GameObject.Find("ItemSetting").GetComponent<ItemSetting>().GetItemData(3).itemName,
                GameObject.Find("Popup_GetItem(Clone)/ItemName").GetComponent<TextMeshProUGUI>().text);
            Tap("ButtonClose");
            Assert.False(UserData.showPopup);

            // With false no popup opens. Slots 2 to 5 fill with 4 to 7, and ItemMax is still
            // unset. Item 8 fills slot 6 and sets ItemMax, and item 9 is then dropped.
            foreach (int item in new[] { 4, 5, 6, 7 }) Game.GetItem(item, false);
            Assert.False(UserData.GetFlag("ItemMax"));
            Game.GetItem(8, false);
            Assert.True(UserData.GetFlag("ItemMax"));
            Game.GetItem(9, false);
            Assert.Equal(new[] { 3, 4, 5, 6, 7, 8 }, Bag);
            Game.IsItemMax();
            Engine.RunSeconds(0.2f);
            Assert.Contains("アイテムがいっぱい", GameObject.Find("Popup_ItemMax(Clone)/Text").GetComponent<TextMeshProUGUI>().text);

            // LostItem(5) empties slot 3 and clears ItemMax. The next item goes back into that
            // gap, not onto the end.
            Game.LostItem(5);
            Assert.Equal(new[] { 3, 4, 0, 6, 7, 8 }, Bag);
            Assert.False(UserData.GetFlag("ItemMax"));
            Assert.Null(GameObject.Find("Item_3"));
            Game.GetItem(9, false);
            Assert.Equal(9, UserData.GetItemNumber(3));
        }

        [Fact]
        public void ASecondTapOnTheSelectedItemOpensItsPopup()
        {
            Start();
            Game.GetItem(1, false);
            Game.GetItem(2, false);
            // The first tap on a slot selects its item and shows ItemSelect_2. A second tap on the
            // selected slot opens the popup for that item instead.
            Tap("ItemButton_2");
            Assert.Equal(2, UserData.selectedItem);
            Assert.NotNull(GameObject.Find("ItemSelect_2"));
            Assert.Null(GameObject.Find("Popup_GetItem(Clone)"));
            Tap("ItemButton_2");
            Assert.NotNull(GameObject.Find("Popup_GetItem(Clone)"));
            Assert.Equal(2, Game.popItemNumber);

            // Tapping an empty slot (5) clears the selection.
            Tap("ItemButton_5");
            Assert.Equal(0, UserData.selectedItem);
            Assert.Null(GameObject.Find("ItemSelect_2"));

            Tap("ItemButton_1");
            // UseItem(true) only deselects and keeps the item in its slot. UseItem() with no
            // argument also removes it, leaving slot 1 at 0.
            Game.UseItem(true);
            Assert.Equal(0, UserData.selectedItem);
            Assert.Equal(1, UserData.GetItemNumber(1));
            Tap("ItemButton_1");
            Game.UseItem();
            Assert.Equal(0, UserData.GetItemNumber(1));
        }

        [Fact]
        public void TappingAnItemWithItsPartnerSelectedCombinesThem()
        {
            Start();
            var table = GameObject.Find("ItemSetting").GetComponent<ItemSetting>().itemSetting;
            // Item 1 is patched to combine with item 2 into item 3. Tapping Item in item 1's popup
            // while item 1 itself is selected changes nothing.
            table[1].isSynthesis = true;
            table[1].synthesisNumber = 2;
            table[1].completionNumber = 3;
            Game.GetItem(1, false);
            Game.GetItem(2, false);
            Tap("ItemButton_1");
            Tap("ItemButton_1");
            Engine.RunSeconds(0.2f);
            Tap("Item");
            Assert.Equal(new[] { 1, 2, 0, 0, 0, 0 }, Bag);

            Tap("ItemButton_2");
            // With item 2 selected, tapping Item in the popup removes both items and puts 3 into
            // slot 1. It also sets ItemSynthesis3Get and switches the popup to item 3.
            Tap("Item");
            Assert.Equal(new[] { 3, 0, 0, 0, 0, 0 }, Bag);
            Assert.True(UserData.GetFlag("ItemSynthesis3Get"));
            Assert.Equal(3, Game.popItemNumber);
        }

        [Fact]
        public void TheScrewdriverPopupSwitchesItsHead()
        {
            Start();
            Game.GetItem(14);
            Engine.RunSeconds(0.2f);
            Assert.False(UserData.GetFlag("DeriverMinus"));
            // Each tap on Item in item 14's popup flips DeriverMinus.
            Tap("Item");
            Assert.True(UserData.GetFlag("DeriverMinus"));
            Tap("Item");
            Assert.False(UserData.GetFlag("DeriverMinus"));
        }
    }

    public class HintTests : World
    {
        static string Text(string name) => GameObject.Find(name).GetComponent<TextMeshProUGUI>().text;
        /// <summary>
        /// Reads the expected hint through a fresh HintSetting under the current language, apart
        /// from the scene's own objects.
        /// </summary>
        static HintSettingBase Hint(int stage) => new GameObject("Hints").AddComponent<HintSetting>().GetHintData(stage);

        [Theory]
        [InlineData(1)]
        [InlineData(2, "ButtonPush")]
        [InlineData(15, "ButtonPush", "UseItemAntenna", "ExperimentQuestClear", "GetItemShowcaseKey", "UseItemStonePlate1", "UseItemHotMeatBun", "GetItemLaserGun", "GetItemSaturn", "GetItemStonePlate2", "GetItemFloorDoorKey", "UseItemTelescope", "MisteryCircleQuestClear", "UseItemDriverPlus", "GetItemLever", "GetItemMemo")]
        [InlineData(3, "ButtonPush", "UseItemAntenna")]
        public void TheStageFollowsTheProgressFlags(int stage, params string[] flags)
        {
            // The flags set decide the stage. No flags give 1, ButtonPush gives 2, adding
            // UseItemAntenna gives 3, and the full list gives 15. Entering HintScene raises
            // showHintCount to 1, and ButtonHintFirst logs a HintFirst analytics event with that
            // stage.
            foreach (var flag in flags) UserData.SetFlag(flag);
            Enter("HintScene");
            Assert.Equal(1, UserData.GetInt("showHintCount"));
            Tap("ButtonHintFirst");
            Assert.Equal(Hint(stage).hintFirst, Text("TextFirst"));
            Assert.True(Logged("Analytics.CustomEvent HintFirst {HintFirst=" + stage + "}"));
        }

        [Fact]
        public void AFailedVideoSaysSoAndTheHintStaysLocked()
        {
            // With no network, the video step ends in Popup_NoMovie. No HintSecondOpen_1 flag is
            // set and no HintSecond page opens.
            Application.internetReachability = NetworkReachability.NotReachable;
            Enter("HintScene");
            Tap("ButtonHintSecond");
            Engine.RunSeconds(0.2f);
            Tap("ButtonShow");
            Engine.Run(3);
            Assert.Equal("ただいま見れる動画はありません\n時間をおいてから\n再度お試しください",
                GameObject.Find("Popup_NoMovie(Clone)").transform.Find("Text").GetComponent<TextMeshProUGUI>().text);
            Assert.False(UserData.GetFlag("HintSecondOpen_1"));
            Assert.Null(GameObject.Find("HintSecond"));
        }

        [Fact]
        public void LockedPagesOpenAfterAVideo()
        {
            Enter("HintScene");
            Tap("ButtonHintSecond");
            Engine.RunSeconds(0.2f);
            Assert.NotNull(GameObject.Find("Popup_ShowMovie(Clone)"));
            Assert.Null(GameObject.Find("HintSecond"));
            Tap("ButtonShow");
            Engine.Run(3);
            // A watched video sets HintSecondOpen_1 for stage 1 and fills the page, and watchVideo
            // is false again afterwards. The later tap on ButtonHintSecond opens the page without
            // a video.
            Assert.True(UserData.GetFlag("HintSecondOpen_1"));
            Assert.Equal(Hint(1).hintSecond, GameObject.Find("Canvas").transform.Find("HintSecond/TextSecond").GetComponent<TextMeshProUGUI>().text);
            Assert.False(GameAdManager.watchVideo);
            Tap("ButtonHintSecond");
            Assert.NotNull(GameObject.Find("HintSecond"));

            Tap("HintSecond/ButtonReturn");
            Tap("ButtonAnswer");
            Engine.RunSeconds(0.2f);
            Tap("ButtonShow");
            Engine.Run(3);
            // The answer page unlocks the same way, with AnswerOpen_1.
            Assert.True(UserData.GetFlag("AnswerOpen_1"));
            Assert.Equal(Hint(1).answer, GameObject.Find("Canvas").transform.Find("Answer/TextAnswer").GetComponent<TextMeshProUGUI>().text);

            Tap("ButtonAnswer");
            Tap("Answer/ButtonReturn");
            // Leaving through ButtonBack returns to GameScene and sets IsHint.
            Tap("ButtonBack");
            Assert.True(Engine.RunUntil(() => Scene == "GameScene", 60));
            Assert.True(UserData.GetFlag("IsHint"));
        }
    }

    public class ClearTests : World
    {
        [Fact]
        public void ClearButtonsOpenTheirPagesAndTopGoesToTheTitle()
        {
            Enter("ClearScene");
            // Entering the clear scene logs a Clear analytics event.
            Assert.True(Logged("Analytics.CustomEvent Clear"));
            foreach (var b in new[] { "ButtonReview", "ButtonOtherApp", "ButtonBanner", "ButtonTwitter" }) Tap(b);
            // Each button opens one URL, in the order tapped, so the last four recorded URLs must
            // match the four URL helpers in order. ButtonTop then leads to TitleScene.
            Assert.Equal(new[] { URL.GetStoreURL(), URL.OtherAppURL(), URL.HelpTheCat1URL(), URL.GetTwitterURL() },
                Application.OpenedURLs.Skip(Application.OpenedURLs.Count - 4));
            Tap("ButtonTop");
            Assert.True(Engine.RunUntil(() => Scene == "TitleScene", 60));
        }
    }
}
