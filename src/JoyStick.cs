/*
 * Turns a ScrollRect into a circular joystick whose content rect is the stick. OnDrag lets the
 * ScrollRect move the content, then pulls it back onto a circle of half this rect's width. mValue
 * records that offset and is cleared when the drag ends. The getters derive strength and direction
 * from mValue alone.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Welnolor.Stars
{
    public class JoyStick : ScrollRect
    {
        public Animation ani;
        private float mRadius;
        /// <summary>
        /// Last clamped stick offset; it is zero after a drag ends, even while the ScrollRect is
        /// still moving the content.
        /// </summary>
        private Vector2 mValue;

        protected override void Start()
        {
            base.Start();
            mRadius = (transform as RectTransform).sizeDelta.x * 0.5f;
        }

        public override void OnDrag(PointerEventData eventData)
        {
            base.OnDrag(eventData);
            mValue = content.anchoredPosition;
            if (mValue.magnitude > mRadius)
            {
                // Keeps the direction but shortens it to the radius, then moves the content to
                // match.
                mValue = mValue.normalized * mRadius;
                SetContentAnchoredPosition(mValue);
            }
        }

        public override void OnEndDrag(PointerEventData eventData)
        {
            base.OnEndDrag(eventData);
            mValue = Vector2.zero;
        }

        public float GetValue()
        {
            // From 0 at the centre to 1 at the edge.
            return mValue.magnitude / mRadius;
        }

        public Vector2 GetVector()
        {
            return mValue.normalized;
        }

        public float GetAngle()
        {
            float t = Vector2.SignedAngle(Vector2.up, GetVector());
            // Turns the -180 to 180 range into 0 to 360: -90, which is to the right, becomes 270.
            if (t >= 0) return t;
            else return t + 360;
        }

        public float GetRawAngle()
        {
            return Vector2.SignedAngle(Vector2.up, GetVector());
        }
    }
}
