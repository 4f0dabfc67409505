/*
 * Checks that loading works as a player sees it: save values reaching Settings, Global and the
 * mixer; scene changes through the loading screen; the spawn delay and flight; the loadout being
 * carried between battles; reload on death; and the star gate's save and jump. Values are written
 * with PlayerPrefs before the scene that reads them is loaded, and waits assert that Host.RunUntil
 * succeeded within its limit.
 */
using UnityEngine;
using UnityEngine.UI;
using Welnolor.Stars.Example;
using Xunit;

namespace Welnolor.Stars.Tests
{
    public class LoadTests : GameTest
    {
        [Fact]
        public void J1_menu_loads_the_save_into_settings_and_global()
        {
            // These keys are read by the menu scene, so they must be set before Host.Load.
            PlayerPrefs.SetFloat("volume_Music", -20);
            PlayerPrefs.SetFloat("volume_Effect", 5);
            PlayerPrefs.SetFloat("Money", 120);
            PlayerPrefs.SetInt("Weapon1", (int)ItemType.L2);
            PlayerPrefs.SetInt("Equip2", (int)ItemType.AR1);
            Host.Load("MainMenu");
            Host.Step();

            Assert.Equal(-20, Settings.volume_music);
            Assert.Equal(5, Settings.volume_effect);
            Assert.True(Scenes.mixer.GetFloat("Music", out float music) && music == -20);
            Assert.True(Scenes.mixer.GetFloat("Effect", out float effect) && effect == 5);
            Assert.Equal(120, Global.money);
            // Weapon1 fills index 0 of iweapons and Equip2 fills index 1 of iequipments; the slots
            // not saved stay 0.
            Assert.Equal(new[] { 10022, 0 }, Global.iweapons);
            Assert.Equal(new[] { 0, 20031 }, Global.iequipments);
            Assert.NotNull(Global.toast);
            Assert.Equal("ToastManager", Global.toastManager.name);
        }

        [Fact]
        public void J2_scene_changer_goes_through_the_loading_screen()
        {
            Host.Load("MainMenu");
            Host.Step();
            GameObject.Find("SceneChanger").GetComponent<SceneChanger>().Change();
            // Change must reach the loading scene within one second instead of jumping straight to
            // the target.
            Assert.True(Host.RunUntil(() => Host.ActiveScene == "LoadScene", 1));
            Host.Step();
            var bar = GameObject.Find("LoadSceneManager").transform.Find("Bar").GetComponent<Image>();
            // The bar is seen past half while still in LoadScene, so progress shows before the
            // switch.
            Assert.True(Host.RunUntil(() => bar.fillAmount > .5f, 5));
            Assert.Equal("LoadScene", Host.ActiveScene);
            Assert.True(Host.RunUntil(() => Host.ActiveScene != "LoadScene", 10));

            // The Image reference is kept after its object is gone, and it must end at a full 1;
            // the target scene is Spawn.
            Assert.Equal(1, bar.fillAmount);
            Assert.Equal("Spawn", Host.ActiveScene);
            Assert.Null(GameObject.Find("LoadSceneManager"));
        }

        [Fact]
        public void J3_player_spawns_with_startings_and_flies_with_the_stick()
        {
            Host.Load("Spawn");
            Host.Run(.5f);
            var p = Player.current;
            // During the first half second the ship is not moveable, and a stick drag then must
            // leave it at the origin.
            Assert.False(p.moveable);
            MoveStick.current.OnDrag(new UnityEngine.EventSystems.PointerEventData { delta = new Vector2(100, 0) });
            Host.Run(.5f);
            Assert.Equal(Vector3.zero, p.transform.position);

            Assert.True(Host.RunUntil(() => p.moveable, 2));
            // With no saved codes, the ship gets this default loadout.
            Assert.IsType<RG1>(p.GetWeapon(0));
            Assert.IsType<L1>(p.GetWeapon(1));
            Assert.IsType<Rescuer1>(p.equipments[0]);
            Assert.IsType<ChargePal1>(p.equipments[1]);

            Vector3 start = p.transform.position;
            Host.Run(.5f);
            float firstHalf = Vector3.Distance(start, p.transform.position);
            Vector3 middle = p.transform.position;
            Host.Run(.5f);
            float secondHalf = Vector3.Distance(middle, p.transform.position);
            // The second half second must cover more than twice the distance of the first, so the
            // ship is still speeding up.
            Assert.True(secondHalf > firstHalf * 2, $"{firstHalf} then {secondHalf}");
            // A rightward drag turns the ship to about 270 degrees about z and carries it right,
            // with the turret kept on the ship and the camera kept 10 units behind it.
            Assert.InRange(p.transform.eulerAngles.z, 265, 275);
            Assert.True(p.transform.position.x > 1, "flies along its heading, to the right");
            Near(p.transform.position, p.turret.transform.position, .3f);
            Near(p.transform.position + new Vector3(0, 0, -10), PlayerCamera.current.transform.position, .2f);

            MoveStick.current.OnEndDrag(new UnityEngine.EventSystems.PointerEventData());
            // After release and 0.6 seconds the ship must be at rest, because the next half second
            // leaves its position unchanged.
            Host.Run(.6f);
            Vector3 stopped = p.transform.position;
            Host.Run(.5f);
            Assert.Equal(stopped, p.transform.position);
        }

        [Fact]
        public void J3_loadout_comes_from_saved_codes_then_from_carried_objects()
        {
            PlayerPrefs.SetInt("Weapon1", (int)ItemType.L2);
            PlayerPrefs.SetInt("Weapon2", (int)ItemType.XD1);
            PlayerPrefs.SetInt("Equip1", (int)ItemType.AR1);
            PlayerPrefs.SetInt("Equip2", (int)ItemType.Booster1);
            var first = Battle();
            Assert.IsType<L2>(first.GetWeapon(0));
            Assert.IsType<XD1>(first.GetWeapon(1));
            Assert.IsType<AR1>(first.equipments[0]);
            Assert.IsType<Booster1>(first.equipments[1]);
            var weapon = first.GetWeapon(0);

            // The second battle reuses the first one's weapon object and repoints its spaceship
            // and turret, and the equipment's ship, to the new player.
            var second = Battle();
            Assert.NotSame(first, second);
            Assert.Same(weapon, second.GetWeapon(0));
            Assert.Same(second, weapon.spaceship);
            Assert.Same(second.turret, weapon.turret);
            Assert.Same(second, second.equipments[0].ship);
        }

        [Fact]
        public void J13_player_death_hides_the_hud_and_reloads_spawn()
        {
            var p = Battle();
            p.hp = 0;
            // Death removes the UI within 3 seconds, then pauses time; the new player appears in
            // Spawn with timeScale back at 1.
            Assert.True(Host.RunUntil(() => !GameObject.Find("UI"), 3));
            Assert.True(Host.RunUntil(() => Time.timeScale == 0, 1));
            Assert.True(Host.RunUntil(() => Player.current != p, 5));
            Assert.Equal("Spawn", Host.ActiveScene);
            Assert.Equal(1, Time.timeScale);
            Assert.True(Host.RunUntil(() => Player.current.moveable, 3));
        }

        [Fact]
        public void J20_star_gate_saves_and_loads_the_map_target()
        {
            var p = Battle(1);
            var map = MapManager.current;
            map.nextScene = "MainMenu";
            // Removing the only combat site is expected to leave the star gate as the last site,
            // with its target taken from the map's nextScene.
            map.RemoveSite(map.GetCombatSites()[0]);
            var gate = ((StarGateSite)map.sites[map.sites.Count - 1]).starGate;
            Assert.Equal("MainMenu", gate.target);
            // The ship starts 2 units below the gate facing 270 with a slow turn speed; by the
            // time it deactivates its heading must be within 5 degrees of 0.
            p.transform.position = gate.transform.position + new Vector3(0, -2, 0);
            p.transform.rotation = Quaternion.Euler(0, 0, 270);
            p.rotateSpeed = .02f;
            Host.Step(2);
            InteractionButton.current.OnPointerClick(Tap);
            Assert.True(Host.RunUntil(() => !p.gameObject.activeSelf, 3));
            float z = p.transform.eulerAngles.z;
            Assert.True(z <= 5 || z >= 355, z.ToString());
            Assert.Equal("Spawn", Host.ActiveScene);

            Assert.True(Host.RunUntil(() => Host.ActiveScene == "MainMenu", 5));
            // Arriving in MainMenu, Global carries the same weapon object and hp 400, and the save
            // holds RG1 in Weapon1 and ER1 in Equip2.
            Assert.Equal(p.GetWeapon(0), Global.weapons[0]);
            Assert.Equal(400, Global.hp);
            Assert.Equal((int)ItemType.RG1, PlayerPrefs.GetInt("Weapon1", 0));
            Assert.Equal((int)ItemType.ER1, PlayerPrefs.GetInt("Equip2", 0));
        }
    }
}
