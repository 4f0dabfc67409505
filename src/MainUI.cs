/*
 * Keeps a static reference to the main UI root and its Animation component, and hides parts of the
 * UI through CanvasGroups. Awake registers the instance so GetAnimation works. Start fades out the
 * "Mask" child.
 */
using UnityEngine;

namespace Welnolor.Stars
{
    public class MainUI : MonoBehaviour
    {
        public static MainUI current;
        private Animation ani;
        private void Awake()
        {
            current = this;
            ani = GetComponent<Animation>();
        }

        private void Start()
        {
            transform.Find("Mask").GetComponent<CanvasGroup>().alpha = 0;
        }

        public static Animation GetAnimation()
        {
            // Only works after an instance has run Awake; before that, current is null.
            return current.ani;
        }

        public void HideAll()
        {
            // Every direct child must carry a CanvasGroup. Only alpha changes, so hidden children
            // stay active.
            for (int i = 0; i < transform.childCount; i++)
            {
                transform.GetChild(i).GetComponent<CanvasGroup>().alpha = 0;
            }
        }

        public void HideHUD()
        {
            Transform ui = transform.Find("UI");
            ui.GetComponent<CanvasGroup>().alpha = 0;
            // Unlike HideAll, this also deactivates the HUD, so it stops running and responding.
            ui.gameObject.SetActive(false);
        }
    }
}
