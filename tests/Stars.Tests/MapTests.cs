/*
 * Exercises the map layer during play: site placement and the warp list, rewards from cleared
 * combat sites, core and endless sites, crates, shops, relic sites, site-adding components and the
 * repair station. Each test starts a battle through the GameTest base and drives UI handlers
 * directly with Tap. It then advances the game with Host.Step, Host.Run or Host.RunUntil before
 * asserting. Three helpers are shared: Pads reads the warp list in order, Near looks up a
 * component at a point, and KillAll ends the current fight.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Welnolor.Stars.Example;
using Xunit;

namespace Welnolor.Stars.Tests
{
    public class MapTests : GameTest
    {
        /// <summary>
        /// Returns the WarpPad of each child of the warp list container in sibling order, so list
        /// index matches display order; a child without a WarpPad contributes null.
        /// </summary>
        static List<WarpPad> Pads()
        {
            var list = new List<WarpPad>();
            var container = WarpList.current.container;
            for (int i = 0; i < container.childCount; i++) list.Add(container.GetChild(i).GetComponent<WarpPad>());
            return list;
        }

        /// <summary>
        /// Scans colliders within 0.1 units on every layer (~0 sets all mask bits) and returns the
        /// first whose GameObject has a T, or null when none does.
        /// </summary>
        static T Near<T>(Vector3 point) where T : class
        {
            foreach (var c in Physics2D.OverlapCircleAll(point, .1f, ~0))
                if (c.GetComponent<T>() is T t) return t;
            return null;
        }

        /// <summary>
        /// Only zeroes each enemy's hp; the three host steps that follow are what let deaths, site
        /// completion and reward drops happen before the caller asserts.
        /// </summary>
        static void KillAll()
        {
            foreach (var e in EnemyManager.GetEnemies()) e.hp = 0;
            Host.Step(3);
        }

        [Fact]
        public void J14_sites_spread_out_and_warp_pads_fly_the_player()
        {
            // Battle(3) is expected to lay out three sites, and each of the three pairs (0,1),
            // (0,2) and (1,2) must be at least minDis apart.
            var p = Battle(3);
            var map = MapManager.current;
            Assert.Equal(3, map.sites.Count);
            for (int i = 0; i < 3; i++)
                for (int j = i + 1; j < 3; j++)
                    Assert.True(Vector3.Distance(map.sites[i].transform.position, map.sites[j].transform.position) >= map.minDis);
            // After adding a relic site and refreshing, one step is needed before the list holds
            // four pads, with the relic site last at index 3.
            map.SpawnRelicSite();
            map.RefreshSites();
            Host.Step();
            var pads = Pads();
            Assert.Equal(4, pads.Count);
            foreach (var pad in pads)
            {
                Assert.Equal(pad.GetSite().hname, pad.title.text);
                // The pad icon is chosen by indexing icons with the site type's enum value.
                Assert.Same(pad.icons[(int)pad.GetSite().type], pad.icon.overrideSprite);
            }
            Assert.Equal(SiteType.Relic, pads[3].GetSite().type);

            var listAni = WarpList.current.GetComponent<Animation>();
            // The warp button toggles the list: the first tap plays the show animation and the
            // second plays the hide animation.
            WarpButton.current.OnPointerClick(Tap);
            Assert.True(listAni.IsPlaying("WarpList_Show"));
            WarpButton.current.OnPointerClick(Tap);
            Assert.True(listAni.IsPlaying("WarpList_Hide"));

            var relic = pads[3].GetSite().transform.position;
            pads[3].GetComponent<WarpToButton>().OnPointerClick(Tap);
            // One step after the tap the player is still at the origin and locked; movement must
            // come back within 10 seconds of game time, and by then the player is within 2 units
            // of the relic site.
            Host.Step();
            Assert.Equal(Vector3.zero, p.transform.position);
            Assert.False(p.moveable);
            Assert.True(Host.RunUntil(() => p.moveable, 10));
            Assert.True(Vector3.Distance(p.transform.position, relic) <= 2);
            // Landing at a relic site keeps warping allowed.
            Assert.True(p.warpable);

            var combat = pads[0].GetSite();
            pads[0].GetComponent<WarpToButton>().OnPointerClick(Tap);
            Assert.True(Host.RunUntil(() => p.moveable, 10));
            Assert.True(Vector3.Distance(p.transform.position, combat.transform.position) <= 2);
            // Landing at a combat site turns warping off, so the next warp-button tap does not
            // open the list.
            Assert.False(p.warpable);
            WarpButton.current.OnPointerClick(Tap);
            Assert.False(listAni.IsPlaying("WarpList_Show"));
        }

        [Fact]
        public void J15_cleared_combat_sites_pay_out_and_the_last_brings_the_gate()
        {
            var p = Battle(2);
            var map = MapManager.current;
            var first = map.GetCombatSites()[0];
            // Setting both chances to 1 forces the first cleared site to add a relic site and drop
            // an item; the later site sets both to 0 so neither appears.
            first.relicPossibility = first.itemPossibility = 1;
            p.transform.position = first.transform.position;
            // Two steps on the site are enough for it to spawn its three enemies and lock warping.
            Host.Step(2);
            Assert.Equal(3, EnemyManager.GetEnemies().Count);
            Assert.False(p.warpable);
            // Half a second with enemies still alive must not finish the site.
            Host.Run(.5f);
            Assert.False(first.isFinished());
            KillAll();
            Assert.True(first.isFinished());
            Assert.True(p.warpable);
            // A finished site is removed from map.sites.
            Assert.DoesNotContain(first, map.sites);
            Assert.Contains(map.sites, s => s is RelicSite);
            // The reward box lands 2 units below the player, with money between 50 and 100 and an
            // RG2 item.
            var box = Near<Box>(p.transform.position + Vector3.down * 2);
            Assert.InRange(box.money, 50, 100);
            Assert.IsType<RG2>(box.item);

            // With the first site gone this is the only combat site left, so clearing it should
            // bring the star gate.
            var last = map.GetCombatSites()[0];
            last.relicPossibility = last.itemPossibility = 0;
            p.transform.position = last.transform.position;
            Host.Step(2);
            KillAll();
            // Zero item chance still drops a box, but one with no item, and no second relic site
            // is added.
            Assert.Null(Near<Box>(p.transform.position + Vector3.down * 2).item);
            Assert.Single(map.sites, s => s is RelicSite);
            // The gate is appended as the last site and points at the "Spawn" scene; after one
            // step the warp list shows two pads, the relic site and the gate.
            var gate = Assert.IsType<StarGateSite>(map.sites[map.sites.Count - 1]);
            Assert.Equal("Spawn", gate.starGate.target);
            Host.Step();
            Assert.Equal(2, Pads().Count);
        }

        [Fact]
        public void J15_with_a_core_the_last_combat_site_brings_the_core_site_first()
        {
            Battle(1);
            var map = MapManager.current;
            // With hasCore set, removing the last combat site yields a lone CoreSite instead of
            // the gate; the StarGateSite appears only once the core site is removed too.
            map.hasCore = true;
            map.RemoveSite(map.GetCombatSites()[0]);
            var core = Assert.IsType<CoreSite>(Assert.Single(map.sites));
            map.RemoveSite(core);
            Assert.IsType<StarGateSite>(Assert.Single(map.sites));
        }

        [Fact]
        public void J16_core_site_sends_waves_under_thirty_then_ends_them_all()
        {
            var p = Battle();
            var ling = Host.Prefab(Scenes.Ling(ItemType.RG1, 0));
            var site = Spawn<CoreSite>(Scenes.CoreSite(ling, Host.Prefab(Scenes.Box(null))), new Vector3(0, 200, 0));
            var crowd = new List<Ling>();
            // Thirty lings far away at x = 300, 302, ... put the enemy count at 30, so no wave may
            // spawn while the player sits on the site for 2.5 seconds.
            for (int i = 0; i < 30; i++) crowd.Add(Spawn<Ling>(Scenes.Ling(ItemType.RG1, 0), new Vector3(300 + i * 2, 0, 0)));
            Host.Step();
            p.transform.position = site.transform.position;
            Host.Run(2.5f);
            Assert.Equal(0, site.GetWaves());
            Assert.False(p.warpable);
            // Killing two drops the count to 28; within 1.1 seconds exactly one wave arrives and
            // the count is back at 30.
            crowd[0].hp = crowd[1].hp = 0;
            Host.Run(1.1f);
            Assert.Equal(1, site.GetWaves());
            Assert.Equal(30, EnemyManager.GetEnemies().Count);

            // Breaking the core clears every enemy, the distant crowd included, restores warping
            // and drops a box worth 200 to 300 with an L2.
            site.core.GetComponent<AttackableItem>().ReduceHP(1000);
            Host.Step(3);
            Assert.Empty(EnemyManager.GetEnemies());
            Assert.True(p.warpable);
            var box = Near<Box>(p.transform.position + Vector3.down * 2);
            Assert.InRange(box.money, 200, 300);
            Assert.IsType<L2>(box.item);
        }

        [Fact]
        public void J16_endless_site_pays_each_wave_and_brings_a_boss_every_fifth()
        {
            var p = Battle();
            var site = Spawn<InfiniteSite>(Scenes.InfiniteSite(), new Vector3(0, 200, 0));
            p.transform.position = site.transform.position;
            // Entering spawns the first wave of 3 enemies and pays 10.
            Host.Step(3);
            Assert.Equal(3, EnemyManager.GetEnemies().Count);
            Assert.Equal(10, Global.money);
            // Back in on the spawn loop's one-second beat, so a second loop would spawn with it.
            p.transform.position = Vector3.zero;
            Host.Step(58);
            p.transform.position = site.transform.position;
            Host.Step();
            // The next wave brings 6 enemies and money rises from 10 to 30.
            KillAll();
            Host.Run(1.1f);
            Assert.Equal(6, EnemyManager.GetEnemies().Count);
            Assert.Equal(30, Global.money);

            // With waves set to 4 the next wave is the fifth: 16 enemies, one of them a
            // Large_Dummy, and money goes from 30 to 80.
            site.waves = 4;
            KillAll();
            Host.Run(1.1f);
            Assert.Equal(16, EnemyManager.GetEnemies().Count);
            Assert.Single(EnemyManager.GetEnemies(), e => e is Large_Dummy);
            Assert.Equal(80, Global.money);

            // The 17th wave is not a multiple of five, so it has no boss; 50 enemies, and money
            // goes from 80 to 250. Each payout so far is ten times the wave's number: 10, 20, 50,
            // 170.
            site.waves = 16;
            KillAll();
            Host.Run(1.1f);
            Assert.Equal(50, EnemyManager.GetEnemies().Count);
            Assert.DoesNotContain(EnemyManager.GetEnemies(), e => e is Large_Dummy);
            Assert.Equal(250, Global.money);
        }

        [Fact]
        public void J17_crates_show_the_button_swap_weapons_and_devices_and_pay()
        {
            var p = Battle();
            var button = InteractionButton.current;
            // The crate holds an L2 and 40 money and sits 10 units below the player; the
            // interaction button stays hidden until the player is 1 unit away.
            var crate = Spawn<Box>(Scenes.Box(null), new Vector3(0, -10, 0));
            crate.SetItemAndMoney(new L2(p), 40);
            Host.Step();
            Assert.False(button.img.gameObject.activeSelf);
            p.transform.position = new Vector3(0, -9, 0);
            Host.Step();
            Assert.True(button.img.gameObject.activeSelf);
            Assert.Equal("光棱 MK2", crate.text.GetComponent<Text>().text);
            var old = p.GetWeapon(0);
            // Walking away plays the hide animation, and a tap at that point must not swap the
            // weapon.
            p.transform.position = new Vector3(0, 10, 0);
            Host.Step();
            Assert.True(button.ani.IsPlaying("InteractionBtn_Hide"));
            button.OnPointerClick(Tap);
            Assert.Same(old, p.turret.GetWeapon());
            p.transform.position = new Vector3(0, -9, 0);
            Host.Step();
            Assert.True(button.gameObject.activeSelf);

            // A tap beside the crate puts the L2 in slot 0 and on the turret, pays the 40, and
            // writes both the money and the Weapon1 code to PlayerPrefs at once.
            button.OnPointerClick(Tap);
            Assert.IsType<L2>(p.turret.GetWeapon());
            Assert.IsType<L2>(p.GetWeapon(0));
            Assert.Equal(40, Global.money);
            Assert.Equal(40, PlayerPrefs.GetFloat("Money", 0));
            Assert.Equal((int)ItemType.L2, PlayerPrefs.GetInt("Weapon1", 0));
            // Unity's overloaded == reports the destroyed crate as null; after that, a tap changes
            // nothing.
            Host.Step(2);
            Assert.True(crate == null);
            button.OnPointerClick(Tap);
            Assert.Same(old, p.turret.GetWeapon());

            var devices = Spawn<Box>(Scenes.Box(null), new Vector3(0, -30, 0));
            // The device crate pays nothing; tapping it enters equipment edit mode, and choosing
            // slot 0 installs the AR2 and leaves edit mode.
            devices.SetItemAndMoney(new AR2(p), 0);
            Host.Step();
            var shield = p.equipments[0];
            p.transform.position = devices.transform.position;
            Host.Step();
            InteractionButton.current.OnPointerClick(Tap);
            Assert.True(p.isEditingEquipment);
            Assert.True(EditSign.current.activeSelf);
            GameObject.Find("EquipmentButton0").GetComponent<EquipmentButton>().OnPointerClick(Tap);
            Assert.IsType<AR2>(p.equipments[0]);
            Assert.False(p.isEditingEquipment);
            Assert.Same(p.equipments, Global.equipments);
            Host.Step();
            Assert.True(devices == null);
            // The replaced shield is dropped in a box at the player's position.
            Assert.Same(shield, Near<Box>(p.transform.position).item);

            // With slot 1 empty, a long press on its button must not throw; the interaction button
            // followed by that empty slot then moves the shield from the box into slot 1.
            p.equipments[1] = null;
            var empty = GameObject.Find("EquipmentButton1").GetComponent<EquipmentButton>();
            empty.OnPointerDown(Tap);
            Host.Run(1.1f);
            empty.OnPointerUp(Tap);
            Assert.Equal(0, Host.Exceptions);
            InteractionButton.current.OnPointerClick(Tap);
            empty.OnPointerClick(Tap);
            Assert.Same(shield, p.equipments[1]);
        }

        [Fact]
        public void J18_shops_sell_distinct_items_relics_hold_one_and_sites_get_added()
        {
            var p = Battle();
            var site = Spawn<ShopSite>(Scenes.ShopSite(Host.Prefab(Scenes.Box(null))), new Vector3(0, 50, 0));
            Host.Step(2);
            var shops = new List<Shop>();
            // The three shops are expected at x = -4, 0 and 4 (i * 4 - 4) at y = 50; the set size
            // of 3 proves their item types differ.
            for (int i = 0; i < 3; i++) shops.Add(Near<Shop>(new Vector3(i * 4 - 4, 50, 0)));
            Assert.Equal(3, new HashSet<ItemType>(shops.ConvertAll(s => s.item.item)).Count);
            Assert.All(shops, s => Assert.InRange(s.item.money, s.item.minMoney, s.item.maxMoney));

            Global.money = 1000;
            // Buying from the middle shop with 1000 deducts exactly its price, and after a step a
            // box with that item type appears 3 units below it.
            p.transform.position = shops[1].transform.position + Vector3.up;
            Host.Step();
            InteractionButton.current.OnPointerClick(Tap);
            Assert.Equal(1000 - shops[1].item.money, Global.money);
            Host.Step();
            var bought = Near<Box>(shops[1].transform.position + Vector3.down * 3);
            Assert.Equal(shops[1].item.item, bought.item.itemType);
            // With only 10 money, the purchase leaves the money unchanged and sets the shop's text
            // to its refusal message.
            Global.money = 10;
            InteractionButton.current.OnPointerClick(Tap);
            Assert.Equal(10, Global.money);
            Assert.Equal("余额不足", shops[1].text.GetComponent<Text>().text);

            var relic = Spawn<RelicSite>(Scenes.RelicSite(), new Vector3(0, -50, 0));
            Host.Step();
            // The relic site's box must hold one of the item types the site lists.
            Assert.Contains(relic.box.item.itemType, relic.types);

            // Both site objects are created at runtime; two steps later each appears as a pad, the
            // AddNowSite one before the AddSiteWhen one.
            var now = Scenes.Obj("Outpost").AddComponent<AddNowSite>();
            now.hname = "前哨";
            var later = Scenes.Obj("Wreck").AddComponent<Site>();
            later.hname = "残骸";
            later.type = SiteType.Relic;
            later.gameObject.AddComponent<AddSiteWhen>();
            Host.Step(2);
            Assert.Equal(new[] { "前哨", "残骸" }, Pads().ConvertAll(pad => pad.title.text));
        }

        [Fact]
        public void J19_repair_station_trades_energy_for_armor_until_it_breaks()
        {
            var p = Battle();
            var station = Spawn<RepairShop>(Scenes.RepairShop(), new Vector3(0, -10, 0));
            var text = station.text.GetComponent<Text>();
            p.transform.position = station.transform.position;
            // The large energyRegainTime keeps energy from changing between the exact energy
            // checks.
            p.energyRegainTime = 1000;
            Host.Step(2);
            Assert.Equal("50GJ能量 -> 40 护甲", text.text);
            // The trade costs 50 energy for 40 armor, so 40 energy is refused.
            p.energy = 40;
            InteractionButton.current.OnPointerClick(Tap);
            Assert.Equal("能量不足", text.text);
            p.energy = 200;
            p.hp = 100;
            // From 200 energy and 100 hp the trade gives 140 hp and 150 energy.
            InteractionButton.current.OnPointerClick(Tap);
            Assert.Equal("修复成功", text.text);
            Assert.Equal(140, p.hp);
            Assert.Equal(150, p.energy);
            // Starting 10 below maxHp, the repair is capped at maxHp, and the station switches to
            // its broken sprite and shows its effect.
            p.hp = p.maxHp - 10;
            InteractionButton.current.OnPointerClick(Tap);
            Assert.Equal(p.maxHp, p.hp);
            Assert.Same(station.broken, station.GetComponent<SpriteRenderer>().sprite);
            Assert.True(station.effect.activeSelf);
            // A broken station refuses further repairs, and its effect hides again within 2.1
            // seconds.
            InteractionButton.current.OnPointerClick(Tap);
            Assert.Equal("系统已瘫痪", text.text);
            Assert.Equal(p.maxHp, p.hp);
            Host.Run(2.1f);
            Assert.False(station.effect.activeSelf);
        }
    }
}
