/*
 * A projectile that flies along its local up axis and damages the first matching collider it
 * enters. Start registers with PauseManager, schedules destruction after lifeTime, tilts by a
 * random scatter angle and starts Movement. OnPause stops that coroutine and OnContinue restarts
 * it. A hit clears _isAlive so later triggers are ignored. It then swaps in the effect sprite and
 * reschedules destruction, under the same pause ID, for the end of the destroy animation.
 */
using System.Collections;
using System.Collections.Generic;
using Welnolor.Stars;
using UnityEngine;

namespace Welnolor.Stars
{
    public class Ammo : MonoBehaviour, IPauseable {

        public GameObject owner;
        public SpriteRenderer img;
        public Sprite effect;
        public Animation ani;
        public float speed;
        public float damage;
        public float scatter;
        public float lifeTime;
        public float shakeSize;
        /// <summary>
        /// Layer names that count as targets; they are turned into layer indices on every trigger.
        /// </summary>
        public string[] layers;

        protected bool _isAlive = true;
        protected int _pauseID;

        public virtual void OnContinue()
        {
            StartCoroutine(Movement());
        }

        public virtual void OnPause()
        {
            StopAllCoroutines();
        }

        public virtual void Start()
        {
            _pauseID = PauseManager.Register(this);
            PauseManager.SafeDestory(_pauseID, gameObject, lifeTime);
            // A scatter of 5 gives a heading anywhere from -5 to +5 degrees around the spawn
            // rotation.
            transform.Rotate(Vector3.forward, Random.Range(-scatter, scatter));
            StartCoroutine(Movement());
        }

        protected IEnumerator Movement()
        {
            while (gameObject != null){
                yield return 0;
                // Moves speed units per second along the rotated local up axis, one step per
                // frame.
                transform.Translate(new Vector3(0, speed,0) * Time.deltaTime,Space.Self);
            }
        }

        protected virtual void OnTriggerEnter2D(Collider2D col)
        {
            if (col.isTrigger) return;
            if (_isAlive){
                bool relate = false;
                foreach (var layer in layers){
                    if (col.gameObject.layer == LayerMask.NameToLayer(layer))
                    {
                        relate = true;
                        break;
                    }
                }
                if (relate && !col.gameObject.Equals(owner)){
                    _isAlive = false;
                    AttackableItem component = col.GetComponent<AttackableItem>();
                    if (component){
                        component.ReduceHP(damage);
                    }
                    img.sprite = effect;
                    img.color = Color.white;
                    ani.Play("Ammo_Destory");
                    StopAllCoroutines();
                    PauseManager.SafeDestory(_pauseID,gameObject,ani["Ammo_Destory"].length + 0.1f);
                }
            }
        }
    }
}
