/*
 * Plays rooms 1 to 5 through their puzzles, with one xUnit class per room and one class of quest
 * rules shared by those rooms. Each test starts a room with EnterRoom, drives it with Touch, Open,
 * Select and ClosePopups, and checks UserData flags, the bag, the shown objects and the tap text.
 * Shortcuts such as UserData.SetFlag and Game.GetItem put the game in a later state, so a test
 * need not replay the rooms before it. Engine.RunSeconds lets timed effects finish before the next
 * check, and Restart splits a test that checks progress after a quit.
 */
using System;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class Room1Tests : RoomTest
    {
        [Fact]
        public void StoreRoomBagPanelAndPowerSwitch()
        {
            // Room 1 starts with an empty bag here: the first item taken lands in slot 0, and the
            // other five slots stay 0.
            EnterRoom(1);
            Assert.Equal("Room1(Clone)", Room);
            Touch("WhiteCat");
            Assert.Equal(Text("OnClickWhiteCatR1"), TapText);
            ClosePopups();

            Open("PlasticBag");
            Assert.Equal("Detail_PlasticBag(Clone)", Detail);
            // The battery cannot be taken at first. The touch before the tissue leaves item 1 out
            // of the bag, and the touch after it puts item 1 in slot 1.
            Touch("Battery");
            Assert.DoesNotContain(1, Bag);
            Touch("MeatBun");
            Assert.Equal(new[] { 7, 0, 0, 0, 0, 0 }, Bag);
            Assert.Equal(Text("GetItemMeatBun"), TapText);
            ClosePopups();
            Touch("Tissue");
            Touch("Battery");
            Assert.Equal(new[] { 7, 1, 0, 0, 0, 0 }, Bag);
            ClosePopups();
            // Once the battery is taken it is no longer shown in the bag detail, and ButtonBatsu
            // closes the detail back to the room view.
            Assert.False(Shown("Battery"));
            Open("ButtonBatsu");
            Assert.Null(Detail);

            // Pressing OK before the battery is placed gives no tap text. Item 1 in Battery1 is
            // used up and shows Battery2, and 1.5 seconds later ButtonBefore is gone.
            Open("ControlPanel");
            Touch("ButtonOK");
            Assert.Null(TapText);
            Select(1);
            Touch("Battery1");
            Assert.DoesNotContain(1, Bag);
            Assert.True(Shown("Battery2"));
            Engine.RunSeconds(1.5f);
            Assert.False(Shown("ButtonBefore"));

            // Floor colours from the hint: up yellow, right red, down green, left blue.
            Touch("Button1", 2);
            // Each button starts at 1 and goes up one per touch. Two touches set button 1 to 3,
            // four set button 3 to 5 (read back through GetFloorColorQuestAnswer(3)), three set
            // button 4 to 4, and button 2 stays at 1.
            Touch("Button3", 4);
            Touch("Button4", 3);
            Assert.Equal(5, UserData.GetFloorColorQuestAnswer(3));
            Touch("ButtonOK");
            Assert.Equal(Text("QuestClear"), TapText);
            Assert.True(UserData.GetFlag("FloorColorQuestClear"));
            ClosePopups();
            // Right after the clear the power switch does not set ButtonPush. After a 3.5-second
            // run the same touch sets it and shows PowerSwitchON.
            Touch("PowerSwitchOFF");
            Assert.False(UserData.GetFlag("ButtonPush"));
            Engine.RunSeconds(3.5f);
            Touch("PowerSwitchOFF");
            Assert.True(UserData.GetFlag("ButtonPush"));
            Assert.True(Shown("PowerSwitchON"));
            Open("ButtonBatsu");

            // With the power on, FloorSmallCircle1 is hidden, and FloorSmallCircle2 moves the
            // player to room 3, setting FirstVisitR3.
            Assert.False(Shown("FloorSmallCircle1"));
            Open("FloorSmallCircle2");
            Assert.Equal(3, UserData.nowRoomNumber);
            Assert.Equal("Room3(Clone)", Room);
            Assert.True(UserData.GetFlag("FirstVisitR3"));
        }

        [Fact]
        public void TheBlackLightShowsTheMark()
        {
            // Item 17 is given directly. The mark only lights (Shine shown, Mark hidden) when item
            // 17 is selected as it is touched; a plain touch changes nothing.
            EnterRoom(1);
            Game.GetItem(17, false);
            Open("MarkWall");
            Touch("Mark");
            Assert.False(Shown("Shine"));
            Select(17);
            Touch("Mark");
            Assert.True(Shown("Shine"));
            Assert.False(Shown("Mark"));
        }
    }

    public class Room2Tests : RoomTest
    {
        [Fact]
        public void MedicalLabTrayCapsuleMachineAndSafe()
        {
            // Room 2 is entered with FirstVisitR7 already set. In that state the Button is shown,
            // and touching it makes GetItemNumber(1) return 20 and hides the button.
            UserData.SetFlag("FirstVisitR7");
            EnterRoom(2);
            Assert.True(Shown("Button"));
            Touch("Button");
            Assert.Equal(20, UserData.GetItemNumber(1));
            ClosePopups();
            Assert.False(Shown("Button"));
            Touch("InAlien");
            Assert.Equal(Text("OnClickInAlien"), TapText);
            ClosePopups();

            // Taking the iron, item 4, from the tray removes it from the room view once the detail
            // is closed.
            Open("Iron");
            Assert.Equal("Detail_Tray(Clone)", Detail);
            Touch("Iron");
            Assert.True(Has(4));
            ClosePopups();
            Open("ButtonBatsu");
            Assert.False(Shown("Iron"));

            // The capsule's four kana: 4, 2, 5, 7.
            Open("Capsule2Quest");
            // Panels start at 1 and rise one per touch: 3, 1, 4 and 6 touches give 4, 2, 5 and 7.
            Touch("Panel1", 3);
            Touch("Panel2", 1);
            Touch("Panel3", 4);
            Touch("Panel4", 6);
            Touch("ButtonOK");
            Assert.Equal(Text("QuestClear"), TapText);
            Assert.True(UserData.GetFlag("CapsuleQuestClear"));
            ClosePopups();
            Open("ButtonOK");
            Assert.True(Shown("Capsule2After"));

            // The machine takes a card in CardWindow and a material in ItemPlace. Item 3 then item
            // 4 start a five-second animation, with UserData.isAnimation true throughout, that
            // yields the key, item 5, and uses up item 4.
            Game.GetItem(3, false);
            Open("ItemMachine");
            Touch("CardWindow");
            Assert.Equal(Text("UseItemPanelBefore"), TapText);
            ClosePopups();
            Select(3);
            Touch("CardWindow");
            Assert.True(Shown("MonitorKey"));
            Select(4);
            Touch("ItemPlace");
            Assert.True(UserData.isAnimation);
            Engine.RunSeconds(5);
            Assert.False(UserData.isAnimation);
            Assert.True(UserData.GetFlag("KeyCompleted"));
            Touch("Key");
            Assert.True(Has(5));
            Assert.False(Has(4));
            ClosePopups();

            // The same machine is run a second time with items 16 and 18, which yields stone plate
            // 19 and sets GetItemStonePlate3.
            Game.GetItem(16, false);
            Game.GetItem(18, false);
            Select(16);
            Touch("CardWindow");
            Select(18);
            Touch("ItemPlace");
            Engine.RunSeconds(5);
            Touch("StonePlate");
            Assert.True(Has(19));
            Assert.True(UserData.GetFlag("GetItemStonePlate3"));
            ClosePopups();
            Open("ButtonBatsu");

            // The safe answers BedQuestClearBefore and withholds the laser gun until the bed quest
            // is cleared. That quest stays uncleared after four correct lamps and clears only on
            // the fifth, Button9.
            Open("Safe");
            Touch("Glass");
            Assert.Equal(Text("BedQuestClearBefore"), TapText);
            ClosePopups();
            Touch("LaserGun");
            Assert.False(Has(9));
            Open("Quest1");
            Assert.Equal("Detail_BedQuest(Clone)", Detail);
            // Lamps 1, 3, 5, 8 and 9 green.
            foreach (var lamp in new[] { 1, 3, 5, 8 }) Touch("Button" + lamp);
            Assert.False(UserData.GetFlag("BedQuestClear"));
            Touch("Button9");
            Assert.True(UserData.GetFlag("BedQuestClear"));
            Assert.Equal(Text("BedQuestClear"), TapText);
            ClosePopups();
            // After the clear, Button2 leads to the safe detail, where the laser gun, item 9, can
            // now be taken.
            Open("Button2");
            Assert.Equal("Detail_Safe(Clone)", Detail);
            Touch("LaserGun");
            Assert.True(Has(9));
        }
    }

    public class Room3Tests : RoomTest
    {
        [Fact]
        public void EntranceMonitorAntennaShowcaseAndCodeDoor()
        {
            // Without power, the left warp area only answers PowerOFF.
            EnterRoom(3);
            Touch("WarpAreaLeft1");
            Assert.Equal(Text("PowerOFF"), TapText);
            ClosePopups();

            // Touching Door then KeyPanel on the control panel gives item 3, the card that the
            // room 2 machine takes in CardWindow.
            Open("ControlPanel");
            Touch("Door");
            Touch("KeyPanel");
            Assert.True(Has(3));
            ClosePopups();
            Open("Monitor");
            Assert.Equal("Detail_MonitorR3(Clone)", Detail);
            Touch("Monitor");
            Assert.Equal(Text("OnClickMonitorR3"), TapText);
            Open("ButtonBatsu");

            // Taking the antenna, item 2, turns ObjectRight into ObjectRight2 after the detail
            // closes.
            Open("ObjectRight");
            Touch("Antenna");
            Assert.True(Has(2));
            ClosePopups();
            Open("ButtonBatsu");
            Assert.True(Shown("ObjectRight2"));
            Open("ObjectLeft");
            Touch("Base");
            Assert.Equal(Text("OnClickBase"), TapText);
            Open("ButtonBatsu");

            // The showcase lock needs item 5 selected. Using it consumes the key and opens the
            // case, whose top holds stone plate 6.
            Open("Showcase");
            Touch("CaseKey");
            Assert.Equal(Text("UseItemShowcaseKeyBefore"), TapText);
            ClosePopups();
            Game.GetItem(5, false);
            Select(5);
            Touch("CaseKey");
            Assert.False(Has(5));
            Assert.True(Shown("CaseOpen"));
            Open("CaseOpen");
            Assert.Equal("Detail_ShowcaseTop(Clone)", Detail);
            Touch("StonePlate");
            Assert.True(Has(6));
            ClosePopups();
            Open("ButtonBatsu");
            Assert.True(Shown("Showcase2"));

            // The code from the two monitors: ROQIU, panels 8, 6, 2, 5, 7.
            Open("DoorLeft");
            // Five panels, each starting at 1 and rising one per touch: 7, 5, 1, 4 and 6 touches
            // give 8, 6, 2, 5 and 7.
            Touch("Panel1", 7);
            Touch("Panel2", 5);
            Touch("Panel3", 1);
            Touch("Panel4", 4);
            Touch("Panel5", 6);
            Touch("ButtonOK");
            Assert.True(UserData.GetFlag("ExperimentQuestClear"));
            ClosePopups();
            // After the clear, OK on the door detail moves the player to room 2 and closes the
            // detail.
            Open("ButtonOK");
            Assert.Equal("Room2(Clone)", Room);
            Assert.Null(Detail);
        }

        [Fact]
        public void RoomThreeLeadsToRoomsOneFourAndSeven()
        {
            // Both flags are set up front, and every exit of room 3 is then taken. ChangeRoom(3)
            // and a one-second run return to room 3 before the next exit is tried.
            UserData.SetFlag("UseItemStonePlate1");
            UserData.SetFlag("ExperimentQuestClear");
            EnterRoom(3);
            Open("DoorRight");
            Assert.Equal("Room4(Clone)", Room);
            Game.ChangeRoom(3);
            Engine.RunSeconds(1);
            Open("WarpAreaLeft2");
            Assert.Equal("Room7(Clone)", Room);
            Game.ChangeRoom(3);
            Engine.RunSeconds(1);
            Open("DoorLeft");
            Assert.Equal("Room2(Clone)", Room);
            Game.ChangeRoom(3);
            Engine.RunSeconds(1);
            Open("WarpAreaRight");
            Assert.Equal("Room1(Clone)", Room);
        }
    }

    public class Room4Tests : RoomTest
    {
        [Fact]
        public void PowerRoomMonitorEngineCircleAndPlates()
        {
            // The door to room 5 answers MisteryCircleQuestClearBefore until the circle quest is
            // cleared.
            EnterRoom(4);
            Touch("Door");
            Assert.Equal(Text("MisteryCircleQuestClearBefore"), TapText);
            ClosePopups();

            // Placing the antenna, item 2, in MonitorHole sets UseItemAntenna. After 1.5 seconds
            // Monitor1 gives way to Monitor2, which opens the room 4 monitor detail.
            Game.GetItem(2, false);
            Open("ControlPanel");
            Touch("Monitor1");
            Assert.Equal(Text("OnClickMonitorSandstorm"), TapText);
            ClosePopups();
            Select(2);
            Touch("MonitorHole");
            Assert.True(UserData.GetFlag("UseItemAntenna"));
            Assert.True(Shown("MonitorAntenna"));
            Engine.RunSeconds(1.5f);
            Assert.False(Shown("Monitor1"));
            Open("Monitor2");
            Assert.Equal("Detail_MonitorR4(Clone)", Detail);
            Open("ButtonBatsu");
            Assert.True(Shown("ControlPanel2"));

            // The driver, item 14, is judged by the DeriverMinus flag. The MainEngine levers
            // refuse it with NotFitDriver until the flag is set, and the quest panel screw refuses
            // it until the flag is cleared. The driver stays in the bag after the levers, and
            // Lever3 gives item 15.
            Game.GetItem(14, false);
            Open("MainEngine");
            Touch("Lever1");
            Assert.Equal(Text("UseItemDriverBefore"), TapText);
            ClosePopups();
            Select(14);
            Touch("Lever1");
            Assert.Equal(Text("NotFitDriver"), TapText);
            ClosePopups();
            UserData.SetFlag("DeriverMinus");
            Touch("Lever1");
            Assert.True(Has(14));
            Touch("Lever2");
            Touch("Lever3");
            Assert.True(Has(15));
            ClosePopups();
            Open("ButtonBatsu");

            Open("QuestPanelCollider");
            Select(14);
            Touch("ScrewTop");
            Assert.Equal(Text("NotFitDriver"), TapText);
            ClosePopups();
            UserData.SetFlag("DeriverMinus", false);
            Touch("ScrewTop");
            Assert.True(UserData.GetFlag("UseItemDriverPlus"));
            Touch("QuestBaseCollider");
            Assert.True(Shown("Lever"));
            // Item 15 in LeverUp1 uses up both 15 and the driver. LeverUp2 then sets OnClickLever,
            // the same flag the room 5 test sets to reach ZeroGravity.
            Select(15);
            Touch("LeverUp1");
            Assert.False(Has(15));
            Assert.False(Has(14));
            Touch("LeverUp2");
            Assert.True(UserData.GetFlag("OnClickLever"));
            Assert.True(Shown("LeverDown"));
            ClosePopups();
            // The circle: 8, 3, 6.
            Touch("Panel1", 7);
            Touch("Panel2", 2);
            Touch("Panel3", 5);
            Touch("ButtonOK");
            Assert.True(UserData.GetFlag("MisteryCircleQuestClear"));
            ClosePopups();
            Open("ButtonOK");

            // Each sub-engine is first tried with a wrong plate, which gives NotFitStonePlate, and
            // then with its own plate, which is used up and shown. One round's wrong plate is
            // another round's right one (11 is wrong on the left and right on the right), so it is
            // lost at the end of each round and given again where it is needed.
            foreach (var (engine, plate, wrong) in new[] { ("SubEngineLeft", 6, 11), ("SubEngineRight", 11, 19), ("SubEngineCenter", 19, 6) })
            {
                Game.GetItem(plate, false);
                Game.GetItem(wrong, false);
                Open(engine);
                Select(wrong);
                Touch("Hole");
                Assert.Equal(Text("NotFitStonePlate"), TapText);
                ClosePopups();
                Select(plate);
                Touch("Hole");
                Assert.True(Shown("StonePlate"));
                Assert.False(Has(plate));
                ClosePopups();
                Open("ButtonBatsu");
                Game.LostItem(wrong);
            }
            // With all three plates placed, every sub-engine shows its second state, and the door
            // then leads to room 5.
            Assert.True(Shown("SubEngineLeft2") && Shown("SubEngineRight2") && Shown("SubEngineCenter2"));

            Open("Door");
            Assert.Equal("Room5(Clone)", Room);
        }
    }

    public class Room5Tests : RoomTest
    {
        [Fact]
        public void TreasuryToolboxPanelAndMemo()
        {
            // Room 5 starts under gravity, where the stone plate panel on Moai1 only answers
            // GravityStonePlatePanel.
            EnterRoom(5);
            Assert.True(Shown("Gravity"));
            Open("Moai1");
            Touch("StonePlatePanel");
            Assert.Equal(Text("GravityStonePlatePanel"), TapText);
            ClosePopups();
            Open("ButtonBatsu");

            // Touching DoorClose in the toolbox reveals the driver, item 14.
            Open("ToolBox1");
            Touch("DoorClose");
            Assert.True(Shown("Driver"));
            Touch("Driver");
            Assert.True(Has(14));
            ClosePopups();
            Open("ButtonBatsu");

            // Setting OnClickLever and re-entering room 5 switches it to ZeroGravity. The stone
            // plate panel then gives item 16, Moai3 appears, and Mouse1 gives item 21 and turns
            // into Mouse2.
            UserData.SetFlag("OnClickLever");
            Game.ChangeRoom(5);
            Engine.RunSeconds(1);
            Assert.True(Shown("ZeroGravity"));
            Touch("StonePlatePanel");
            Assert.True(Has(16));
            ClosePopups();
            Assert.True(Shown("Moai3"));
            Touch("Mouse1");
            Assert.True(Has(21));
            Assert.True(Shown("Mouse2"));
        }
    }

    public class QuestRulesRooms1To5Tests : RoomTest
    {
        /// <summary>
        /// Indexed by the theory's quest parameter: 0 floor colour, 1 capsule, 2 experiment, 3
        /// mystery circle. Each delegate takes a panel number and returns that panel's saved
        /// answer.
        /// </summary>
        static readonly Func<int, int>[] Saved = { UserData.GetFloorColorQuestAnswer, UserData.GetCapsuleQuestAnswer, UserData.GetExperimentQuestAnswer, UserData.GetMisteryCircleQuestAnswer };

        [Theory]
        [InlineData(0, 1, "ControlPanel", "Button", "FloorColorQuestClear")]
        [InlineData(1, 2, "Capsule2Quest", "Panel", "CapsuleQuestClear")]
        [InlineData(2, 3, "DoorLeft", "Panel", "ExperimentQuestClear")]
        [InlineData(3, 4, "QuestPanelCollider", "Panel", "MisteryCircleQuestClear")]
        public void AWrongAnswerFailsAndStartsOver(int quest, int room, string opener, string panel, string clearFlag)
        {
            UserData.SetFlag("UseItemBattery");
            UserData.SetFlag("ButtonChange");
            EnterRoom(room);
            Open(opener);
            // Only panel 2 is moved, with two touches taking it from 1 to 3, so the other panels
            // stay at 1 and the answer as a whole is wrong. After OK the quest fails, stays
            // uncleared and puts panel 2 back at 1.
            Touch(panel + "2", 2);
            Assert.Equal(3, Saved[quest](2));
            Touch("ButtonOK");
            Assert.Equal(Text("QuestFailure"), TapText);
            Assert.False(UserData.GetFlag(clearFlag));
            Assert.Equal(1, Saved[quest](2));
        }

        [Fact]
        public void AnswersAreReadBackAndTheClearIsKept()
        {
            EnterRoom(3);
            Open("DoorLeft");
            // Panel 1 is set to 4, and the detail is closed and reopened with the 4 still there.
            // Four more touches take it to 8, completing the code 8, 6, 2, 5, 7.
            Touch("Panel1", 3);
            Open("ButtonBatsu");
            Open("DoorLeft");
            Assert.Equal(4, UserData.GetExperimentQuestAnswer(1));
            Touch("Panel1", 4);
            Touch("Panel2", 5);
            Touch("Panel3", 1);
            Touch("Panel4", 4);
            Touch("Panel5", 6);
            Touch("ButtonOK");
            Assert.Equal(Text("QuestClear"), TapText);
            // A touch after the clear leaves panel 1 at 8.
            Touch("Panel1");
            Assert.Equal(8, UserData.GetExperimentQuestAnswer(1));
            // After the quit and Restart the clear flag is still set, and the left door goes
            // straight to room 2.
            Application.Quit();

            Restart();
            EnterRoom(3);
            Assert.True(UserData.GetFlag("ExperimentQuestClear"));
            Open("DoorLeft");
            Assert.Equal("Room2(Clone)", Room);
        }

        [Fact]
        public void AFullBagShowsItemMaxInsteadOfTheItem()
        {
            EnterRoom(3);
            // Six items fill all six bag slots, so the antenna has no room.
            foreach (var item in new[] { 1, 4, 7, 9, 14, 16 }) Game.GetItem(item, false);
            Open("ObjectRight");
            Touch("Antenna");
            // One engine step lets Popup_ItemMax appear. The antenna stays shown in the room, and
            // GetItemAntenna stays unset.
            Engine.Step();
            Assert.NotNull(Part("Popup_ItemMax(Clone)"));
            Assert.False(Has(2));
            Assert.False(UserData.GetFlag("GetItemAntenna"));
            Assert.True(Shown("Antenna"));
        }
    }
}
