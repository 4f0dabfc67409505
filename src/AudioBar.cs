/*
 * Connects a settings slider to one channel of an audio mixer, chosen by type. When the settings
 * panel calls OnShow, it loads the stored decibel value from Settings, moves the slider to match
 * and applies that value to the mixer. Moving the slider calls OnValueChanged, which writes the
 * new level back to Settings and the mixer. Slider positions 0 to 1 map linearly onto -60 to 20
 * decibels.
 */
using UnityEngine;
using UnityEngine.UI;


namespace Welnolor.Stars
{
    public class AudioBar : SettingObject
    {
        /// <summary>
        /// Picks both the Settings field and the mixer parameter name this bar controls; other
        /// values make both handlers do nothing.
        /// </summary>
        public VolumeType type;
        public UnityEngine.Audio.AudioMixer mixer;
        public float value;

        private Slider slider;


        void Awake()
        {
            // Expects a direct child named "Slider" that has a Slider component.
            slider = transform.Find("Slider").GetComponent<Slider>();
        }

        public override void OnShow()
        {
            switch (type)
            {
                case VolumeType.Music:
                    value = Settings.volume_music;
                    // Maps decibels onto the slider range: -20 dB gives (-20 + 60) / 80 = 0.5.
                    slider.value = (Settings.volume_music + 60) / 80;
                    mixer.SetFloat("Music", Settings.volume_music);
                    break;
                case VolumeType.Effect:
                    value = Settings.volume_effect;
                    slider.value = (Settings.volume_effect + 60) / 80;
                    mixer.SetFloat("Effect", Settings.volume_effect);
                    break;
                default:
                    break;

            }
        }

        public void OnValueChanged()
        {
            // Returns when no slider was found, so the Settings field and mixer stay unchanged.
            if (!slider) return;
            switch (type)
            {
                case VolumeType.Music:
                    // Inverse of the mapping in OnShow: a slider value of 0.5 gives 0.5 * 80 - 60
                    // = -20 dB.
                    Settings.volume_music = slider.value * 80 - 60;
                    mixer.SetFloat("Music", Settings.volume_music);
                    break;
                case VolumeType.Effect:
                    Settings.volume_effect = slider.value * 80 - 60;
                    mixer.SetFloat("Effect", Settings.volume_effect);
                    break;

                default:
                    break;
            }
        }

    }
}
