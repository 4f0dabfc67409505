/*
 * A beam that lasts lifeTime seconds instead of flying. Start skips the base Start, so there is no
 * scatter, no Movement and no timed destruction; it caches the owner's turret and runs Shoot. Each
 * frame, Shoot casts a ray from the turret head and ends the line and effect at the first
 * qualifying hit, applying damage scaled by frame time. When time runs out it fades the line over
 * 20 frames and destroys the object. OnContinue restarts Shoot, and cd keeps the remaining time
 * across pauses.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Welnolor.Stars
{
    public class LaserAmmo : Ammo
    {
        public float distance;
        public LineRenderer r;
        public GameObject laserEff;
        private int pauseID;
        private ShipTurret turret;

        public override void Start()
        {
            pauseID = PauseManager.Register(this);
            turret = owner.GetComponent<Spaceship>().turret;
            cd = lifeTime;
            StartCoroutine(Shoot());
        }

        private float cd;

        private IEnumerator Shoot()
        {
            while(cd > 0){
                yield return 0;
                if(!owner){
                    PauseManager.SafeDestory(pauseID, gameObject, 0);
                }
                // The beam is torn down once the turret is gone or its weapon is no longer a
                // Laser.
                if(!turret || !(turret.GetWeapon() is Laser)){
                    PauseManager.SafeDestory(pauseID, gameObject, 0);
                }
                RaycastHit2D[] hits;
                if(turret){
                    r.SetPosition(0,turret.GetHeadPos());
                    hits = Physics2D.RaycastAll(turret.GetHeadPos(), turret.GetDirection(), distance, LayerMask.GetMask(layers));
                } else {
                    hits = new RaycastHit2D[0];
                }
                bool hasHit = false;
                foreach (var item in hits)
                {
                    // Trigger colliders and the owner are skipped; the first remaining hit stops
                    // the beam.
                    if(item.collider.isTrigger || item.transform.gameObject.Equals(owner))
                        continue;

                    hasHit = true;
                    laserEff.SetActive(true);
                    laserEff.transform.position = item.point;
                    r.SetPosition(1,item.point);

                    var i = item.collider.GetComponent<AttackableItem>();
                    if(i is null){
                        break;
                    }
                    // Damage is per second: 30 at 60 frames per second takes 0.5 per frame.
                    i.ReduceHP(damage*Time.deltaTime);
                    break;
                }

                if(!hasHit){
                    laserEff.SetActive(false);
                    if(turret){
                        r.SetPosition(1,turret.transform.TransformPoint(new Vector3(0,1000,0)));
                    }
                }
                cd -= Time.deltaTime;
            }

            for (int i = 0; i < 20; i++)
            {
                var startColor = r.startColor;
                var endColor = r.endColor;
                // Twenty steps of 0.05 take a fully opaque line to alpha 0.
                startColor.a -= 0.05f;
                endColor.a -= 0.05f;
                r.startColor = startColor;
                r.endColor = endColor;
                if (!turret){
                    PauseManager.SafeDestory(pauseID, gameObject, 0);
                    yield break;
                }
                r.SetPosition(0, turret.GetHeadPos());
                yield return 0;
            }

            PauseManager.SafeDestory(pauseID, gameObject, 0);
        }

        public override void OnContinue()
        {
            StartCoroutine(Shoot());
        }

    }
}
