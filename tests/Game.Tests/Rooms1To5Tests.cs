using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class Room1Tests : RoomTest
    {
        [Fact]
        public void StoreRoomBagPanelAndPowerSwitch()
        {
            EnterRoom(1);
            Assert.Equal("Room1(Clone)", Room);
            Touch("WhiteCat");
            Assert.Equal(Text("OnClickWhiteCatR1"), TapText);
            ClosePopups();

            Open("PlasticBag");
            Assert.Equal("Detail_PlasticBag(Clone)", Detail);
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
            Assert.False(Shown("Battery"));
            Open("ButtonBatsu");
            Assert.Null(Detail);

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
            Touch("Button3", 4);
            Touch("Button4", 3);
            Assert.Equal(5, UserData.GetFloorColorQuestAnswer(3));
            Touch("ButtonOK");
            Assert.Equal(Text("QuestClear"), TapText);
            Assert.True(UserData.GetFlag("FloorColorQuestClear"));
            ClosePopups();
            Touch("PowerSwitchOFF");
            Assert.False(UserData.GetFlag("ButtonPush"));
            Engine.RunSeconds(3.5f);
            Touch("PowerSwitchOFF");
            Assert.True(UserData.GetFlag("ButtonPush"));
            Assert.True(Shown("PowerSwitchON"));
            Open("ButtonBatsu");

            Assert.False(Shown("FloorSmallCircle1"));
            Open("FloorSmallCircle2");
            Assert.Equal(3, UserData.nowRoomNumber);
            Assert.Equal("Room3(Clone)", Room);
            Assert.True(UserData.GetFlag("FirstVisitR3"));
        }

        [Fact]
        public void TheBlackLightShowsTheMark()
        {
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
}
