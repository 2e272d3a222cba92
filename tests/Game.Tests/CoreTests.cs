/*
 * Unit tests for the engine-level pieces the game relies on. Every class runs on the World
 * harness, and time moves only when a test calls Engine.Step, Run or RunSeconds. The tests pin
 * down tap throttling in ClickEvent, music, sound effect and voice handling in Sound, and
 * prefs-backed values in UserData. They also cover language-dependent lookup tables, DOTween
 * timing and a few small components. Several tests call PlayerPrefs.Save and then Restart, and
 * expect the saved values to be read back by the fresh start.
 */
using System;
using System.Linq;
using BestHTTP.Extensions;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class ClickGuardTests : World
    {
        /// <summary>
        /// Counts the runs of the handler registered by Target. xUnit builds a new class instance
        /// for each test, so every test starts this at zero.
        /// </summary>
        int taps;
        /// <summary>
        /// Makes a fresh object with a counting click handler. The chain flag selects ClickEvent's
        /// chain mode, which the next test shows waits a number of frames instead of a number of
        /// seconds.
        /// </summary>
        GameObject Target(bool chain)
        {
            var go = Make("Target");
            ClickEvent.SetOnClickEvent(go, () => taps++, chain);
            return go;
        }

        [Fact]
        public void FirstTapWaitsAndChainTapsAreDropped()
        {
            var go = Target(false);
            // A tap at time zero is ignored, and a tap at 0.35 s counts. A tap 0.5 s after that is
            // dropped, and one a further 0.55 s later (1.05 s after the accepted tap) counts. So
            // the non-chain guard needs between 0.5 and 1.05 seconds between accepted taps.
            Engine.Tap(go);
            Assert.Equal(0, taps);
            Engine.RunSeconds(0.35f);
            Engine.Tap(go);
            Assert.Equal(1, taps);
            Engine.RunSeconds(0.5f);
            Engine.Tap(go);
            Assert.Equal(1, taps);
            Engine.RunSeconds(0.55f);
            Engine.Tap(go);
            Assert.Equal(2, taps);
        }

        [Fact]
        public void ChainClicksWaitThreeFramesAndNoneDuringBlackout()
        {
            // Registers the blackout prefab under the Resources path, and Build instantiates it,
            // so a BlackOutController exists in the scene before the taps start.
            Engine.RegisterPrefab("Prefabs/BlackOut", () => Make("BlackOut", null, typeof(SpriteRenderer), typeof(BlackOutController)));
            Engine.Build(() => UnityEngine.Object.Instantiate(Resources.Load("Prefabs/BlackOut")));
            var go = Target(true);
            Engine.RunSeconds(0.35f);
            // In chain mode an accepted tap blocks the next one for three frames. After two frames
            // the second tap is still dropped, and one more Step lets it through.
            Engine.Tap(go);
            Engine.Run(2);
            Engine.Tap(go);
            Assert.Equal(1, taps);
            Engine.Step();
            Engine.Tap(go);
            Assert.Equal(2, taps);

            Engine.Run(3);
            // Once DirectBlack starts a blackout, the tap is refused even though the three-frame
            // wait has already passed.
            BlackOutController.DirectBlack();
            Engine.Tap(go);
            Assert.Equal(2, taps);
        }

        [Fact]
        public void SameIdReplacesAndOtherIdsAdd()
        {
            var go = Make("Target");
            int a = 0, b = 0;
            // Registering twice with the default id keeps only the last handler, so a ends at 10
            // and not 11. Id 1 on the transform overload adds a second handler beside it.
            ClickEvent.SetOnClickEvent(go, () => a += 1);
            ClickEvent.SetOnClickEvent(go, () => a += 10);
            ClickEvent.SetOnClickEvent(go.transform, () => b++, false, 1);
            Engine.RunSeconds(0.35f);
            Engine.Tap(go);
            Assert.Equal(10, a);
            Assert.Equal(1, b);
        }
    }

    public class SoundTests : World
    {
        [Fact]
        public void BgmKeepsItsTrackAndFadesTheOldOne()
        {
            Sound.Initialize();
            Sound.PlayBGM("title");
            Engine.Step();
            var first = GameObject.Find("BGM_title");
            // Asking for the title track that is already playing keeps the existing BGM object and
            // does not create a second one.
            Sound.PlayBGM("title");
            Engine.Step();
            // Assert.True on a GameObject uses UnityEngine.Object's bool conversion, which turns
            // false once the object is destroyed.
            Assert.True(first);
            Assert.Equal(1, Count("BGM_title"));

            var old = first.GetComponent<AudioSource>();
            float volume = old.volume;
            // Switching track fades the old source. After 0.1 s its volume is lower but still
            // above 0.01, and by 0.3 s its object is gone. The new track's source is set to loop.
            Sound.PlayBGM("game");
            Engine.RunSeconds(0.1f);
            Assert.True(first);
            Assert.InRange(old.volume, 0.01f, volume * 0.95f);
            Engine.RunSeconds(0.2f);
            Assert.False(first);
            Assert.NotNull(GameObject.Find("BGM_game"));
            Assert.True(GameObject.Find("BGM_game").GetComponent<AudioSource>().loop);
        }

        [Fact]
        public void SeOfTheSameNameRestartsAndCutsTheVoice()
        {
            Sound.Initialize();
            Sound.PlayVoice("hero", "v1");
            // PlayVoice raises isLipAnimation for as long as the voice player is considered
            // active.
            Assert.True(Sound.isLipAnimation);
            Sound.PlaySE("pyoko", 0.5f);
            var first = GameObject.Find("SE_pyoko");
            // The optional second argument of PlaySE sets the AudioSource volume directly.
            Assert.Equal(0.5f, first.GetComponent<AudioSource>().volume);
            // Playing an SE with the same name again destroys the earlier SE object by the next
            // Step. It also removes the playing voice object.
            Sound.PlaySE("pyoko");
            Engine.Step();
            Assert.False(first);
            Assert.Null(GameObject.Find("Voice_v1"));
            // A clip that is not playing (no art here) lets its player go on the next check.
            Assert.False(Sound.isLipAnimation);
        }

        [Fact]
        public void MuteIsKeptAcrossStarts()
        {
            Sound.Initialize();
            Assert.True(Sound.isEnable);
            // SetSoundDisable silences AudioListener at once. Saving prefs makes the disabled
            // state survive the Restart below.
            Sound.SetSoundDisable();
            Assert.Equal(0f, AudioListener.volume);
            PlayerPrefs.Save();

            Restart();
            Sound.Initialize();
            Assert.False(Sound.isEnable);
            Assert.Equal(0f, AudioListener.volume);
            // SetSoundEnable writes 1 to the Sound_enable key and puts the listener back to full
            // volume.
            Sound.SetSoundEnable();
            Assert.Equal(1, PlayerPrefs.GetInt("Sound_enable"));
            Assert.Equal(1f, AudioListener.volume);
        }
    }

    public class UserDataTests : World
    {
        [Fact]
        public void FlagsAndCountersShareThePrefs()
        {
            Assert.False(UserData.GetFlag("GameStart"));
            UserData.SetFlag("GameStart");
            Assert.True(UserData.GetFlag("GameStart"));
            PlayerPrefs.SetInt("Odd", 2);
            // A stored 2 under a flag key reads as false, so GetFlag does not treat every nonzero
            // value as set.
            Assert.False(UserData.GetFlag("Odd"));

            UserData.SetPlayCount();
            UserData.SetPlayCount();
            Assert.Equal(2, UserData.GetPlayCount());
            // Item slots and quest answers are kept under plain prefs keys, for example slot 3
            // under Item3 and floor colour answer 2 under FloorColorQuestNumber2.
            UserData.SetItemNumber(3, 7);
            Assert.Equal(7, PlayerPrefs.GetInt("Item3"));
            UserData.SetFloorColorQuestAnswer(2, 4);
            Assert.Equal(4, PlayerPrefs.GetInt("FloorColorQuestNumber2"));
            UserData.SetBedQuestAnswer(1, true);
            Assert.True(UserData.GetBedQuestAnswer(1));
            Assert.False(UserData.IsGetNoReviewPopup());
            UserData.SetGetNoReviewPopup();
            Assert.True(UserData.IsGetNoReviewPopup());

            PlayerPrefs.Save();
            Restart();
            // After Restart the play count and the flag are read back from the saved prefs.
            Assert.Equal(2, UserData.GetPlayCount());
            Assert.True(UserData.GetFlag("GameStart"));
        }
    }

    public class SettingTests : World
    {
        [Fact]
        public void TablesFollowTheLanguageAndHandOutCopies()
        {
            // All three setting components sit on one object. The language is read from
            // Initializer.language on every lookup, not when the component is created.
            var items = Make("Settings", null, typeof(ItemSetting), typeof(TapTextSetting), typeof(HintSetting));
            var item = items.GetComponent<ItemSetting>();
            var tap = items.GetComponent<TapTextSetting>();
            var hint = items.GetComponent<HintSetting>();

            Initializer.language = "Japanese";
            var jp = item.GetItemData(1);
            Assert.Equal(item.itemSetting[1].itemName, jp.itemName);
            // GetItemData hands out a copy, so renaming the returned item leaves the table entry
            // unchanged.
            jp.itemName = "changed";
            Assert.NotEqual("changed", item.GetItemData(1).itemName);
            Assert.Equal(tap.tapTextSetting["QuestClear"].text, tap.GetTapTextData("QuestClear").text);
            // Tap text data carries its own key in id.
            Assert.Equal("QuestClear", tap.GetTapTextData("QuestClear").id);
            string jpAnswer = hint.GetHintData(1).answer;

            Initializer.language = "English";
            // Any language other than Japanese, here English, switches lookups to the overseas
            // tables. The item name changes there, but the image comes from the main table. The
            // hint answer also differs from the Japanese one.
            var zh = item.GetItemData(1);
            Assert.Equal("干电池", zh.itemName);
            Assert.Equal(item.itemSetting[1].itemImage, zh.itemImage);
            Assert.Equal(tap.tapTextSetting_Overseas["QuestClear"].text, tap.GetTapTextData("QuestClear").text);
            Assert.StartsWith("操作台的谜题是地面上的颜色", hint.GetHintData(1).answer);
            Assert.NotEqual(jpAnswer, hint.GetHintData(1).answer);
            // An unknown id throws KeyNotFoundException instead of returning null.
            Assert.Throws<System.Collections.Generic.KeyNotFoundException>(() => item.GetItemData(999));
        }
    }

    public class TweenTests : World
    {

        [Fact]
        public void SequenceCallbacksAndTweensKeepTheirTimes()
        {
            var go = Make("Shine", null, typeof(SpriteRenderer));
            var sr = go.GetComponent<SpriteRenderer>();
            var order = new System.Collections.Generic.List<string>();
            // Timeline: the fade runs linear from 0 to 1 s, the scale runs from 1 to 1.5 s, and
            // the callback is inserted at 0.5 s no matter what was appended. So at 0.45 s alpha is
            // about 0.45. At 0.55 s the callback has fired. At 1.05 s the fade is done and the
            // scale has barely begun. At 1.55 s the scale reaches 2.
            DOTween.Sequence()
                .OnStart(() => { order.Add("start"); sr.color = new Color(1, 1, 1, 0); })
                .Append(sr.DOFade(1f, 1f).SetEase(Ease.Linear))
                .Append(go.transform.DOScale(2f, 0.5f))
                .InsertCallback(0.5f, () => order.Add("half"))
                .Play();

            Engine.RunSeconds(0.45f);
            Assert.Equal(new[] { "start" }, order);
            Assert.InRange(sr.color.a, 0.4f, 0.5f);
            Engine.RunSeconds(0.1f);
            Assert.Equal(new[] { "start", "half" }, order);
            Engine.RunSeconds(0.5f);
            Assert.Equal(1f, sr.color.a);
            Assert.InRange(go.transform.localScale.x, 1f, 1.3f);
            Engine.RunSeconds(0.5f);
            Assert.Equal(2f, go.transform.localScale.x);
        }

        [Fact]
        public void DelayedRelativeYoyoLoopsForever()
        {
            var go = Make("Cube");
            go.transform.position = new Vector3(1, 1, 0);
            // SetRelative turns the target into an offset: (1,1,0) + (-2,2,0) = (-1,3,0). The 0.5
            // s delay holds the start. The first 1 s leg reaches (-1,3,0) at 1.5 s, Yoyo brings it
            // back to (1,1,0) at 2.5 s, and a loop count of -1 keeps repeating without end.
            go.transform.DOMove(new Vector3(-2, 2, 0), 1).SetRelative().SetLoops(-1, LoopType.Yoyo).SetDelay(0.5f).SetEase(Ease.Linear);
            Engine.RunSeconds(0.5f);
            Assert.Equal(new Vector3(1, 1, 0), go.transform.position);
            Engine.RunSeconds(1f);
            Near(new Vector3(-1, 3, 0), go.transform.position);
            Engine.RunSeconds(1f);
            Near(new Vector3(1, 1, 0), go.transform.position);
        }
    }

    public class SmallPartsTests : World
    {

        [Fact]
        public void ButtonActionShrinksWhilePressed()
        {
            GameObject button = null;
            Engine.Build(() =>
            {
                button = Make("Button");
                var action = button.AddComponent<ButtonAction>();
                // With the scale field at 100, pressing is expected to shrink the local scale to
                // 90 within 0.25 s, and releasing puts it back to 100.
                action.scale = 100;
                button.transform.localScale = new Vector3(100, 100, 1);
            });
            Sound.Initialize();
            Engine.RunSeconds(0.35f);
            Engine.Press(button);
            Engine.RunSeconds(0.25f);
            Assert.Equal(90f, button.transform.localScale.x);
            Engine.RunSeconds(1f);
            Engine.Release(button);
            Engine.RunSeconds(0.25f);
            Assert.Equal(100f, button.transform.localScale.x);
        }

        [Fact]
        public void LeverActionTiltsAndComesBack()
        {
            GameObject lever = null;
            Engine.Build(() =>
            {
                lever = Make("Lever");
                var action = lever.AddComponent<ButtonAction>();
                // actionType 1 puts ButtonAction in lever mode. Pressing sets the z tilt to 5
                // degrees at once, and releasing returns it to 0 within three frames.
                action.actionType = 1;
                action.lever = 2;
            });
            Engine.RunSeconds(0.35f);
            Engine.Press(lever);
            Assert.Equal(5f, lever.transform.eulerAngles.z);
            Engine.Step();
            Engine.Release(lever);
            Engine.Run(3);
            Assert.Equal(0f, lever.transform.eulerAngles.z);
        }

        [Fact]
        public void CanvasMatchesWidthOnTallScreens()
        {
            // CanvasSizeAjust picks matchWidthOrHeight from the screen shape. 2436/1125 is about
            // 2.17 and gives 0 (width), and 1920/1080 is about 1.78 and gives 1 (height).
            Screen.width = 1125; Screen.height = 2436;
            var tall = Make("Tall", null, typeof(CanvasScaler), typeof(CanvasSizeAjust));
            Assert.Equal(0f, tall.GetComponent<CanvasScaler>().matchWidthOrHeight);
            Screen.width = 1080; Screen.height = 1920;
            var wide = Make("Wide", null, typeof(CanvasScaler), typeof(CanvasSizeAjust));
            Assert.Equal(1f, wide.GetComponent<CanvasScaler>().matchWidthOrHeight);
        }

        [Fact]
        public void BasicsMovesBothCubesAndBack()
        {
            Engine.Build(() =>
            {
                var basics = Make("Basics").AddComponent<Basics>();
                basics.cubeA = Make("CubeA").transform;
                basics.cubeB = Make("CubeB").transform;
                // CubeA starts at the origin and CubeB at (1,0,0). After one second they are
                // expected at (-2,2,0) and (-1,2,0), and CubeA is back at the origin one second
                // later.
                basics.cubeB.position = new Vector3(1, 0, 0);
            });
            Engine.RunSeconds(1f);
            Near(new Vector3(-2, 2, 0), GameObject.Find("CubeA").transform.position);
            Near(new Vector3(-1, 2, 0), GameObject.Find("CubeB").transform.position);
            Engine.RunSeconds(1f);
            Near(Vector3.zero, GameObject.Find("CubeA").transform.position);
        }

        /// <summary>
        /// Throws on its first call only, so the test also shows that a throwing subscriber does
        /// not stop later updates.
        /// </summary>
        class Beat : IHeartbeat
        {
            public int calls;
            public void OnHeartbeatUpdate(TimeSpan dif) { calls++; if (calls == 1) throw new InvalidOperationException(); }
        }

        [Fact]
        public void HeartbeatsStartOnTheSecondUpdate()
        {
            var manager = new HeartbeatManager();
            var beat = new Beat();
            manager.Subscribe(beat);
            // Subscribing the same listener twice still gives one call per Update. The first
            // Update after subscribing calls no one, so two further updates give exactly 2 calls.
            manager.Subscribe(beat);
            manager.Update();
            Assert.Equal(0, beat.calls);
            manager.Update();
            manager.Update();
            Assert.Equal(2, beat.calls);
            // After Unsubscribe no more calls arrive. The last line checks the fixed message
            // ExceptionHelper builds for a closed TCP stream.
            manager.Unsubscribe(beat);
            manager.Update();
            Assert.Equal(2, beat.calls);
            Assert.Equal("TCP Stream closed unexpectedly by the remote server", ExceptionHelper.ServerClosedTCPStream().Message);
        }
    }
}
