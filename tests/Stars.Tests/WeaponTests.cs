/*
 * Tests the weapons in play: railgun clip use and reloading, shield absorption, laser damage and
 * firing interval, the XD1 volley and the bomber's area damage including its owner, and refusal to
 * fire without energy. Fired rounds are counted by AmmoNear, which counts Default-layer colliders
 * within a radius of a point.
 */
using UnityEngine;
using Welnolor.Stars.Example;
using Xunit;

namespace Welnolor.Stars.Tests
{
    public class WeaponTests : GameTest
    {
        static int AmmoNear(Vector3 point, float radius) =>
            Physics2D.OverlapCircleAll(point, radius, LayerMask.GetMask("Default")).Length;

        [Fact]
        public void J4_railgun_spends_rounds_reloads_for_the_energy_it_has_and_hits()
        {
            var p = Battle();
            var ling = Still(new Vector3(0, 4, 0));
            var rg = (RailGun)p.GetWeapon(0);
            // The first step of firing uses one of 20 rounds and leaves one round near the turret
            // head; after a second the clip is down to 12 to 15 and the ling, 40 points of hp and
            // shelter, has been hit.
            ShootButton.current.OnPointerDown(Tap);
            Host.Step();
            Assert.Equal(19, rg.clip);
            Assert.Equal(1, AmmoNear(p.turret.GetHeadPos(), 1));
            Host.Run(1);
            Assert.InRange(rg.clip, 12, 15);
            Assert.True(ling.hp + ling.shelter < 40);

            ShootButton.current.OnPointerUp(Tap);
            Host.Step();
            // With an empty clip and 25 energy, the reload loads 12 rounds and leaves 1 energy,
            // which works out to 24 energy for 12 rounds.
            rg.clip = 0;
            p.energy = 25;
            p.energyRegainTime = 1000;
            ShootButton.current.OnPointerDown(Tap);
            Assert.True(Host.RunUntil(() => rg.isReloading, .5f));
            ShootButton.current.OnPointerUp(Tap);
            Assert.Equal(12, rg.clip);
            Assert.Equal(1, p.energy);
            // The reload takes between 2.9 and 3.1 seconds.
            Host.Run(2.9f);
            Assert.True(rg.isReloading);
            Host.Run(.2f);
            Assert.False(rg.isReloading);
        }

        [Fact]
        public void J4_shield_takes_a_hit_only_if_it_covers_all_of_it()
        {
            Battle();
            var ling = Still(new Vector3(0, 40, 0));
            Host.Step();
            // A 4 point hit is taken by the shield alone: 10 to 6, with hp staying at 30.
            ling.ReduceHP(4);
            Assert.Equal(6, ling.shelter);
            Assert.Equal(30, ling.hp);
            // A 10 point hit against a 3 point shield empties it, and the remaining 7 comes off
            // hp: 30 to 23.
            ling.shelter = 3;
            ling.ReduceHP(10);
            Assert.Equal(0, ling.shelter);
            Assert.Equal(23, ling.hp);
        }

        [Fact]
        public void J5_laser_damages_per_second_through_triggers_and_waits_its_interval()
        {
            var p = Battle();
            p.SetWeaponCode(1);
            p.energyRegainTime = 1000;
            // The box at y = 3 lies between the player and the ling, and the beam still reaches
            // the ling: 27 to 31 damage in 1.2 seconds.
            p.GetComponent<CircleCollider2D>().radius = 1;
            var ling = Still(new Vector3(0, 6, 0));
            Spawn<Box>(Scenes.Box(null), new Vector3(0, 3, 0));
            ShootButton.current.OnPointerDown(Tap);
            Host.Step();
            Assert.Equal(340, p.energy);
            Host.Run(1.2f);
            Assert.InRange(40 - ling.hp - ling.shelter, 27, 31);
            // Energy stays at 340 for 3.7 seconds, then has dropped to 280 by 4.2 seconds, which
            // is the next firing.
            Host.Run(2.5f);
            Assert.Equal(340, p.energy);
            Host.Run(.5f);
            Assert.Equal(280, p.energy);
        }

        [Fact]
        public void J6_xd1_fires_its_count_and_a_bomb_hurts_all_in_its_radius_owner_too()
        {
            var p = Battle();
            p.SetWeapon(new XD1(p), 0);
            p.SetWeaponCode(0);
            p.energyRegainTime = 1000;
            ShootButton.current.OnPointerDown(Tap);
            Host.Step();
            // A single step produces 6 rounds near the head; after 0.25 seconds of holding, energy
            // is 390.
            Assert.Equal(6, AmmoNear(p.turret.GetHeadPos(), 1));
            Host.Run(.25f);
            ShootButton.current.OnPointerUp(Tap);
            Assert.Equal(390, p.energy, 0);
            Host.Run(2);

            var near = Still(new Vector3(0, 3, 0));
            var side = Still(new Vector3(2, 3.5f, 0));
            var far = Still(new Vector3(0, 9, 0));
            p.SetWeapon(new Bomber1(p), 0);
            p.SetWeaponCode(0);
            Host.Step();
            ShootButton.current.OnPointerDown(Tap);
            Host.Step();
            Assert.Equal(360, p.energy, 0);
            // Near (0, 3) and side (2, 3.5) each lose 20 hp, from 30 to 10, far at y = 9 is
            // untouched, and the player's own shelter drops to 70 or 71.
            Host.Run(.4f);
            Assert.Equal(10, near.hp);
            Assert.Equal(10, side.hp);
            Assert.Equal(30, far.hp);
            Assert.InRange(p.shelter, 70, 71);
            // A second bomb is not released by 0.9 seconds of holding but is by 1.1 seconds,
            // taking energy from 360 to 330.
            Host.Run(.5f);
            Assert.Equal(360, p.energy, 0);
            Host.Run(.2f);
            ShootButton.current.OnPointerUp(Tap);
            Assert.Equal(330, p.energy, 0);
        }

        [Fact]
        public void J7_short_energy_fires_nothing_and_toasts_once_per_sixty_tries()
        {
            var p = Battle();
            var toasts = Global.toastManager.transform;
            var enemy = Spawn<Ling>(Scenes.Ling(ItemType.L1, 0), new Vector3(0, 5, 0));
            // An enemy with no energy fires nothing and causes no toast.
            enemy.energy = 0;
            enemy.energyRegainTime = 1000;
            Host.Run(1);
            Assert.Equal(0, toasts.childCount);

            Object.Destroy(enemy.gameObject);
            p.SetWeaponCode(1);
            p.energy = 10;
            p.energyRegainTime = 1000;
            // Counting steps from the press, the first toast appears on step 1, no other appears
            // through step 61, and the second appears on step 62; energy stays at 10 and no round
            // exists within 30 units.
            ShootButton.current.OnPointerDown(Tap);
            Host.Step();
            Assert.Equal(1, toasts.childCount);
            Assert.Equal("能量不足", toasts.GetChild(0).GetComponent<UnityEngine.UI.Text>().text);
            Host.Step(60);
            Assert.Equal(1, toasts.childCount);
            Host.Step();
            Assert.Equal(2, toasts.childCount);
            Assert.Equal(10, p.energy);
            Assert.Equal(0, AmmoNear(p.turret.GetHeadPos(), 30));
        }

        [Fact]
        public void J9_weapon_switcher_alternates_the_slots_and_shows_the_weapon()
        {
            var p = Battle();
            var switcher = WeaponSwicher.current;
            // Switching moves to slot 1, puts that weapon on the turret, and shows its name and
            // icon.
            switcher.OnPointerClick(Tap);
            Assert.Equal(1, p.GetWeaponCode());
            Assert.Same(p.GetWeapon(1), p.turret.GetWeapon());
            Assert.Equal("光棱 MK1", p.floatText.GetComponent<UnityEngine.UI.Text>().text);
            Assert.Same(p.GetWeapon(1).icon, switcher.display.overrideSprite);

            // One step of fire and one second later the progress bar fill is about a quarter.
            ShootButton.current.OnPointerDown(Tap);
            Host.Step();
            ShootButton.current.OnPointerUp(Tap);
            Host.Run(1);
            Assert.InRange(switcher.progressBar.fill.fillAmount, .24f, .26f);

            // A second switch returns to slot 0 and the RG1.
            switcher.OnPointerClick(Tap);
            Assert.Equal(0, p.GetWeaponCode());
            Assert.IsType<RG1>(p.turret.GetWeapon());
            Assert.Same(p.GetWeapon(0).icon, switcher.display.overrideSprite);
        }
    }
}
