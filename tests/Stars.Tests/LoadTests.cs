using UnityEngine;
using Welnolor.Stars.Example;
using Xunit;

namespace Welnolor.Stars.Tests
{
    public class LoadTests : GameTest
    {
        [Fact]
        public void J1_menu_loads_the_save_into_settings_and_global()
        {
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
            Assert.Equal(new[] { 10022, 0 }, Global.iweapons);
            Assert.Equal(new[] { 0, 20031 }, Global.iequipments);
            Assert.NotNull(Global.toast);
            Assert.Equal("ToastManager", Global.toastManager.name);
        }
    }
}
