/*
 * Tests ship behavior: target locking and switching, player devices with energy costs and
 * cooldowns, enemy spawning and movement, enemy device and turret use, regeneration caps, and
 * death. Device(i) fetches the equipment button named EquipmentButton plus the slot index.
 */
using UnityEngine;
using UnityEngine.UI;
using Welnolor.Stars.Example;
using Xunit;

namespace Welnolor.Stars.Tests
{
    public class ShipTests : GameTest
    {
        static EquipmentButton Device(int index) => GameObject.Find("EquipmentButton" + index).GetComponent<EquipmentButton>();

        [Fact]
        public void J8_nearest_ship_is_locked_and_the_button_switches_targets()
        {
            var p = Battle();
            // The tagged asteroid 5 units below has a collider but must not become the target; the
            // lock goes to the nearer of the two ships.
            var asteroid = Scenes.Obj("Asteroid", null, "Main");
            asteroid.tag = "Asteroid";
            asteroid.AddComponent<CircleCollider2D>();
            asteroid.transform.position = new Vector3(0, -5, 0);
            var near = Still(new Vector3(10, 0, 0));
            var other = Still(new Vector3(-20, 0, 0));
            Host.Run(1);
            Assert.Same(near, EnemyInfoPanel.GetTarget());
            Assert.Equal("Ling", GameObject.Find("EnemyInfoPanel").transform.Find("Title").GetComponent<Text>().text);
            // With near at x = 10, the turret and the minimap arrow both read about 270 degrees.
            Assert.InRange(p.turret.transform.eulerAngles.z, 268, 272);
            Assert.InRange(MinimapArrow.current.transform.eulerAngles.z, 269, 271);
            Assert.True(near.transform.Find("Lock").gameObject.activeSelf);
            Assert.False(other.transform.Find("Lock").gameObject.activeSelf);

            var button = GameObject.Find("SwitchTargetButton").GetComponent<SwitchTargetButton>();
            // The switch button cycles between the two ships and wraps back to near.
            button.OnPointerClick(Tap);
            Assert.Same(other, EnemyInfoPanel.GetTarget());
            button.OnPointerClick(Tap);
            Assert.Same(near, EnemyInfoPanel.GetTarget());

            // Destroying the locked ship moves the lock to the other one; with none left, the
            // turret settles near 180 degrees.
            Object.Destroy(near.gameObject);
            Host.Run(1);
            Assert.Same(other, EnemyInfoPanel.GetTarget());
            Assert.True(other.transform.Find("Lock").gameObject.activeSelf);
            Object.Destroy(other.gameObject);
            Host.Run(1.5f);
            Assert.InRange(p.turret.transform.eulerAngles.z, 178, 182);
        }

        [Fact]
        public void J10_devices_take_energy_work_and_cool_down()
        {
            // Slot 0 loads an AR1 and slot 1 a Booster1 from PlayerPrefs before the battle starts.
            PlayerPrefs.SetInt("Equip1", (int)ItemType.AR1);
            PlayerPrefs.SetInt("Equip2", (int)ItemType.Booster1);
            var p = Battle();
            p.energyRegainTime = 1000;
            p.hp = 200;
            // The AR1 adds 100 hp (200 to 300) and leaves 240 energy; a second tap during its
            // cooldown does nothing.
            Device(0).OnPointerClick(Tap);
            Assert.Equal(300, p.hp);
            Assert.Equal(240, p.energy);
            Device(0).OnPointerClick(Tap);
            Assert.Equal(300, p.hp);

            // The booster raises moveSpeed to 9.5 and takes 100 energy, from 240 to 140.
            Device(1).OnPointerClick(Tap);
            Assert.Equal(9.5f, p.moveSpeed);
            Assert.Equal(140, p.energy);
            // The AR1 cooldown ends between 5.9 and 6.1 seconds, and the boost is over by about
            // 10.1 seconds.
            Host.Run(5.9f);
            Assert.True(p.equipments[0].GetReloading());
            Host.Run(.2f);
            Assert.False(p.equipments[0].GetReloading());
            Host.Run(4);
            Assert.Equal(6, p.moveSpeed);

            // At 50 energy, after one step the AR1 button shows its disabled sprite and a tap
            // heals nothing.
            p.energy = 50;
            Host.Step();
            Assert.Same(Device(0).disabledSprite, Device(0).img.overrideSprite);
            p.hp = 200;
            Device(0).OnPointerClick(Tap);
            Assert.Equal(200, p.hp);

            Host.Run(5);
            p.energy = 300;
            // A 1.1 second hold shows the device name in the float text, and the click that
            // follows the release does not activate the booster.
            Device(1).OnPointerDown(Tap);
            Host.Run(1.1f);
            Assert.Equal("辅助推进器 MK1", p.floatText.GetComponent<Text>().text);
            Device(1).OnPointerUp(Tap);
            Device(1).OnPointerClick(Tap);
            Assert.Equal(6, p.moveSpeed);
            Assert.Equal(300, p.energy);
            p.hp = p.maxHp - 50;
            // Healing is capped: 50 below maxHp ends at maxHp.
            Device(0).OnPointerClick(Tap);
            Assert.Equal(p.maxHp, p.hp);
        }

        [Fact]
        public void J10_shield_and_energy_devices_restore_their_amount()
        {
            var p = Battle();
            p.energyRegainTime = 1000;
            // The default shield device adds 80 shelter (10 to 90) and leaves energy at 300, and
            // the energy device adds 140 (100 to 240).
            p.shelter = 10;
            Device(0).OnPointerClick(Tap);
            Assert.Equal(90, p.shelter);
            Assert.Equal(300, p.energy);
            p.energy = 100;
            Device(1).OnPointerClick(Tap);
            Assert.Equal(240, p.energy);
            // With the ship turned to 90 degrees, after one step the equipment effect reads about
            // 270.
            p.transform.rotation = Quaternion.Euler(0, 0, 90);
            Host.Step();
            Assert.InRange(p.transform.Find("Effects").Find("EquipmentEffect").eulerAngles.z, 269, 271);
        }

        [Fact]
        public void J11_spawned_enemies_fly_in_target_the_player_circle_and_fire()
        {
            var p = Battle();
            var ling = Host.Prefab(Scenes.Ling(ItemType.RG1, 0));
            Scenes.MobSpawner(new[] { ling, ling, ling });
            // The spawner must have all three lings active within 3 seconds.
            Assert.True(Host.RunUntil(() => EnemyManager.current.activeEnemys.Count == 3, 3));
            var first = EnemyManager.current.activeEnemys[0];
            var last = EnemyManager.current.activeEnemys[2];
            // A paused enemy keeps its exact position over five steps; after OnContinue it regains
            // movement within 3 seconds and stops within 0.2 of (-3, 5, 0).
            last.OnPause();
            var paused = last.transform.position;
            Host.Step(5);
            Assert.Equal(paused, last.transform.position);
            last.OnContinue();
            Assert.True(Host.RunUntil(() => last.canMove, 3));
            Near(new Vector3(-3, 5, 0), last.transform.position, .2f);
            Host.Run(1);
            // Each spawned enemy is targeting the player; four seconds later the first is 1.5 to 5
            // units away and the player has taken damage.
            Assert.True(EnemyManager.current.activeEnemys.TrueForAll(e => e.target == p.transform));
            Host.Run(4);
            Assert.InRange(Vector3.Distance(first.transform.position, p.transform.position), 1.5f, 5);
            Assert.True(p.shelter + p.hp < 500);

            // A ling 60 units away finds no target, while one 40 units away locks on but has not
            // fired yet: its clip is still 20.
            var far = Spawn<Ling>(Scenes.Ling(ItemType.RG1, 0), p.transform.position + new Vector3(0, 60, 0));
            var outOfRange = Spawn<Ling>(Scenes.Ling(ItemType.RG1, 0), p.transform.position + new Vector3(0, -40, 0));
            Host.Run(1);
            Assert.Null(far.target);
            Assert.Same(p.transform, outOfRange.target);
            Assert.Equal(20, ((RailGun)outOfRange.turret.GetWeapon()).clip);
        }

        [Fact]
        public void J11_ling_dummy_and_large_dummy_use_their_devices_and_turrets()
        {
            Battle();
            var ling = Spawn<Ling>(Scenes.Ling(ItemType.RG1, 2), new Vector3(0, 40, 0));
            var weak = Spawn<Ling>(Scenes.Ling(ItemType.RG1, 2), new Vector3(0, -40, 0));
            var dummy = Spawn<Dummy>(Scenes.Dummy(), new Vector3(20, 40, 0));
            var spawn = Host.Prefab(Scenes.Ling(ItemType.RG1, 0));
            var boss = Spawn<Large_Dummy>(Scenes.LargeDummy(spawn), new Vector3(-20, 20, 0));
            // Both lings and the dummy get their devices from the prefab argument 2; the dummy
            // refills from 10 to 150 energy in one step.
            Host.Step(2);
            dummy.energy = 10;
            weak.energy = 50;
            Host.Step();
            Assert.Equal(150, dummy.energy, 0);
            Host.Run(1.1f);
            // The ling with its energy intact reaches 6.5 speed, while the one left at 50 energy
            // has 3.
            Assert.Equal(6.5f, ling.moveSpeed);
            Assert.Equal(3, weak.moveSpeed);

            // Four enemies are active: two lings, the dummy and the boss. The boss's turrets carry
            // the listed weapons in order, it has fired its first turret and spent energy, and
            // within 4 more seconds a fifth enemy appears.
            Assert.Equal(4, EnemyManager.current.activeEnemys.Count);
            Assert.Equal(new[] { "机炮 MK1", "机炮 MK2", "雷鸣 MK2", "散花 MK1", "雷鸣 MK1" },
                System.Array.ConvertAll(boss.GetTurrets(), t => t.GetWeapon().Hname));
            Assert.True(((RailGun)boss.GetTurrets()[0].GetWeapon()).clip < 20);
            Assert.True(boss.energy < 300);
            Host.Run(4);
            Assert.Equal(5, EnemyManager.current.activeEnemys.Count);
        }

        [Fact]
        public void J12_regen_stops_at_the_maximum_and_a_dead_ship_leaves()
        {
            Battle();
            var ling = Still(new Vector3(0, 45, 0));
            Host.Step();
            // Over 2.1 seconds shelter rises from 5 to 7 and energy stops at 100 instead of
            // passing it; four seconds later shelter is at 10.
            ling.shelter = 5;
            ling.energy = 95;
            Host.Run(2.1f);
            Assert.Equal(7, ling.shelter);
            Assert.Equal(100, ling.energy);
            Host.Run(4);
            Assert.Equal(10, ling.shelter);

            // On death the collider turns off, the ship moves to layer 12 and plays its destroy
            // animation; one step later it is destroyed and gone from activeEnemys.
            ling.hp = 0;
            Host.Step();
            Assert.False(ling.GetComponent<Collider2D>().enabled);
            Assert.Equal(12, ling.gameObject.layer);
            Assert.True(ling.ani.IsPlaying("Spaceship_Destory"));
            Host.Step();
            Assert.True(ling == null);
            Assert.Empty(EnemyManager.current.activeEnemys);
        }
    }
}
