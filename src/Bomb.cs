/*
 * An Ammo variant that explodes instead of damaging a single target. It keeps the base flight and
 * pause handling. On the first qualifying contact it plays its clip and damages every
 * AttackableItem within radius on the target layers. It then hides its sprite and trail, shows the
 * explosion effect and is destroyed two seconds later.
 */
using Welnolor.Stars;
using UnityEngine;

namespace Welnolor.Stars
{
    public class Bomb : Ammo
    {
        public float radius;
        public GameObject bombEff;
        public AudioClip clip;

        public override void Start()
        {
            base.Start();
            // The explosion effect stays hidden until a hit.
            bombEff.SetActive(false);
        }

        protected override void OnTriggerEnter2D(Collider2D col)
        {
            if (col.isTrigger)
                return;
            if (_isAlive){
                bool relate = false;
                foreach (var layer in layers){
                    if(col.gameObject.layer == LayerMask.NameToLayer(layer)){
                        relate = true;
                        break;
                    }
                }
                if(!col.gameObject.Equals(owner) & relate){
                    _isAlive = false;

                    var audio = GetComponent<AudioSource>();
                    audio.clip = clip;
                    audio.Play();

                    // The area damage has no owner check, so owner colliders on the target layers
                    // inside radius are hit as well.
                    var cols = Physics2D.OverlapCircleAll(transform.position, radius,LayerMask.GetMask(layers));
                    foreach (var c in cols){
                        var comp = c.GetComponent<AttackableItem>();
                        if(comp)
                        {
                            comp.ReduceHP(damage);
                        }
                    }
                    img.color = Color.clear;
                    transform.Find("Trail").gameObject.SetActive(false);
                    bombEff.SetActive(true);

                    StopAllCoroutines();
                    PauseManager.SafeDestory(_pauseID, gameObject, 2f);
                }
            }
        }

    }
}
