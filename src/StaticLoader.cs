/*
 * Loads saved settings and progress into the static Settings and Global classes in Awake, before
 * any Start runs in the scene. Volumes default to 0 and go to the mixer's Music and Effect
 * parameters. Money and the two weapon and equipment indices also default to 0.
 */
using UnityEngine;
using UnityEngine.Audio;

namespace Welnolor.Stars
{
    public class StaticLoader : MonoBehaviour
    {
        public AudioMixer mixer;
        void Awake()
        {
            Settings.volume_music = PlayerPrefs.GetFloat("volume_Music",0);
            Settings.volume_effect = PlayerPrefs.GetFloat("volume_Effect",0);
            mixer.SetFloat("Music",Settings.volume_music);
            mixer.SetFloat("Effect",Settings.volume_effect);
            Global.toast = Resources.Load<GameObject>("Prefab/UI/Toast").GetComponent<Toast>();
            Global.toastManager = GameObject.Find("ToastManager");

            Global.money = PlayerPrefs.GetFloat("Money", 0);
            Global.iweapons[0] = PlayerPrefs.GetInt("Weapon1",0);
            Global.iweapons[1] = PlayerPrefs.GetInt("Weapon2",0);

            Global.iequipments[0] = PlayerPrefs.GetInt("Equip1",0);
            Global.iequipments[1] = PlayerPrefs.GetInt("Equip2",0);


        }
    }
}
