/*
 * Exercises the pause menu, the settings panel's music volume, and the save system. The volume
 * test checks the value stored in PlayerPrefs, the slider, Settings and the audio mixer. The save
 * tests check the timed save, saving on quit, and that debug mode writes nothing. Find<T> fetches
 * a component from the scene object with the given name.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Welnolor.Stars.Example;
using Xunit;

namespace Welnolor.Stars.Tests
{
    public class MenuTests : GameTest
    {
        static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

        [Fact]
        public void J21_pause_stops_time_and_the_menu_resumes_and_sets_the_volume()
        {
            // The stored music level of 20 is present before the battle loads, and the slider
            // reads 1 when the panel opens.
            PlayerPrefs.SetFloat("volume_Music", 20);
            var p = Battle();
            var menu = GameObject.Find("MainUI").transform.Find("PauseMenu").gameObject;
            var pause = GameObject.Find("PauseButton").GetComponent<PauseButton>();
            pause.OnPointerClick(Tap);
            Assert.Equal(0, Time.timeScale);
            Assert.True(menu.activeSelf);

            // While paused, a drag on the stick and a second of game time change neither energy
            // nor position.
            p.energy = 100;
            MoveStick.current.OnDrag(new PointerEventData { delta = new Vector2(0, 100) });
            Host.Run(1);
            Assert.Equal(100, p.energy);
            Assert.Equal(Vector3.zero, p.transform.position);
            // With the menu hidden, a pause tap leaves it hidden.
            menu.SetActive(false);
            pause.OnPointerClick(Tap);
            Assert.False(menu.activeSelf);
            menu.SetActive(true);

            Find<SettingButton>("SettingButton").OnPointerClick(Tap);
            Assert.False(menu.activeSelf);
            var panel = SettingPanel.current;
            Assert.True(panel.gameObject.activeSelf);
            var slider = panel.transform.Find("Content").Find("MusicBar").Find("Slider").GetComponent<Slider>();
            Assert.Equal(1, slider.value);
            // Moving the slider to 0.5 immediately sets Settings.volume_music and the mixer's
            // Music level to -20; closing the panel brings the pause menu back and stores -20.
            slider.value = .5f;
            Assert.Equal(-20, Settings.volume_music);
            Assert.True(Scenes.mixer.GetFloat("Music", out float level) && level == -20);
            panel.transform.Find("SettingCloseButton").GetComponent<SettingCloseButton>().OnPointerClick(Tap);
            Assert.False(panel.gameObject.activeSelf);
            Assert.True(menu.activeSelf);
            Assert.Equal(-20, PlayerPrefs.GetFloat("volume_Music", 0));

            // Resume restores normal time, and the drag from earlier now moves the player upward.
            menu.transform.Find("ReventButton").GetComponent<ReventButton>().OnPointerClick(Tap);
            Assert.Equal(1, Time.timeScale);
            Assert.False(menu.activeSelf);
            Host.Run(1);
            Assert.True(p.transform.position.y > 0);

            pause.OnPointerClick(Tap);
            // Going home from the pause menu resets timeScale to 1 and loads MainMenu within a
            // second.
            menu.transform.Find("HomeButton").GetComponent<HomeButton>().OnPointerClick(Tap);
            Assert.Equal(1, Time.timeScale);
            Assert.True(Host.RunUntil(() => Host.ActiveScene == "MainMenu", 1));
        }

        [Fact]
        public void J22_save_runs_every_ten_seconds_on_quit_and_carries_the_ship()
        {
            var p = Battle();
            Global.money = 55;
            // Money is not in PlayerPrefs after 8.5 seconds but is there 0.6 seconds later,
            // together with the L1 code in Weapon2.
            Host.Run(8.5f);
            Assert.Equal(0, PlayerPrefs.GetFloat("Money", 0));
            Host.Run(.6f);
            Assert.Equal(55, PlayerPrefs.GetFloat("Money", 0));
            Assert.Equal((int)ItemType.L1, PlayerPrefs.GetInt("Weapon2", 0));

            p.hp = 123;
            p.energy = 45;
            p.SetWeaponCode(1);
            // After the explicit save, quitting and loading Spawn gives a new Player with the
            // saved hp, energy between 45 and 46, and the L1 selected by weapon code 1 on the
            // turret.
            p.Save();
            Global.money = 70;
            Host.Quit();
            Host.Load("Spawn");
            Host.Step(2);
            var next = Player.current;
            Assert.NotSame(p, next);
            Assert.Equal(123, next.hp);
            Assert.InRange(next.energy, 45, 46);
            Assert.IsType<L1>(next.turret.GetWeapon());

            // After a host reset, MainMenu loads with money 70, the value set after Save, so
            // quitting also saved it.
            Host.Reset();
            Scenes.Register();
            Host.Load("MainMenu");
            Host.Step();
            Assert.Equal(70, Global.money);
        }

        [Fact]
        public void J22_debug_mode_saves_nothing()
        {
            Battle();
            Global.isDebugMode = true;
            Global.money = 99;
            SaveManager.SaveGame();
            Host.Run(10.5f);
            Host.Quit();
            // The -1 default shows the Money key was never written by the explicit save, the timed
            // save or the quit.
            Assert.Equal(-1, PlayerPrefs.GetFloat("Money", -1));
        }
    }
}
