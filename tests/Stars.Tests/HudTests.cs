/*
 * Drives the tutorial scene, the HUD counters and hiding, the minimap zoom, the joysticks, the
 * level triggers and a few helper calls, each test starting from the state GameTest's constructor
 * resets. Waits go through Host.RunUntil with a time limit and assert that it returned true, so a
 * stall fails the test instead of hanging it. The tutorial is advanced by Reach, which toggles
 * Host.Touching on every poll and stops once the wanted line shows. Between lines, the pilot's
 * actions are done directly on scene objects.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Welnolor.Stars.Example;
using Xunit;

namespace Welnolor.Stars.Tests
{
    public class HudTests : GameTest
    {
        static Text Line() => GameObject.Find("TeachingText").GetComponent<Text>();

        /// <summary>
        /// Static, so it keeps whatever value the last Reach left, in this test or an earlier one;
        /// Host.Touching alternates from that value on each poll.
        /// </summary>
        static bool finger;

        /// <summary>Taps every other frame until the line shows.</summary>
        static void Reach(string line) => Assert.True(Host.RunUntil(() => { Host.Touching = finger = !finger; return Line().text == line; }, 20), "stuck at " + Line().text);

        [Fact]
        public void J23_tutorial_runs_to_its_last_line_as_the_pilot_does_each_step()
        {
            Host.Load("Teaching");
            Assert.True(Host.RunUntil(() => Player.current && Player.current.moveable, 5));
            var p = Player.current;
            var to = GameObject.Find("TeachingObjects").transform;
            Host.Run(1);
            // After one second with no touch the first line must still be showing, so the tutorial
            // waits for a tap before it starts.
            Assert.Equal("点击屏幕以开始教程或进入下一段文字.", Line().text);

            // A touch held for a single frame moves the text on by exactly one line.
            Host.Touching = true;
            Host.Run(1);
            Assert.Equal("Hello?", Line().text);
            Reach("左下角的虚拟摇杆用于控制飞船移动.请将飞船移动至指定位置.");
            // A further second, with whatever touch Reach left behind, must not advance this line:
            // it waits for the ship to reach Move1, which happens on the next line.
            Host.Run(1);
            Assert.Equal("左下角的虚拟摇杆用于控制飞船移动.请将飞船移动至指定位置.", Line().text);
            p.transform.position = to.Find("Move1").position;
            Reach("现在,解决眼前的训练机.");
            // Zeroing hp kills the trainer without any firing, which is what the next line waits
            // for.
            to.Find("Ling").GetComponent<Ling>().hp = 0;
            Reach("使用它将你的护盾回复满.");
            // Each equipment button is tapped as its line asks, and the following Reach checks
            // that the tutorial moved on.
            GameObject.Find("EquipmentButton0").GetComponent<EquipmentButton>().OnPointerClick(Tap);
            Reach("使用它将你的能量回复满.");
            GameObject.Find("EquipmentButton1").GetComponent<EquipmentButton>().OnPointerClick(Tap);
            Reach("这艘训练机装备了激光武器!尝试围绕他高速旋转来躲开他的激光.使用装置来恢复护盾.");
            Host.Step();
            to.Find("D").GetComponent<Ling>().hp = 0;
            Reach("靠近这个补给箱,用交互键拾取他.");
            Host.Step();
            // The ship is put on the box, then given a step before the interaction button is
            // clicked; the pickup must give XD1 as the turret weapon and set money to 20.
            p.transform.position = to.Find("Box").position;
            Host.Step();
            InteractionButton.current.OnPointerClick(Tap);
            Assert.IsType<XD1>(p.turret.GetWeapon());
            Assert.Equal(20, Global.money);
            Reach("使用雷达前往教程信号.这个信号没有任何危险 =)");
            // After three steps the first pad in the warp list must carry the tutorial signal's
            // title; clicking it warps there.
            Host.Step(3);
            var pad = WarpList.current.container.GetChild(0).GetComponent<WarpPad>();
            Assert.Equal("教程信号", pad.title.text);
            pad.GetComponent<WarpToButton>().OnPointerClick(Tap);
            Reach("进程[清除反对] #1204320 进行中. A.I.竭诚为您服务 =)");
            // Setting shelter to 5 is what lets the tutorial reach its last line.
            p.shelter = 5;
            Reach("那啥,这个游戏难度其实没这么大,这里无尽刷怪只是因为我只是懒得放回家的星门了awa");
        }

        [Fact]
        public void J23_in_debug_mode_each_wait_passes_without_a_tap()
        {
            Host.Load("Teaching");
            // Debug is switched on right after loading, before any frame runs, so no tap is ever
            // made here.
            GameObject.Find("TeachingText").GetComponent<TeachingMission>().debug = true;
            Assert.True(Host.RunUntil(() => Line().text == "左下角的虚拟摇杆用于控制飞船移动.请将飞船移动至指定位置.", 5));
            // GameTest's constructor set isDebugMode to false, so this shows the tutorial's debug
            // flag sets the global one.
            Assert.True(Global.isDebugMode);
        }

        [Fact]
        public void J24_money_counts_one_per_step_and_the_ui_hides()
        {
            Battle();
            var money = MoneyText.current.GetComponent<Text>();
            // The shown figure moves toward Global.money by one per step: 3 gives "1" after one
            // step and "3" after three more, then 1 gives "2" after one step, counting down.
            Global.money = 3;
            Host.Step();
            Assert.Equal("1", money.text);
            Host.Step(3);
            Assert.Equal("3", money.text);
            Global.money = 1;
            Host.Step();
            Assert.Equal("2", money.text);

            var main = MainUI.current.transform;
            // Every child's alpha is set to 1 first, so the check below shows HideAll itself set
            // each one to 0.
            for (int i = 0; i < main.childCount; i++) main.GetChild(i).GetComponent<CanvasGroup>().alpha = 1;
            MainUI.current.HideAll();
            for (int i = 0; i < main.childCount; i++) Assert.Equal(0, main.GetChild(i).GetComponent<CanvasGroup>().alpha);
            // HideHUD deactivates the "UI" child rather than fading it.
            MainUI.current.HideHUD();
            Assert.False(main.Find("UI").gameObject.activeSelf);
        }

        [Fact]
        public void J24_minimap_click_zooms_and_scales_the_markers()
        {
            Battle();
            var minimap = GameObject.Find("Minimap").GetComponent<MinimapCanva>();
            var marker = Scenes.Obj("Marker");
            // Only objects tagged "Minimap" are expected to be rescaled by the zoom.
            marker.tag = "Minimap";
            Assert.Equal(new[] { 256, 192 }, new[] { ((RenderTexture)minimap.image.texture).width, MinimapCamera.current.targetTexture.height });
            Assert.Equal(20, MinimapCamera.current.orthographicSize);
            // The first click doubles the camera size from 20 to 40 and the marker scale from 1 to
            // 2; the second click puts both back.
            minimap.OnPointerClick(Tap);
            Assert.Equal(40, MinimapCamera.current.orthographicSize);
            Assert.Equal(new Vector3(2, 2, 2), marker.transform.localScale);
            minimap.OnPointerClick(Tap);
            Assert.Equal(20, MinimapCamera.current.orthographicSize);
            Assert.Equal(Vector3.one, marker.transform.localScale);
        }

        [Fact]
        public void J24_joysticks_clamp_their_values_and_give_angles()
        {
            Battle();
            var h = Scenes.HStick();
            Host.Step();
            // A drag 200 units to the right is clamped to X 1 and magnitude 1, and reads as an
            // angle of -90.
            h.OnDrag(new PointerEventData { position = new Vector2(200, 0) });
            Assert.Equal(1, h.GetX(), 3);
            Assert.Equal(1, h.GetMagnitude(), 3);
            Assert.Equal(-90, h.GetAngle(), 3);
            h.OnEndDrag(new PointerEventData());
            Host.Run(2);
            // After release and two seconds the angle reads 181, which no drag in this test
            // produces.
            Assert.Equal(181, h.GetAngle());

            var stick = MoveStick.current;
            // A delta of (300, -300) is clamped to value 1; the same direction gives 225 from
            // GetAngle and -135 from GetRawAngle, which is 225 - 360.
            stick.OnDrag(new PointerEventData { delta = new Vector2(300, -300) });
            Assert.Equal(1, stick.GetValue(), 3);
            Assert.Equal(225, stick.GetAngle(), 3);
            Assert.Equal(-135, stick.GetRawAngle(), 3);
            stick.OnEndDrag(new PointerEventData());
            // After OnEndDrag a new drag starts from rest, so a 50-unit pull to the left gives .5
            // and angle 90 instead of adding to the earlier offset.
            stick.OnDrag(new PointerEventData { delta = new Vector2(-50, 0) });
            Assert.Equal(.5f, stick.GetValue(), 3);
            Assert.Equal(90, stick.GetAngle(), 3);

            Assert.Equal(Vector2.zero, ((RectTransform)GameObject.Find("UI").transform).sizeDelta);
            Assert.False(EditSign.current.activeSelf);
        }

        [Fact]
        public void J25_level_triggers_act_when_no_enemy_is_left_and_move_and_heal_once()
        {
            var p = Battle();
            // While this enemy lives, the next two steps must leave all three triggers idle.
            var enemy = Spawn<Ling>(Scenes.Ling(ItemType.RG1, 0), new Vector3(0, 45, 0));
            var shown = Scenes.Obj("Gate");
            Scenes.Obj("ShowTrigger").AddComponent<ShowWhenAllDestroyed>().obj = shown;
            var moved = Scenes.Obj("Beacon");
            var move = Scenes.Obj("MoveTrigger").AddComponent<MoveWAD>();
            move.obj = moved;
            move.relatedTo = p.transform;
            move.location = new Vector3(0, 3, 0);
            move.useSelfSpace = true;
            Scenes.Obj("HealTrigger").AddComponent<SetHpWhen>().amount = 50;
            p.hp = 100;
            // The worked move: self-space offset (0, 3, 0), rotated by the player's 90 degrees
            // about z, becomes (-3, 0, 0); added to the player at (4, 0, 0), that gives (1, 0, 0),
            // which is checked after the kill.
            p.transform.position = new Vector3(4, 0, 0);
            p.transform.rotation = Quaternion.Euler(0, 0, 90);
            Host.Step(2);
            Assert.False(shown.activeSelf);
            Assert.Equal(Vector3.zero, moved.transform.position);
            Assert.Equal(100, p.hp);

            enemy.hp = 0;
            Host.Step(3);
            Assert.True(shown.activeSelf);
            Near(new Vector3(1, 0, 0), moved.transform.position, .01f);
            // The heal adds 50 to 100, giving 150.
            Assert.Equal(150, p.hp);

            // A new enemy hides the gate again within two steps, so showing follows the current
            // enemy count each time.
            var second = Spawn<Ling>(Scenes.Ling(ItemType.RG1, 0), new Vector3(0, 45, 0));
            Host.Step(2);
            Assert.False(shown.activeSelf);
            // The player moves and the second enemy dies, yet the beacon stays at (1, 0, 0) and hp
            // at 150, so moving and healing each happen only once.
            p.transform.position = new Vector3(10, 0, 0);
            second.hp = 0;
            Host.Step(3);
            Assert.True(shown.activeSelf);
            Near(new Vector3(1, 0, 0), moved.transform.position, .01f);
            Assert.Equal(150, p.hp);
        }

        [Fact]
        public void J26_helper_calls()
        {
            EnemyWay.Init();
            // Take(0) hands out 2, then 3; after Release(0) the next takes are 2 and then 4, so
            // the release freed 2 but left 3 held; ReleaseAll frees everything, so 2 comes back
            // first.
            Assert.Equal(2, EnemyWay.Take(0));
            Assert.Equal(3, EnemyWay.Take(0));
            EnemyWay.Release(0);
            Assert.Equal(2, EnemyWay.Take(0));
            Assert.Equal(4, EnemyWay.Take(0));
            EnemyWay.ReleaseAll();
            Assert.Equal(2, EnemyWay.Take(0));

            Assert.Equal(5, Maths.Add(2, 3));
            Assert.Equal(3, Maths.Add(0, 3));

            Battle();
            var core = Scenes.CoreSite(Host.Prefab(Scenes.Ling(ItemType.RG1, 0)), null).transform.Find("Core").GetComponent<AttackableItem>();
            Host.Step();
            // 500 is capped to 300, and 150 of that 300 reads as .5.
            core.SetHp(500);
            Assert.Equal(300, core.GetHP());
            core.SetHp(150);
            Assert.Equal(.5f, core.GetPercentHP());
            core.SetShelter(4);
            Assert.Equal(4, core.GetShelter());
            Assert.Equal(0, core.GetPercentShelter());
        }
    }
}
