/*
 * Runs an on-screen joystick from pointer events by moving the stick inside the bg rectangle.
 * OnDrag clamps the stick to a circle, and the getters report its offset scaled by that radius.
 * When a drag ends, the MoveBack coroutine eases the stick back to the centre. OnPause stops that
 * coroutine and OnContinue starts it again. While paused, drags are ignored and no animations
 * play.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Welnolor.Stars
{
    public class HJoyStick : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler, IPauseable, IEndDragHandler
    {
        public RectTransform stick, bg;

        public Animation ani;
        /// <summary>
        /// Usable stick travel: half the bg width less 5 units of margin, so a bg 210 wide gives
        /// 100.
        /// </summary>
        private float _radius;
        /// <summary>
        /// _isDragging stops MoveBack when a new drag starts; _isPaused blocks input handling.
        /// </summary>
        private bool _isDragging, _isPaused;

        void Start()
        {
            _radius = (bg.rect.width - 10) / 2;
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            if (!_isPaused)
            {
                ani.Play("Joystick_DragEnter");
            }
        }

        public void OnDrag(PointerEventData eventData)
        {
            if (_isPaused) return;
            _isDragging = true;
            // Computed again on each drag so a resized bg is picked up.
            _radius = (bg.rect.width - 10) / 2;
            // Puts the pointer in bg's local space and limits the offset to the radius, so the
            // stick stays inside the ring.
            stick.anchoredPosition = Vector2.ClampMagnitude(bg.InverseTransformPoint(eventData.position), _radius);
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            if (!_isPaused)
            {
                ani.Play("Joystick_DragEnd");
            }
        }

        IEnumerator MoveBack()
        {
            // Moves 10% of the remaining distance each frame and stops early when a new drag
            // begins or the stick is within 0.01 of the centre.
            while (!_isDragging && Vector2.Distance(stick.anchoredPosition, Vector2.zero) >= 0.01f)
            {
                yield return 0;
                stick.anchoredPosition = Vector2.Lerp(stick.anchoredPosition, Vector2.zero, 0.1f);
            }

            // Snaps to exactly zero so GetAngle reports the idle value, unless a new drag holds it.
            if (!_isDragging)
                stick.anchoredPosition = Vector2.zero;
        }

        /// <summary>
        /// Within -1 to 1 while the stick is clamped to the current radius; the same holds for
        /// GetY.
        /// </summary>
        public float GetX()
        {
            return stick.anchoredPosition.x / _radius;
        }

        public float GetY()
        {
            return stick.anchoredPosition.y / _radius;
        }

        public float GetMagnitude()
        {
            return stick.anchoredPosition.magnitude / _radius;
        }

        /// <summary>
        /// Degrees from straight up, from -180 to 180, so the idle value 181 cannot be mistaken for
        /// a direction.
        /// </summary>
        public float GetAngle()
        {
            if (stick.anchoredPosition != Vector2.zero)
                return Vector2.SignedAngle(Vector2.up, stick.anchoredPosition);
            else
                return 181; //Return an unused value.
        }

        public void OnPause()
        {
            _isPaused = true;
            // Halts any return-to-centre motion, leaving the stick where it is until OnContinue.
            StopAllCoroutines();
        }

        public void OnContinue()
        {
            _isPaused = false;
            StartCoroutine(MoveBack());
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            _isDragging = false;
            StartCoroutine(MoveBack());
        }
    }
}
