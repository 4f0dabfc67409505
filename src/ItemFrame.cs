/*
 * Shows an item's icon and state in a UI frame. SetItem stores the item, and a coroutine started
 * in Start refreshes the progress bar from the item's GetState every frame, using 0 when there is
 * no item. The icon is shown only while an item is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Welnolor.Stars
{
    public class ItemFrame : MonoBehaviour
    {
        public Image display;

        public HProgressBar progressBar;

        Item _item;

        protected virtual void Start()
        {
            StartCoroutine(SetProgress());
        }

        public void SetItem(Item item)
        {
            // Null is ignored, so SetItem can never clear a frame once an item has been set.
            if (item == null) return;

            _item = item;
            display.overrideSprite = item.icon;
        }

        IEnumerator SetProgress()
        {
            while (gameObject != null)
            {
                yield return 0;

                progressBar.SetValue(_item != null ? _item.GetState() : 0);

                if (_item == null)
                    display.gameObject.SetActive(false);
                else
                    display.gameObject.SetActive(true);
            }
        }
    }

}
