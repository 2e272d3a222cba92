/*
 * Plays rooms 6 to 10 through their puzzles, one class per room, and ends with a class of
 * wrong-answer and read-back rules for the lever, memo, Saturn dial and back door quests. Tests
 * jump to later states with Game.GetItem and UserData.SetFlag and drive the rooms with Touch, Open
 * and Select. They let timed effects finish with Engine.RunSeconds, then check flags, bag
 * contents, shown objects and tap text. The Saturn dial test quits and restarts to check that its
 * clear is kept.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class Room6Tests : RoomTest
    {
        [Fact]
        public void BedroomLaserSaturnFloorDoorAndTelescope()
        {
            // At first the Saturn cannot be taken. Selecting the laser gun, item 9, and touching
            // the chain uses up the gun and sets UseItemLaserGun.
            EnterRoom(6);
            Touch("Saturn");
            Assert.False(Has(10));
            Game.GetItem(9, false);
            Select(9);
            Touch("Chain");
            Assert.True(UserData.GetFlag("UseItemLaserGun"));
            Assert.False(Has(9));
            // After 0.6 seconds the Saturn's local y is -300, compared to one decimal place, and
            // the Saturn then gives item 10.
            Engine.RunSeconds(0.6f);
            Assert.Equal(-300f, Part("Saturn").transform.localPosition.y, 1);
            Touch("Saturn");
            Assert.True(Has(10));
            ClosePopups();
            Assert.False(Shown("Saturn"));

            // The floor door needs the key, item 12, and holds the telescope, item 13. Setting the
            // telescope on the stand by the right window makes the window show the planet.
            Open("FloorDoor");
            Touch("DoorClose");
            Assert.Equal(Text("UseItemFloorDoorKeyBefore"), TapText);
            ClosePopups();
            Game.GetItem(12, false);
            Select(12);
            Touch("DoorClose");
            Assert.True(Shown("DoorOpen"));
            Touch("Telescope");
            Assert.True(Has(13));
            ClosePopups();
            Open("ButtonBatsu");

            Open("WindowRight");
            Assert.Equal("Detail_Telescope(Clone)", Detail);
            Touch("Stand");
            Assert.Equal(Text("UseItemTelescopeBefore"), TapText);
            ClosePopups();
            Select(13);
            Touch("Stand");
            Assert.Equal(Text("UseItemTelescope"), TapText);
            Assert.True(Shown("Telescope"));
            ClosePopups();
            Open("Window");
            Assert.Equal("Detail_Planet(Clone)", Detail);
            Assert.True(Shown("Planet"));
            Assert.False(Shown("Window"));
        }
    }

    public class Room7Tests : RoomTest
    {
        [Fact]
        public void DiningRoomMicrowaveAndTheAlien()
        {
            // Entering room 7 sets FirstVisitR7.
            EnterRoom(7);
            Assert.True(UserData.GetFlag("FirstVisitR7"));
            Touch("AlienFront");
            Assert.Equal(Text("OnClickAlien"), TapText);
            ClosePopups();

            // The microwave needs item 20 on Button1 before its door opens. Item 7 placed inside
            // runs a 4.5-second animation, after which MeatBun3 gives item 8.
            Game.GetItem(20, false);
            Game.GetItem(7, false);
            Open("Microwave");
            Touch("Button1");
            Assert.Equal(Text("UseItemButtonBefore"), TapText);
            ClosePopups();
            Touch("DoorClose");
            Assert.False(Shown("DoorOpen"));
            Select(20);
            Touch("Button1");
            Assert.True(Shown("Button2"));
            Touch("DoorClose");
            Assert.True(Shown("MeatBunCollider"));
            Select(7);
            Touch("MeatBunCollider");
            Assert.True(UserData.isAnimation);
            Engine.RunSeconds(4.5f);
            Assert.False(UserData.isAnimation);
            Assert.Equal(Text("UseItemMeatBun"), TapText);
            ClosePopups();
            Touch("MeatBun3");
            Assert.True(Has(8));
            ClosePopups();
            Open("ButtonBatsu");

            // The table refuses a plain meat bun, item 7, with UseItemHotMeatBunBefore and accepts
            // only item 8, which brings the alien. Re-entering the room then sets AlienCome and
            // replaces the alien with the white cat.
            Game.GetItem(7, false);
            Open("TableCenter");
            Assert.Equal("Detail_Table(Clone)", Detail);
            Assert.True(Shown("Center"));
            Select(7);
            Touch("MeatBunCollider");
            Assert.Equal(Text("UseItemHotMeatBunBefore"), TapText);
            ClosePopups();
            Select(8);
            Touch("MeatBunCollider");
            Assert.True(UserData.GetFlag("UseItemHotMeatBun"));
            Assert.True(Shown("MeatBun"));
            ClosePopups();
            Open("ButtonBatsu");
            Assert.True(Shown("Alien"));

            Game.ChangeRoom(7);
            Engine.RunSeconds(1);
            Assert.True(UserData.GetFlag("AlienCome"));
            Assert.False(Shown("Alien"));
            Assert.True(Shown("WhiteCat"));
        }

        [Theory]
        [InlineData("DoorLeft", 6)]
        [InlineData("DoorRight", 8)]
        [InlineData("WarpAreaRight", 3)]
        [InlineData("WarpAreaLeft2", 10)]
        public void DoorsLeadOn(string door, int room)
        {
            // Each case sets UseItemStonePlate2 before entering, then checks both the saved room
            // number and the loaded room object.
            UserData.SetFlag("UseItemStonePlate2");
            EnterRoom(7);
            Open(door);
            Assert.Equal(room, UserData.nowRoomNumber);
            Assert.Equal("Room" + room + "(Clone)", Room);
        }
    }

    public class Room8Tests : RoomTest
    {
        [Fact]
        public void PassageSaturnDialMemoCodeAndBackDoor()
        {
            // The front door answers MemoQuestClearBefore until the memo quest is cleared.
            EnterRoom(8);
            Touch("FrontDoorCollider");
            Assert.Equal(Text("MemoQuestClearBefore"), TapText);
            ClosePopups();

            // The stone plate on the control panel cannot be taken before the dial is cleared.
            // Placing the Saturn, item 10, in Hole shows the dials.
            Game.GetItem(10, false);
            Open("ControlPanel");
            Touch("StonePlate");
            Assert.False(Has(11));
            Open("PanelTop");
            Assert.Equal("Detail_SaturnQuest(Clone)", Detail);
            Touch("Hole");
            Assert.Equal(Text("UseItemSaturnBefore"), TapText);
            ClosePopups();
            Select(10);
            Touch("Hole");
            Assert.True(Shown("Dial3"));
            // Saturn dial: 4, 1, 2, 3.
            Touch("Dial1", 3);
            Touch("Dial3", 1);
            Touch("Dial4", 2);
            Touch("ButtonOK");
            Assert.True(UserData.GetFlag("SaturnQuestClear"));
            ClosePopups();
            Open("ButtonOK");
            Assert.Equal("Detail_ControlPanelR8(Clone)", Detail);
            Assert.False(Shown("Door"));
            Touch("StonePlate");
            Assert.True(Has(11));
            ClosePopups();

            // The memo read on the monitor: 9, 4, 1, 3.
            Game.GetItem(21, false);
            // Memo panels start at 0, so the touch counts 9, 4, 1 and 3 are the code itself.
            // Clearing uses up item 21, and AfterScreen shows after 1.2 seconds.
            Open("Monitor");
            Touch("Panel1", 9);
            Touch("Panel2", 4);
            Touch("Panel3", 1);
            Touch("Panel4", 3);
            Touch("ButtonOK");
            Assert.True(UserData.GetFlag("MemoQuestClear"));
            Assert.False(Has(21));
            ClosePopups();
            Engine.RunSeconds(1.2f);
            Assert.True(Shown("AfterScreen"));
            // OK closes the detail, leaving Monitor2 in the room and the front door collider
            // hidden.
            Open("ButtonOK");
            Assert.Null(Detail);
            Assert.True(Shown("Monitor2"));
            Assert.False(Shown("FrontDoorCollider"));

            // The back door's bars: 3, 5, 2, 4.
            Open("BackDoor");
            // Bars start at 1, so 2, 4, 1 and 3 touches give 3, 5, 2 and 4. No OK is pressed; the
            // clear is set by the touch that finishes the last bar.
            Touch("Button1", 2);
            Touch("Button2", 4);
            Touch("Button3", 1);
            Assert.False(UserData.GetFlag("BackDoorQuestClear"));
            Touch("Button4", 3);
            Assert.True(UserData.GetFlag("BackDoorQuestClear"));
            ClosePopups();
            Open("Button1");
            Assert.Null(Detail);
            Assert.True(Shown("BackDoorOpen"));
            Open("BackDoorOpen");
            Assert.Equal("Room9(Clone)", Room);
        }
    }

    public class Room9Tests : RoomTest
    {
        [Fact]
        public void HangarBlackLightAndTheEscape()
        {
            // Entering room 9 sets FirstVisitR9.
            EnterRoom(9);
            Assert.True(UserData.GetFlag("FirstVisitR9"));
            Touch("WhiteCat1");
            Assert.Equal(Text("OnClickWhiteCatR9Before"), TapText);
            ClosePopups();

            // Touching the left door sets LeftDoorOpen, and within 0.6 seconds LeftDoorLeft's x
            // scale reaches 0, checked to two decimal places.
            Touch("DoorLeft");
            Assert.True(UserData.GetFlag("LeftDoorOpen"));
            Engine.RunSeconds(0.6f);
            Assert.Equal(0f, Part("LeftDoorLeft").transform.localScale.x, 2);
            Open("DoorLeft");
            Assert.Equal("Detail_Hangar(Clone)", Detail);
            Assert.True(Shown("Left"));
            Touch("BlackLight");
            Assert.True(Has(17));
            ClosePopups();
            // The escape pod only answers OnClickEscapePod until CapsuleQuestClear is set.
            Touch("EscapePod");
            Assert.Equal(Text("OnClickEscapePod"), TapText);
            ClosePopups();
            Touch("Infrared");
            Assert.Equal(Text("OnClickInfrared"), TapText);
            ClosePopups();

            UserData.SetFlag("CapsuleQuestClear");
            // With the flag set, the pod sets GameClear, and MangaScene must be reached within
            // RunUntil's limit of 60. Half a second later, Ending is found and Opening is not.
            Touch("EscapePod");
            Assert.True(UserData.GetFlag("GameClear"));
            Assert.True(Engine.RunUntil(() => Scene == "MangaScene", 60));
            Engine.RunSeconds(0.5f);
            Assert.NotNull(GameObject.Find("CanvasManga/Ending"));
            Assert.Null(GameObject.Find("CanvasManga/Opening"));
        }
    }

    public class Room10Tests : RoomTest
    {
        [Fact]
        public void ControlRoomLeversKeyAndMeteorite()
        {
            EnterRoom(10);
            Touch("WhiteCat");
            Assert.Equal(Text("OnClickWhiteCatR10"), TapText);
            ClosePopups();
            Touch("Meteorite1");
            Assert.Equal(Text("OnClickMeteorite"), TapText);
            ClosePopups();

            // The black light, item 17, is given directly, since finishing the lever quest uses it
            // up.
            Game.GetItem(17, false);
            Open("Monitor");
            Assert.Equal("Detail_LeverQuest(Clone)", Detail);
            // The marks under the black light: 2, 1, 1, 2, 1.
            foreach (var lever in new[] { 2, 1, 1, 2 }) Touch("Lever" + lever);
            // Four correct levers do not yet clear the quest; the fifth one does.
            Assert.False(UserData.GetFlag("BlackLightQuestClear"));
            Touch("Lever1");
            Assert.Equal(Text("QuestClear"), TapText);
            Assert.True(UserData.GetFlag("BlackLightQuestClear"));
            Assert.False(Has(17));
            ClosePopups();
            // Key1 is gone 2.2 seconds after it is touched, and Key2 then gives item 12, the key
            // that the room 6 floor door needs.
            Touch("Key1");
            Engine.RunSeconds(2.2f);
            Assert.False(Shown("Key1"));
            Touch("Key2");
            Assert.True(Has(12));
            ClosePopups();
            Open("ButtonBatsu");

            // By this point Move is among the calls recorded on the rocket's Animator.
            Assert.Contains("Move", Part("Rocket").GetComponent<Animator>().Calls);
            Touch("Meteorite2");
            Assert.True(Has(18));
            ClosePopups();
            Assert.True(Shown("Meteorite3"));

            // Game.ShowDetail opens the poster detail without a touch. After a second it is
            // loaded, and ButtonBatsu closes it.
            Game.ShowDetail("PosterR10");
            Engine.RunSeconds(1);
            Assert.Equal("Detail_PosterR10(Clone)", Detail);
            Open("ButtonBatsu");
            Assert.Null(Detail);

            Open("WarpArea");
            Assert.Equal("Room7(Clone)", Room);
        }
    }

    public class QuestRulesRooms6To10Tests : RoomTest
    {
        [Fact]
        public void WrongLeverOrderFailsAndStartsOver()
        {
            EnterRoom(10);
            Open("Monitor");
            // Levers are judged as a run of five. The sequence 1, 1, 1, 2, 1 fails with
            // QuestFailure, and the correct 2, 1, 1, 2, 1 entered afterwards clears.
            foreach (var lever in new[] { 1, 1, 1, 2, 1 }) Touch("Lever" + lever);
            Assert.Equal(Text("QuestFailure"), TapText);
            Assert.False(UserData.GetFlag("BlackLightQuestClear"));
            ClosePopups();
            foreach (var lever in new[] { 2, 1, 1, 2, 1 }) Touch("Lever" + lever);
            Assert.True(UserData.GetFlag("BlackLightQuestClear"));
        }

        [Fact]
        public void WrongMemoCodeFailsAndResets()
        {
            EnterRoom(8);
            Open("ControlPanel");
            Open("Monitor");
            // Panel 1 at 2 with the others at 0 is wrong, and the failure resets panel 1 to 0.
            Touch("Panel1", 2);
            Touch("ButtonOK");
            Assert.Equal(Text("QuestFailure"), TapText);
            Assert.False(UserData.GetFlag("MemoQuestClear"));
            Assert.Equal(0, UserData.GetMemoQuestAnswer(1));
        }

        [Fact]
        public void WrongSaturnDialFailsAndARightOneIsKept()
        {
            Game_GiveSaturnAndOpenTheDial();
            // Dials 1 and 4 both at 4 are wrong, and the failure sets all four dials back to 1.
            Touch("Dial1", 3);
            Touch("Dial4", 3);
            Touch("ButtonOK");
            Assert.Equal(Text("QuestFailure"), TapText);
            Assert.False(UserData.GetFlag("SaturnQuestClear"));
            Assert.Equal(new[] { 1, 1, 1, 1 }, new[] { 1, 2, 3, 4 }.Select(UserData.GetSaturnQuestAnswer));
            ClosePopups();
            // One touch takes dial 1 to 2 and turns it to -25 degrees around z.
            Touch("Dial1");
            Assert.Equal(2, UserData.GetSaturnQuestAnswer(1));
            Assert.Equal(-25f, Part("Dial1").transform.eulerAngles.z, 1);
            // Two more touches take dial 1 to 4, completing the code 4, 1, 2, 3.
            Touch("Dial1", 2);
            Touch("Dial3", 1);
            Touch("Dial4", 2);
            Touch("ButtonOK");
            Assert.True(UserData.GetFlag("SaturnQuestClear"));
            Application.Quit();

            // After the restart the cleared dial keeps the door hidden, and PanelTop goes straight
            // to the control panel detail.
            Restart();
            EnterRoom(8);
            Open("ControlPanel");
            Assert.False(Shown("Door"));
            Touch("PanelTop");
            Engine.RunSeconds(1);
            Assert.Equal("Detail_ControlPanelR8(Clone)", Detail);
        }

        /// <summary>
        /// Enters room 8 with the Saturn, item 10, and places it in Hole so that the dials are
        /// ready.
        /// </summary>
        void Game_GiveSaturnAndOpenTheDial()
        {
            EnterRoom(8);
            Game.GetItem(10, false);
            Open("ControlPanel");
            Open("PanelTop");
            Select(10);
            Touch("Hole");
        }

        [Fact]
        public void BackDoorBarsAreReadBackOnReEntry()
        {
            EnterRoom(8);
            Open("BackDoor");
            // Bar 1, set to 3, keeps its value through closing and reopening the back door. The
            // other three bars then finish the code 3, 5, 2, 4.
            Touch("Button1", 2);
            Open("ButtonBatsu");
            Open("BackDoor");
            Assert.Equal(3, UserData.GetBackDoorQuestAnswer(1));
            Touch("Button2", 4);
            Touch("Button3", 1);
            Touch("Button4", 3);
            Assert.True(UserData.GetFlag("BackDoorQuestClear"));
        }
    }
}
