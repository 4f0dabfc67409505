using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Welnolor.Stars
{
    /// <summary>
    /// A short message under ToastManager that removes itself after a while.
    /// </summary>
    public class Toast : MonoBehaviour
    {
        public void MakeText(string text)
        {
            GetComponent<Text>().text = text;
            StartCoroutine(Remove());
        }

        IEnumerator Remove()
        {
            yield return new WaitForSeconds(2);
            Destroy(gameObject);
        }
    }
}
