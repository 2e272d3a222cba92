/*
 * Base class for room walkthrough tests. EnterRoom registers every room and close-up prefab in the
 * Prefabs table with its controller and part names, then loads GameScene in the chosen room with
 * TutorialFinish and IsHint already set. Subclasses act through Touch, Open, Select and
 * ClosePopups, which wait out the tap guards and blackouts before tapping. They read state through
 * Part, Bag, TapText, Room and Detail. Part searches the GameManager's popup, detail2, detail and
 * room containers in that order, so a name shared by the room and an open close-up resolves to the
 * close-up.
 */
using System;
using System.Linq;
using Host;
using TMPro;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Plays rooms as a player would: the room and close-up prefabs are built with the part names
    /// their controllers look up (a leading '-' starts a part hidden), and every move is a tap.
    /// </summary>
    public abstract class RoomTest : World
    {
        /// <summary>
        /// One row per prefab: its Resources path, the controller type to attach, and the
        /// space-separated part names. A name missing here makes Touch fail with its "is not on
        /// screen" message.
        /// </summary>
        static readonly (string path, Type controller, string parts)[] Prefabs =
        {
            ("Prefabs/Room8/Detail_BackDoorQuest", typeof(DetailBackDoorQuestController), "Button1 Button2 Button3 Button4 ButtonBatsu Knob1 Knob2 Knob3 Knob4"),
            ("Prefabs/Room2/Detail_BedQuest", typeof(DetailBedQuestController), "Button1 Button2 Button3 Button4 Button5 Button6 Button7 Button8 Button9 ButtonBatsu"),
            ("Prefabs/Room2/Detail_CapsuleQuest", typeof(DetailCapsuleQuestController), "ButtonBatsu ButtonOK Panel1 Panel2 Panel3 Panel4"),
            ("Prefabs/Room1/Detail_ControlPanelR1", typeof(DetailControlPanelR1Controller), "BaseMark2 Battery1 -Battery2 Button1 Button2 Button3 Button4 -ButtonAfter ButtonAfter1 ButtonAfter2 ButtonAfter3 ButtonAfter4 ButtonBatsu ButtonBefore ButtonBefore1 ButtonBefore2 ButtonBefore3 ButtonBefore4 ButtonOK PowerSwitchOFF -PowerSwitchON PowerSwitchPlate"),
            ("Prefabs/Room3/Detail_ControlPanelR3", typeof(DetailControlPanelR3Controller), "ButtonBatsu Door KeyPanel Monitor"),
            ("Prefabs/Room4/Detail_ControlPanelR4", typeof(DetailControlPanelR4Controller), "ButtonBatsu Monitor1 -Monitor2 -MonitorAntenna MonitorHole"),
            ("Prefabs/Room8/Detail_ControlPanelR8", typeof(DetailControlPanelR8Controller), "ButtonBatsu Door Monitor Monitor1 -Monitor2 PanelTop StonePlate"),
            ("Prefabs/Room3/Detail_ExperimentQuest", typeof(DetailExperimentQuestController), "ButtonBatsu ButtonOK Panel1 Panel2 Panel3 Panel4 Panel5"),
            ("Prefabs/Room6/Detail_FloorDoor", typeof(DetailFloorDoorController), "ButtonBatsu DoorClose -DoorOpen -Telescope"),
            ("Prefabs/Room9/Detail_Hangar", typeof(DetailHangarController), "BlackLight ButtonBatsu -Center EscapePod Infrared -Left -Right"),
            ("Prefabs/Room2/Detail_ItemMachine", typeof(DetailItemMachineController), "ButtonBatsu CardWindow Door -Iron -IronShine -ItemPlace -Key -KeyShine -Meteorite -MeteoriteShine -MonitorKey -MonitorStonePlate -StonePlate -StonePlateShine"),
            ("Prefabs/Room10/Detail_LeverQuest", typeof(DetailLeverQuestController), "ButtonBatsu Key1 Key2 Lever1 Lever2"),
            ("Prefabs/Room4/Detail_MainEngine", typeof(DetailMainEngineController), "ButtonBatsu Lever1 -Lever2 -Lever3 -Lever4"),
            ("Prefabs/Room1/Detail_MarkWall", typeof(DetailMarkWallController), "ButtonBatsu Mark -Shine"),
            ("Prefabs/Room7/Detail_Microwave", typeof(DetailMicrowaveController), "Button1 -Button2 ButtonBatsu DoorClose -DoorOpen -MeatBun1 -MeatBun2 -MeatBun3 -MeatBunCollider"),
            ("Prefabs/Room4/Detail_MisteryCircleQuest", typeof(DetailMisteryCircleQuestController), "ButtonBatsu ButtonOK -Lever -LeverDown LeverUp1 -LeverUp2 Panel1 Panel2 Panel3 Quest -QuestBaseCollider ScrewBottom ScrewTop"),
            ("Prefabs/Room5/Detail_Moai", typeof(DetailMoaiController), "ButtonBatsu StonePlatePanel"),
            ("Prefabs/Room3/Detail_MonitorR3", typeof(DetailMonitorR3Controller), "ButtonBatsu Monitor"),
            ("Prefabs/Room4/Detail_MonitorR4", typeof(DetailMonitorR4Controller), "ButtonBatsu Monitor"),
            ("Prefabs/Room8/Detail_MonitorR8", typeof(DetailMonitorR8Controller), "-AfterScreen ButtonBatsu ButtonOK Panel1 Panel2 Panel3 Panel4 QuestScreen"),
            ("Prefabs/Room3/Detail_ObjectLeft", typeof(DetailObjectLeftController), "Base ButtonBatsu"),
            ("Prefabs/Room3/Detail_ObjectRight", typeof(DetailObjectRightController), "Antenna Base ButtonBatsu"),
            ("Prefabs/Room6/Detail_Planet", typeof(DetailPlanetController), "ButtonBatsu DetailBase -Planet -Window"),
            ("Prefabs/Room1/Detail_PlasticBag", typeof(DetailPlasticBagController), "Battery ButtonBatsu MeatBun Tissue"),
            ("Prefabs/Room10/Detail_PosterR10", typeof(DetailPosterR10Controller), "ButtonBatsu"),
            ("Prefabs/Room2/Detail_Safe", typeof(DetailSafeController), "ButtonBatsu Glass LaserGun Quest1 -Quest2"),
            ("Prefabs/Room8/Detail_SaturnQuest", typeof(DetailSaturnQuestController), "ButtonBatsu ButtonOK Dial1 Dial2 -Dial3 Dial4 Hole"),
            ("Prefabs/Room3/Detail_Showcase", typeof(DetailShowcaseController), "ButtonBatsu CaseClose CaseKey -CaseOpen StonePlate"),
            ("Prefabs/Room3/Detail_ShowcaseTop", typeof(DetailShowcaseTopController), "ButtonBatsu OtherTreasure StonePlate"),
            ("Prefabs/Room4/Detail_SubEngineCenter", typeof(DetailSubEngineCenterController), "ButtonBatsu Hole PlateMarkShine -StonePlate"),
            ("Prefabs/Room4/Detail_SubEngineLeft", typeof(DetailSubEngineLeftController), "ButtonBatsu Hole PlateMarkShine -StonePlate"),
            ("Prefabs/Room4/Detail_SubEngineRight", typeof(DetailSubEngineRightController), "ButtonBatsu Hole PlateMarkShine -StonePlate"),
            ("Prefabs/Room7/Detail_Table", typeof(DetailTableCenterController), "ButtonBatsu -Center -Left -MeatBun MeatBunCollider -Right"),
            ("Prefabs/Room6/Detail_Telescope", typeof(DetailTelescopeController), "ButtonBatsu Stand -Telescope Window"),
            ("Prefabs/Room5/Detail_ToolBox", typeof(DetailToolBoxController), "ButtonBatsu DoorClose -DoorOpen -Driver"),
            ("Prefabs/Room2/Detail_Tray", typeof(DetailTrayController), "ButtonBatsu Iron"),
            ("Prefabs/Room10/Room10", typeof(Room10Controller), "Meteorite1 -Meteorite2 -Meteorite3 Monitor Rocket+Animator Space WarpArea WhiteCat"),
            ("Prefabs/Room1/Room1", typeof(Room1Controller), "ControlPanel FloorSmallCircle1 -FloorSmallCircle2 MarkWall PlasticBag WhiteCat"),
            ("Prefabs/Room2/Room2", typeof(Room2Controller), "-AlienBack -AlienFront Boss -Button -Capsule2After Capsule2Before -Capsule2Boss1 Capsule2Quest -InAlien Iron ItemMachine Safe -WhiteCat"),
            ("Prefabs/Room3/Room3", typeof(Room3Controller), "ControlPanel DoorLeft DoorRight ObjectLeft ObjectRight ObjectRight1 -ObjectRight2 Showcase Showcase1 -Showcase2 WarpAreaLeft1 -WarpAreaLeft2 WarpAreaRight WhiteCat"),
            ("Prefabs/Room4/Room4", typeof(Room4Controller), "ControlPanel ControlPanel1 -ControlPanel2 Door DoorLeft DoorRight -LeverHole1 -LeverHole2 -LeverHole3 MainEngine QuestPanel QuestPanelCollider SubEngineCenter SubEngineCenter1 -SubEngineCenter2 SubEngineLeft SubEngineLeft1 -SubEngineLeft2 SubEngineRight SubEngineRight1 -SubEngineRight2"),
            ("Prefabs/Room5/Room5", typeof(Room5Controller), "-Gravity Moai1 -Moai3 Mouse1 -Mouse2 StonePlatePanel ToolBox1 -ZeroGravity"),
            ("Prefabs/Room6/Room6", typeof(Room6Controller), "Chain FloorDoor Saturn WindowRight"),
            ("Prefabs/Room7/Room7", typeof(Room7Controller), "-Alien AlienFront DishCenter1 -DishCenter2 DoorLeft DoorRight Microwave TableCenter TableLeft TableRight WarpAreaLeft1 -WarpAreaLeft2 WarpAreaRight -WhiteCat"),
            ("Prefabs/Room8/Room8", typeof(Room8Controller), "BackDoor -BackDoorOpen ControlPanel FrontDoorCollider FrontDoorLeft FrontDoorRight Monitor1 -Monitor2"),
            ("Prefabs/Room9/Room9", typeof(Room9Controller), "BlackLight CenterDoorLeft CenterDoorRight DoorCenter DoorLeft DoorRight Infrared LeftDoorLeft LeftDoorRight RightDoorLeft RightDoorRight WhiteCat1 -WhiteCat2"),
        };

        protected static GameManager Game => GameObject.Find("GameManager").GetComponent<GameManager>();

        /// <summary>Boots and enters the game scene in room n, past the tutorial.</summary>
        protected static void EnterRoom(int n)
        {
            BootToTitle();
            foreach (var (path, controller, parts) in Prefabs)
                typeof(Scenes).GetMethod(nameof(Scenes.RegisterRoom)).MakeGenericMethod(controller).Invoke(null, new object[] { path, parts.Split(' ') });
            UserData.SetFlag("TutorialFinish");
            UserData.SetFlag("IsHint");
            // nowRoomNumber picks the room that GameScene builds on load. The half second after
            // the load lets its start-up run.
            UserData.nowRoomNumber = n;
            Engine.LoadSceneNow("GameScene");
            Engine.RunSeconds(0.5f);
        }

        /// <summary>The active part by name, looked up first where the player sees it: popup, close-ups, then the room.</summary>
        protected static GameObject Part(string name)
        {
            // The layers are searched in the order the player sees them, and the first one with a
            // match wins. GetComponentsInChildren skips inactive objects by default, and
            // GameObject.Find only finds active ones, so hidden parts return null.
            foreach (var layer in new[] { Game.popup, Game.detail2, Game.detail, Game.room })
            {
                var hit = layer.GetComponentsInChildren<Transform>().FirstOrDefault(t => t.name == name);
                if (hit != null) return hit.gameObject;
            }
            return GameObject.Find(name);
        }

        /// <summary>Waits out the tap guards, taps the part and lets the frame run.</summary>
        protected static void Touch(string part, int times = 1)
        {
            for (int i = 0; i < times; i++)
            {
                // The 1.05 s wait before the first tap clears the non-chain click guard measured
                // in ClickGuardTests. Later repeats wait only 0.1 s.
                Engine.RunSeconds(i == 0 ? 1.05f : 0.1f);
                var go = Part(part);
                Assert.True(go != null, part + " is not on screen");
                // Engine.Tap reports whether the tap was taken, so a guarded or unwired part fails
                // here with its name.
                Assert.True(Engine.Tap(go), part + " did not answer");
                Engine.Step();
            }
        }

        /// <summary>A tap that opens a close-up or changes room: waits for the blackout to pass.</summary>
        protected static void Open(string part)
        {
            Touch(part);
            // The extra second covers the blackout, which the room-change test shows clears within
            // a second.
            Engine.RunSeconds(1f);
        }

        /// <summary>Selects the item through its bag slot.</summary>
        protected static void Select(int item)
        {
            // Returns early for an item already selected, because tapping its slot again would
            // open the item popup instead. First throws if the item is not in the bag.
            if (UserData.selectedItem == item) return;
            int slot = Enumerable.Range(1, 6).First(s => UserData.GetItemNumber(s) == item);
            Tap("ItemButton_" + slot);
        }

        /// <summary>Closes the item popup and any tap text.</summary>
        protected static void ClosePopups()
        {
            // Loops while either is on screen. Item popups close first, and each tap on TextArea
            // advances through continuations until none remain.
            while (GameObject.Find("TextArea") != null || GameObject.Find("ButtonClose") != null)
            {
                if (GameObject.Find("ButtonClose") != null) Tap("ButtonClose"); else Tap("TextArea");
                Engine.Step();
            }
        }

        protected static int[] Bag => Enumerable.Range(1, 6).Select(UserData.GetItemNumber).ToArray();
        protected static bool Has(int item) => Bag.Contains(item);
        /// <summary>
        /// Null while no tap text is open; otherwise the text of NText, or of IText when NText is
        /// absent.
        /// </summary>
        protected static string TapText => GameObject.Find("TextArea") == null ? null
            : (GameObject.Find("NText") ?? GameObject.Find("IText")).GetComponent<TextMeshProUGUI>().text;
        /// <summary>
        /// Text for an id under the current language, for comparing with TapText.
        /// </summary>
        protected static string Text(string id) => GameObject.Find("TapTextSetting").GetComponent<TapTextSetting>().GetTapTextData(id).text;
        /// <summary>
        /// Single throws unless exactly one room object is loaded.
        /// </summary>
        protected static string Room => Game.room.transform.Cast<Transform>().Single().name;
        /// <summary>
        /// Null when no close-up is open.
        /// </summary>
        protected static string Detail => Game.detail.transform.Cast<Transform>().Select(t => t.name).SingleOrDefault();
        protected static bool Shown(string part) => Part(part) != null;
    }
}
