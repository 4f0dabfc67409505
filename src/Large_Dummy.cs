/*
 * Multi-turret boss enemy that periodically spawns minions. Awake records each turret's local
 * offset, and Start arms each turret with its configured weapon and moves the turrets under
 * TurretParent.current. Because they are no longer children, TurnBehavior puts each turret back at
 * its recorded offset every frame, and CheckDeath destroys them explicitly. Each turret fires from
 * its own ShootBehavior2 coroutine, while SpawnBehavior instantiates a random prefab from spawns
 * every spawnTime seconds until death.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Welnolor.Stars
{
    public class Large_Dummy : Dummy, IMutiWeapon
    {
        public ShipTurret[] turrets;
        public ItemType[] weapons;
        public GameObject[] spawns;
        public float spawnTime;
        public Vector3 spawnPos;

        /// <summary>
        /// Fixed at five slots, which bounds the number of turrets Awake can record.
        /// </summary>
        private Vector3[] turretLocations = new Vector3[5];

        protected override void Awake()
        {
            // Offsets are taken here, before Start reparents the turrets, so they stay relative to
            // this ship.
            for (int i = 0; i < turrets.Length; i++)
            {
                turretLocations[i] = turrets[i].transform.localPosition;
            }
        }

        protected override void Start()
        {
            StartCoroutine(SpawnBehavior());
            // Indices 0 to 4 are set directly, so both weapons and turrets need at least five
            // entries.
            SetTWeapon(0, weapons[0]);
            SetTWeapon(1, weapons[1]);
            SetTWeapon(2, weapons[2]);
            SetTWeapon(3, weapons[3]);
            SetTWeapon(4, weapons[4]);
            foreach (var item in turrets)
            {
                // After this the turrets no longer follow the ship automatically; TurnBehavior
                // repositions them.
                item.transform.parent = TurretParent.current;
            }
            for (int i = 0; i < turrets.Length; i++)
            {
                StartCoroutine(ShootBehavior2(i));
            }
            base.Start();
        }

        /// <summary>
        /// Unlike the base ShootBehavior, this fires every frame with no range check. It sets the
        /// target to the player at once, and FindTarget later updates it by distance.
        /// </summary>
        private IEnumerator ShootBehavior2(int index)
        {
            var t = turrets[index];
            target = Player.current.transform;
            while (hp > 0)
            {
                yield return 0;
                if (canMove && HasTarget() && target != null)
                {
                    t.Fire();
                    IReloadable reloader = (t.GetWeapon() as IReloadable);

                    if (reloader != null && reloader.GetReloading())
                    {
                        yield return StartCoroutine(ReloadItem(reloader));
                    }
                }
            }
            // The turret is hidden on death; CheckDeath also destroys it.
            t.gameObject.SetActive(false);
        }

        protected override IEnumerator TurnBehavior()
        {
            while (hp > 0)
            {
                yield return 0;
                for (int i = 0; i < turrets.Length; i++)
                {
                    if (HasTarget() && target != null)
                        turrets[i].TurnToAngle(Vector2.SignedAngle(Vector2.up, target.position - turrets[i].transform.position));
                    // Runs every frame even without a target, so the detached turrets stay on the
                    // ship.
                    turrets[i].transform.position = transform.TransformPoint(turretLocations[i]);
                }
            }
        }

        protected override IEnumerator CheckDeath()
        {
            while (hp > 0)
            {
                yield return 0;
            }
            StopAllCoroutines();
            img.sprite = destoryImg;
            ani.Play("Spaceship_Destory");
            transform.Find("Lock").gameObject.SetActive(false);
            transform.Find("Mark")?.gameObject.SetActive(false);
            transform.Find("Effects")?.gameObject.SetActive(false);
            GetComponent<Collider2D>().enabled = false;
            PauseManager.SafeDestory(pauseID, gameObject, ani["Spaceship_Destory"].length);
            // The turrets were reparented away, so they must be destroyed here or they would
            // outlive the ship.
            foreach (var item in turrets)
            {

                Destroy(item.gameObject);
            }
            gameObject.layer = 12;
        }

        private IEnumerator SpawnBehavior()
        {
            while (hp > 0)
            {
                yield return new WaitForSeconds(spawnTime);
                // Random.Range with ints returns 0 to spawns.Length - 1, so every prefab can be
                // chosen; Mathf.Floor leaves the value unchanged.
                Instantiate(spawns[(int)Mathf.Floor(Random.Range(0, spawns.Length))], transform.TransformPoint(spawnPos), Quaternion.identity);
            }
        }

        public ShipTurret[] GetTurrets()
        {
            return turrets;
        }

        /// <summary>
        /// Points the turret field at this turret while the weapon is created, since weapon
        /// constructors read ship.turret. It is cleared again afterward so the base logic does not
        /// drive it.
        /// </summary>
        public void SetTWeapon(int index, ItemType weapon)
        {
            turret = turrets[index];
            turrets[index].SetWeapon(Item.GetItem(weapon, this) as Weapon);
            turret = null;
        }
    }
}
