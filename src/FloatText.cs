using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Welnolor.Stars
{
    /// <summary>
    /// A line of text floating over an object: ShowText shows it for a while, Show until Hide.
    /// </summary>
    public class FloatText : MonoBehaviour
    {
        public void ShowText(string text, float seconds)
        {
            Show(text);
            StartCoroutine(HideAfter(seconds));
        }

        public void Show(string text)
        {
            StopAllCoroutines();
            GetComponent<Text>().text = text;
        }

        public void Hide()
        {
            StopAllCoroutines();
            GetComponent<Text>().text = "";
        }

        IEnumerator HideAfter(float seconds)
        {
            yield return new WaitForSeconds(seconds);
            Hide();
        }
    }
}
