/*
 * Counts the displayed money toward Global.money one unit per physics step, so changes roll
 * instead of jumping. Start begins an endless coroutine that adjusts shown and writes it to the
 * Text component.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Welnolor.Stars
{
    public class MoneyText : MonoBehaviour
    {
        public static MoneyText current;

        public float shown;

        private Text text;

        void Awake()
        {
            current = this;
        }

        void Start()
        {
            // The coroutine yields before it touches text, so assigning text on the next line is
            // in time.
            StartCoroutine(Change());
            text = GetComponent<Text>();
        }

        IEnumerator Change()
        {
            while (true)
            {
                yield return new WaitForFixedUpdate();

                // Moves one unit per fixed step, so a change from 0 to 100 takes 100 steps.
                if (shown > Global.money)
                {
                    shown -= 1;
                }
                else if (shown < Global.money)
                {
                    shown += 1;
                }

                text.text = shown + "";

            }
        }

    }
}
