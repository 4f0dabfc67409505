/*
 * Writes settings, money and the two weapon and equipment slots to PlayerPrefs every ten seconds
 * and on quit. Box also calls SaveGame after each pickup, and debug mode skips every save.
 */
using UnityEngine;

namespace Welnolor.Stars
{
    public class SaveManager : MonoBehaviour
    {
        private void Start()
        {
            StartCoroutine(_Save());
        }

        private void OnApplicationQuit()
        {
            SaveGame();
        }

        /// <summary>
        /// Saves every ten seconds; Start starts it.
        /// </summary>
        private System.Collections.IEnumerator _Save()
        {
            while (true)
            {
                yield return new WaitForSeconds(10f);
                SaveGame();
            }
        }

        public static void SaveGame()
        {
            if (Global.isDebugMode) return;
            PlayerPrefs.SetFloat("volume_Music", Settings.volume_music);
            PlayerPrefs.SetFloat("volume_Effect", Settings.volume_effect);
            PlayerPrefs.SetFloat("Money", Global.money);
            // Slots are stored as integer item types. Global.weapons and Global.equipments must
            // each hold at least two non-null items.
            PlayerPrefs.SetInt("Weapon1", (int)Global.weapons[0].itemType);
            PlayerPrefs.SetInt("Weapon2", (int)Global.weapons[1].itemType);
            PlayerPrefs.SetInt("Equip1", (int)Global.equipments[0].itemType);
            PlayerPrefs.SetInt("Equip2", (int)Global.equipments[1].itemType);
        }
    }
}
