/*
 * Base enemy that registers with EnemyManager, slides into the play area and then fights the
 * player. Enter starts a coroutine that lerps the ship to a point while canMove is false.
 * Movement, shooting and turret turning all wait for canMove and a target. FindTarget assigns the
 * player as target only within 50 units. Because OnPause stops every coroutine, OnContinue
 * restarts FindTarget and, if an entry was interrupted, restarts the entry using the stored
 * destination.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Welnolor.Stars
{
    /// <summary>
    /// 敌机的基类
    /// </summary>
    public class Enemy : Spaceship
    {
        /// <summary>
        /// Cleared while entering, which blocks Movement and ShootBehavior until the entry
        /// finishes.
        /// </summary>
        public bool canMove = true;
        [HideInInspector]
        public Transform target;

        /// <summary>
        /// Set when an entry reaches its destination; an entry that finished is not restarted on
        /// resume.
        /// </summary>
        private bool warped;
        /// <summary>
        /// Set by each Enter overload; with warped and paused it decides whether OnContinue
        /// restarts the entry.
        /// </summary>
        private bool startWarp;
        /// <summary>
        /// Destination of the last Enter call, kept so a paused entry can be restarted.
        /// </summary>
        private Vector2 warpLoc;
        private bool paused;

        protected override void Start()
        {
            base.Start();
            transform.tag = "Shootable";
            // Paired with the Remove call in OnDestroy.
            EnemyManager.current.Add(this);
        }

        public override void OnPause()
        {
            base.OnPause();
            // Pausing stops the entry coroutine; OnContinue restarts it unless entry has finished.
            paused = true;
        }

        public override void OnContinue()
        {
            base.OnContinue();
            // FindTarget is started here rather than in Start, so it runs on the first start and
            // again after every pause.
            StartCoroutine(FindTarget());
            if (paused && !warped && startWarp)
                StartCoroutine(_Enter(warpLoc.x, warpLoc.y));
            paused = false;
        }

        /// <summary>
        /// 是否拥有追踪目标
        /// </summary>
        public bool HasTarget()
        {
            return target != null;
        }

        /// <summary>
        /// 获取追踪目标的Spaceship组件
        /// </summary>
        public Spaceship GetTargetShip()
        {
            return target.GetComponent<Spaceship>();
        }

        /// <summary>
        /// 使敌机缓慢移动至场景内部
        /// </summary>
        public void Enter(float x, float y)
        {
            StartCoroutine(_Enter(x, y));
            warpLoc = new Vector2(x, y);
            startWarp = true;
        }
        /// <summary>
        /// 使敌机缓慢移动至场景内部
        /// </summary>
        public void Enter(Vector2 location)
        {
            StartCoroutine(_Enter(location.x, location.y));
            warpLoc = new Vector2(location.x, location.y);
            startWarp = true;
        }

        /// <summary>
        /// 使敌机缓慢移动至场景内部
        /// </summary>
        public void Enter(Vector2 location, float wait)
        {
            StartCoroutine(_Enter(location.x, location.y, wait));
            warpLoc = location;
            startWarp = true;
        }

        /// <summary>
        /// Each frame the ship covers 10% of the remaining distance: 20 units away becomes 18, then
        /// 16.2. Under 1 unit it snaps to the point, so the exact-equality loop condition can end.
        /// </summary>
        protected IEnumerator _Enter(float x, float y)
        {
            Vector3 temp = new Vector3(x, y, 0);
            canMove = false;
            while (!transform.position.Equals(temp))
            {
                transform.position = Vector3.Lerp(transform.position, temp, 0.1f);
                yield return 0;

                if (Vector2.Distance(transform.position, temp) < 1f)
                {
                    transform.position = temp;
                }

            }
            // A short pause after arriving before movement and shooting are enabled.
            yield return new WaitForSeconds(0.1f);
            canMove = true;
            warped = true;
        }

        protected IEnumerator _Enter(float x, float y, float wait)
        {
            Vector3 temp = new Vector3(x, y, 0);
            canMove = false;
            // Holds canMove false during the wait, so the ship stays idle off-screen until it
            // starts moving.
            yield return new WaitForSeconds(wait);
            while (!transform.position.Equals(temp))
            {
                transform.position = Vector3.Lerp(transform.position, temp, 0.1f);
                yield return 0;

                if (Vector2.Distance(transform.position, temp) < 1f)
                {
                    transform.position = temp;
                }

            }
            yield return new WaitForSeconds(0.1f);
            canMove = true;
            warped = true;
        }

        protected virtual void OnDestroy()
        {
            EnemyManager.current.Remove(this);
        }

        /// <summary>
        /// Starts after a random 0 or 1 second delay (the integer overload excludes the maximum).
        /// The ship then flies forward and steers to keep a ring about 4 units from the target.
        /// Beyond 4.1 it turns toward the target, under 3.9 it turns away, and in between it turns
        /// perpendicular, which makes it circle.
        /// </summary>
        protected override IEnumerator Movement()
        {
            yield return new WaitForSeconds(Random.Range(0, 2));
            while (hp > 0)
            {
                yield return 0;
                if (canMove && HasTarget())
                {
                    transform.Translate(0, moveSpeed * Time.deltaTime, 0, Space.Self);
                    if (turret)
                        turret.transform.position = transform.TransformPoint(turretLocation);


                    //环型Boss的走A
                    float angle;
                    Vector3 temp = target.position - transform.position;
                    angle = Vector2.SignedAngle(Vector2.up, target.position - transform.position);
                    if (temp.magnitude > 4.1f)
                    {
                        RotateTo(angle);
                    }
                    else if (temp.magnitude < 3.9f)
                    {
                        RotateTo(angle + 180);
                    }
                    else
                    {
                        RotateTo(angle + 90);
                    }
                }
            }
        }

        protected override IEnumerator ShootBehavior()
        {
            if (!turret) yield break;

            while (hp > 0)
            {
                if (!turret) yield break;
                yield return 0;
                if (canMove && HasTarget() && target != null)
                {
                    // Fires only when the target is within the weapon's range.
                    if (Vector3.Distance(transform.position, target.position) < turret.GetRange())
                    {
                        turret?.Fire();
                    }
                    IReloadable reloader = (turret.GetWeapon() as IReloadable);

                    if (reloader != null && reloader.GetReloading())
                    {
                        // Waits for the reload coroutine to finish, so no firing happens during a
                        // reload.
                        yield return StartCoroutine(ReloadItem(reloader));
                    }
                }
            }
            // Runs after death ends the loop, removing the turret with the ship.
            Destroy(turret?.gameObject);
        }

        protected virtual IEnumerator FindTarget()
        {
            yield return 0;
            Transform playerShip = Player.current.transform;
            while (hp > 0)
            {
                // The target is re-evaluated each frame and dropped once the player is more than
                // 50 units away.
                if (Vector3.Distance(playerShip.position, transform.position) <= 50f)
                {
                    target = playerShip;
                }
                else
                {
                    target = null;
                }
                yield return 0;
            }
        }

        protected override IEnumerator TurnBehavior()
        {
            while (hp > 0)
            {
                yield return 0;
                if (HasTarget() && target != null)
                {
                    turret?.TurnToAngle(Vector2.SignedAngle(Vector2.up, target.position - turret.transform.position));
                }
            }
        }
    }
}
