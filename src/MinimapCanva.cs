/*
 * Shows the minimap camera's view in a RawImage and switches zoom when clicked. Start makes a
 * RenderTexture matching the rectangle's pixel size and makes it both the camera's output and the
 * image's texture. Each click switches between two zoom levels and rescales the map markers.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Welnolor.Stars
{
    internal class MinimapCanva : MonoBehaviour, IPointerClickHandler
    {
        public RectTransform rectTransform;
        public RawImage image;

        private Camera minimapCamera;
        private bool flag;

        public void OnPointerClick(PointerEventData eventData)
        {
            // flag true means zoomed out: an orthographic size of 40 instead of 20.
            flag = !flag;
            minimapCamera.orthographicSize = flag ? 40 : 20;

            foreach (GameObject g in GameObject.FindGameObjectsWithTag("Minimap"))
            {
                // Doubling the view size halves how big objects look, so "Minimap"-tagged markers
                // double in scale to keep their on-map size, and halve again on the way back.
                g.transform.localScale *= (flag ? 2f : 0.5f);
            }
        }

        void Start()
        {
            // When the rectangle is inactive, no texture is made and minimapCamera stays unset.
            if (!rectTransform.gameObject.activeInHierarchy)
            {
                return;
            }

            minimapCamera = MinimapCamera.current;
            RenderTexture rt = new RenderTexture(Mathf.RoundToInt(rectTransform.rect.width), Mathf.RoundToInt(rectTransform.rect.height), 0);
            minimapCamera.targetTexture = rt;
            image.texture = rt;
        }

    }
}
