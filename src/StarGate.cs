/*
 * Warps the player to another scene. Interacting takes control away and turns the ship toward the
 * gate's heading while the first clip plays. Then it hides the ship and turret, plays the second
 * clip and a fade effect at the ship's position, darkens the canvas, saves and loads the scene
 * named by target.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Welnolor.Stars
{
    public class StarGate : InteractiveStructure
    {
        public float relaxAngle;
        public float wait;
        public string target;
        public GameObject eff;
        public AudioClip[] clips;

        public override void OnInteract()
        {
            StartCoroutine(Go());
        }

        protected override void Start()
        {
            base.Start();
            eff.SetActive(false);
        }

        IEnumerator Go()
        {
            MainUI.current.GetComponent<Animation>().Play("Canva_FadeOut");
            float timer = 0;
            Animation ani = MainUI.GetAnimation();
            AudioSource s = GetComponent<AudioSource>();

            // Stopping input and camera follow keeps the stick from fighting the scripted turn.
            player.moveable = false;
            player.cameraTrack = false;

            s.clip = clips[0];
            s.Play();
            // Turns the player until it is within relaxAngle of the gate, the difference taken
            // within -180..180 since eulerAngles wrap.
            while (Mathf.Abs(GetAngle(player.transform.eulerAngles.z - transform.eulerAngles.z)) > relaxAngle)
            {
                yield return 0;
                player.RotateTo(GetAngle(transform.eulerAngles.z));
                timer += Time.deltaTime;
            }

            // Pads the turn to at least 1.8 seconds: a 0.5 second turn is followed by a 1.3 second
            // wait, and a longer turn by none.
            if (1.8f - timer >= 0)
                yield return new WaitForSeconds(1.8f - timer);

            player.gameObject.SetActive(false);
            player.turret.gameObject.SetActive(false);
            s.Stop();
            s.clip = clips[1];
            s.Play();
            eff.SetActive(true);
            eff.transform.position = player.transform.position;
            Animation aniEff = eff.GetComponent<Animation>();
            aniEff.Play("Sprite_FadeOut");

            yield return new WaitForSeconds(aniEff["Sprite_FadeOut"].length + wait);

            ani.Play("Canva_Dark");
            yield return new WaitForSeconds(ani["Canva_Dark"].length);

            // Player.Save runs first so Global holds the current ship state when the game is saved
            // and the next scene loads.
            player.Save();
            SaveManager.SaveGame();
            SceneManager.LoadScene(target);
        }

        /// <summary>
        /// Wraps an angle into -180..180 by whole turns, so 350 becomes -10 and -200 becomes 160.
        /// </summary>
        private float GetAngle(float z)
        {
            if (z > 180) return GetAngle(z - 360);
            if (z < -180) return GetAngle(z + 360);
            return z;
        }
    }
}
