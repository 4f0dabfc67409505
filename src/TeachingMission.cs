/*
 * Runs the tutorial as one coroutine that drives a UI Text. Each line is shown with ShowText, then
 * Wait holds until a tap or click. The practical steps activate children of to (Move1, Ling, D,
 * Box, C_Teaching) and poll every frame until the player reaches them, destroys them or restores a
 * stat. Start also copies debug into Global.isDebugMode, which ends every Wait within two frames
 * and stops SaveManager from saving. The equipment lesson adapts to whatever sits in each of the
 * two equipment slots.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Welnolor.Stars
{

    public class TeachingMission : MonoBehaviour
    {
        /// <summary>
        /// Parent of the tutorial props. Each named child must exist, because Find results are used
        /// directly.
        /// </summary>
        public Transform to;
        public bool debug = false;

        Text text;
        Player player;
        private void Start()
        {
            // The Text component on this object receives every tutorial line.
            text = GetComponent<Text>();
            player = Player.current;
            StartCoroutine(Teaching());
            // This is set after StartCoroutine, but Teaching yields before its first Wait, so the
            // flag is in place by then.
            Global.isDebugMode = debug;
        }

        IEnumerator Teaching()
        {
            // Skips a frame, then waits for Player.current.moveable before showing the first line.
            yield return 0;
            while (!Player.current.moveable)
                yield return 0;
            ShowText("点击屏幕以开始教程或进入下一段文字.");
            yield return StartCoroutine(Wait(2));
            ShowText("Hello?");
            yield return StartCoroutine(Wait(2));
            ShowText("看得到我吗?");
            yield return StartCoroutine(Wait(2));
            ShowText("欢迎,碳基生命.");
            yield return StartCoroutine(Wait(1.5f));
            ShowText("我是您的舰载计算机AI,但我可不是A.I.");
            yield return StartCoroutine(Wait(2));
            ShowText("计算机曾经一度取代碳基生命成为飞船唯一驾驶员,导致碳基生命几乎失去驾驶飞船的技能.");
            yield return StartCoroutine(Wait(7));
            ShowText("为了让碳基生命迅速恢复这项技能，您眼前的操作界面问世了.");
            yield return StartCoroutine(Wait(5));
            ShowText("它极大地简化了驾驶飞船的流程，由计算机替您完成，您只需要熟悉操作.");
            yield return StartCoroutine(Wait(5));
            ShowText("界面左侧有三个指示条.");
            yield return StartCoroutine(Wait(3));
            ShowText("蓝色的指示条显示你的能量.开火,使用装置,都需要消耗能量.能量会缓慢恢复.");
            yield return StartCoroutine(Wait(6));
            ShowText("白色的指示条显示你的护盾. 护盾是第一层防御,可以随着时间缓慢恢复.");
            yield return StartCoroutine(Wait(6));
            ShowText("橙色的指示条显示你的护甲. 护甲是第二层防御,也是最后一层,且不能自行恢复.");
            yield return StartCoroutine(Wait(6));
            ShowText("左下角的虚拟摇杆用于控制飞船移动.请将飞船移动至指定位置.");
            Transform move1 = to.Find("Move1");
            // The marker goes 5 units right of the ship, and the loop ends once the ship is within
            // 1 unit of it.
            move1.position = player.transform.position + Vector3.right * 5f;
            move1.gameObject.SetActive(true);
            while (Vector3.Distance(player.transform.position, move1.position) >= 1f)
                yield return 0;
            ShowText("干得漂亮，碳基生命.");
            move1.gameObject.SetActive(false);
            yield return StartCoroutine(Wait(1.5f));
            ShowText("右下角的按钮用来射击.");
            yield return StartCoroutine(Wait(3));
            ShowText("计算机会自动锁定并瞄准最近的敌人，您要做的只是开火.");
            yield return StartCoroutine(Wait(6));
            ShowText("开火键上方是武器栏,用于显示武器的冷却状态,以及切换武器.");
            yield return StartCoroutine(Wait(7));
            ShowText("不同的武器弹药速度不同,您需要判断开火距离与时机");
            yield return StartCoroutine(Wait(4));
            ShowText("不同武器的炮台旋转速度也不同,对付速度较快的敌人,建议使用旋转速度较快的机炮和风筝战术.");
            yield return StartCoroutine(Wait(10));
            ShowText("子弹是不长眼睛的,敌人的子弹同样能打到另一个敌人.敌人众多时,这么做往往能事半功倍.");
            yield return StartCoroutine(Wait(8));
            ShowText("当锁定敌人时,左上角会出现敌人的信息,包括名称,血量和能量.");
            yield return StartCoroutine(Wait(7));
            ShowText("现在,解决眼前的训练机.");
            Transform ling1 = to.Find("Ling");
            ling1.position = player.transform.position + Vector3.up * 5f;
            ling1.gameObject.SetActive(true);
            // Unity reports a destroyed object's Transform as false, so this waits until the
            // trainer placed 5 units above the ship is destroyed.
            while (ling1)
                yield return 0;
            ShowText("干的好.现在进行下一项.");
            yield return StartCoroutine(Wait(2));
            ShowText("开火键左侧是你的装置栏.");
            yield return StartCoroutine(Wait(2));
            // Requires player.equipments to hold at least two items.
            ShowText("你目前的装置是:" + player.equipments[0].Hname + " 和 " + player.equipments[1].Hname);
            yield return StartCoroutine(Wait(5));
            // Any loadout other than Rescuer1 in slot 0 and ChargePal1 in slot 1 gets an extra
            // remark first.
            if (!(player.equipments[0] is Rescuer1) || !(player.equipments[1] is ChargePal1))
            {
                ShowText("我猜你早就不是萌新,而是特意来体验教程的,不是吗awa");
                yield return StartCoroutine(Wait(3));
            }
            // The slot is demonstrated by draining the stat its item restores by that item's
            // quantity, then polling until the stat is back at its maximum. For example, Rescuer1
            // lowers shelter by 80 and waits for maxShelter. A Booster matches no case and is
            // skipped.
            switch (player.equipments[0])
            {
                case ShelterGenerator s:
                    ShowText("护盾回充器能消耗能量并快速恢复护盾.");
                    yield return StartCoroutine(Wait(5));
                    ShowText("使用它将你的护盾回复满.");
                    player.shelter -= s.quantity;
                    while (player.shelter < player.maxShelter) yield return 0;
                    ShowText("干得好.");
                    yield return StartCoroutine(Wait(2));
                    break;
                case EnergyRegainer e:
                    ShowText("注能器能快速恢复能量.");
                    yield return StartCoroutine(Wait(5));
                    ShowText("使用它将你的能量回复满.");
                    player.energy -= e.quantity;
                    while (player.energy < player.maxEnergy) yield return 0;
                    ShowText("漂亮.");
                    yield return StartCoroutine(Wait(2));
                    break;
                case ArmorRepairer r:
                    ShowText("纳米修复器消耗大量能量,修复你的护甲.");
                    yield return StartCoroutine(Wait(5));
                    ShowText("使用它将你的护甲回复满.");
                    player.hp -= r.quantity;
                    while (player.hp < player.maxHp) yield return 0;
                    ShowText("不错.");
                    yield return StartCoroutine(Wait(2));
                    break;
            }
            // Same demonstration for the second slot; if both slots hold the same kind of item,
            // the same stat is drained twice in turn.
            switch (player.equipments[1])
            {
                case ShelterGenerator s:
                    ShowText("护盾回充器能消耗能量并快速恢复护盾.");
                    yield return StartCoroutine(Wait(5));
                    ShowText("使用它将你的护盾回复满.");
                    player.shelter -= s.quantity;
                    while (player.shelter < player.maxShelter) yield return 0;
                    ShowText("干得好.");
                    yield return StartCoroutine(Wait(2));
                    break;
                case EnergyRegainer e:
                    ShowText("注能器能快速恢复能量.");
                    yield return StartCoroutine(Wait(5));
                    ShowText("使用它将你的能量回复满.");
                    player.energy -= e.quantity;
                    while (player.energy < player.maxEnergy) yield return 0;
                    ShowText("漂亮.");
                    yield return StartCoroutine(Wait(2));
                    break;
                case ArmorRepairer r:
                    ShowText("纳米修复器消耗大量能量,修复你的护甲.");
                    yield return StartCoroutine(Wait(5));
                    ShowText("使用它将你的护甲回复满.");
                    player.hp -= r.quantity;
                    while (player.hp < player.maxHp) yield return 0;
                    ShowText("不错.");
                    yield return StartCoroutine(Wait(2));
                    break;
            }
            ShowText("右上角是战术总览视图.");
            yield return StartCoroutine(Wait(3));
            ShowText("他可以显示周围目标的大致位置,并标记被锁定目标的方向.");
            yield return StartCoroutine(Wait(6));
            ShowText("点击其任意位置可以改变其缩放尺度.");
            yield return StartCoroutine(Wait(4));
            ShowText("利用战术视图找出训练机的位置.");
            yield return StartCoroutine(Wait(5));
            ShowText("这艘训练机装备了激光武器!尝试围绕他高速旋转来躲开他的激光.使用装置来恢复护盾.");
            Transform d = to.Find("D");
            // The laser trainer is placed 35 units right of and 35 units above the ship, and the
            // loop waits until it is destroyed.
            d.position = player.transform.position + new Vector3(35, 35f, 0);
            d.gameObject.SetActive(true);
            while (d)
                yield return 0;
            ShowText("干的好.听说地球时期,有些碳基生命会抱着一个微型计算机,进行一种叫'打游戏'的活动.");
            yield return StartCoroutine(Wait(8));
            ShowText("这个控制系统正是从那种计算机上的某个'游戏'发展而来的.");
            yield return StartCoroutine(Wait(6));
            ShowText("你在过星门的时候应该注意到,靠近星门时出现了一个交互键.");
            yield return StartCoroutine(Wait(6));
            ShowText("当飞船接近可交互对象时,计算机会弹出这个按键,以简化信息交互流程.");
            yield return StartCoroutine(Wait(6));
            ShowText("A.I.虽然占领了大部分星系,但他们没有完全清理掉正常运行的建筑.");
            yield return StartCoroutine(Wait(6));
            ShowText("有时候,我们可以将其加以利用,比如某些仍在自动供货的商店.");
            yield return StartCoroutine(Wait(6));
            ShowText("以及,多数时候我们会遇上补给集装箱，里面通常有装备和信用点.");
            yield return StartCoroutine(Wait(6));
            ShowText("靠近这个补给箱,用交互键拾取他.");
            Transform b = to.Find("Box");
            b.position = player.transform.position + Vector3.down * 5f;
            // The crate carries an XD1 and 20 money. The loop ends when Box.OnInteract destroys
            // the crate, which it does for every item except Equipment.
            b.GetComponent<Box>().SetItemAndMoney(new XD1(Player.current), 20);
            b.gameObject.SetActive(true);
            while (b)
                yield return 0;
            ShowText("干得好.");
            yield return StartCoroutine(Wait(5));
            ShowText("虽然这些都可以利用,不过接下来会越来越少.");
            yield return StartCoroutine(Wait(5));
            ShowText("A.I.的进程随时在清理不能同化却可以利用的建筑或物品.");
            yield return StartCoroutine(Wait(5));
            ShowText("他们也从未停止过渗透计算机的进程.");
            yield return StartCoroutine(Wait(5));
            ShowText("不过不用担心,我已配备了针对其进攻策略的防火墙.");
            yield return StartCoroutine(Wait(4));
            ShowText("下面进行最后一");
            yield return StartCoroutine(Wait(3));
            // An empty line is shown between the cut-off sentence and its red repeat.
            ShowText("");
            yield return StartCoroutine(Wait(2));
            // The text stays red until it is set back to white at the end.
            text.color = new Color(1f, .2f, .2f);
            ShowText("下面进行最后一项进程.");
            yield return StartCoroutine(Wait(2));
            ShowText("战术视图左侧有一个'雷达'键.");
            yield return StartCoroutine(Wait(4));
            ShowText("它能列出星系中出现的信号,并将你导航至目的地.");
            yield return StartCoroutine(Wait(4));
            ShowText("在星系中,通往临近星系的星门往往被A.I.隐藏,因此需要击溃雷达中所有的敌对信号.");
            yield return StartCoroutine(Wait(7));
            ShowText("清除一个信号中的所有敌人后,可以缴获他们的物资,一般是信用点,可能出现未安装的武器或装备.");
            yield return StartCoroutine(Wait(8));
            ShowText("击溃所有A.I.的部队后,星门信号就会出现,可以前往下一个星系.");
            yield return StartCoroutine(Wait(6));
            ShowText("雷达不仅能搜寻敌对信号,还能搜寻到其他信号,例如可以利用的建筑.");
            yield return StartCoroutine(Wait(6));
            ShowText("使用雷达前往教程信号.这个信号没有任何危险 =)");
            yield return StartCoroutine(Wait(.1f));
            Transform c = to.Find("C_Teaching");
            c.gameObject.SetActive(true);
            // Warp is enabled and the C_Teaching site is registered with the map; the loop then
            // waits until the ship is within 10 units of the site.
            player.OnEnableWarp();
            MapManager.current.AddSite(c.GetComponent<Site>(), false);
            while (Vector3.Distance(player.transform.position, c.position) >= 10f)
                yield return 0;
            ShowText("进程[清除反对] #1204320 进行中. A.I.竭诚为您服务 =)");
            // Moves on only when the player's shelter falls to 10 or below.
            while (player.shelter > 10)
                yield return 0;
            text.color = Color.white;
            // The coroutine ends here, leaving this line on screen.
            ShowText("那啥,这个游戏难度其实没这么大,这里无尽刷怪只是因为我只是懒得放回家的星门了awa");
        }

        void ShowText(string text) => this.text.text = text;
        /// <summary>
        /// Finishes on the next tap or left click rather than after a delay; in debug mode it
        /// finishes after two frames.
        /// </summary>
        IEnumerator Wait(float time)
        {
            // Letting the current frame pass keeps the click that ended the previous Wait from
            // also ending this one, since GetMouseButtonDown stays true for that whole frame.
            yield return 0;
            if (Global.isDebugMode)
            {
                yield return 0;
                yield break;
            }
            // Only the start of a touch counts, so a held finger moves on one line.
            while (!(Input.touches.Length > 0 && Input.touches[0].phase == TouchPhase.Began) && !Input.GetMouseButtonDown(0))
                yield return 0;
        }

    }

}
