/*
 * Shared ship logic and the turret each ship carries. Spaceship.Awake records the turret's local
 * offset, and Start then detaches the turret under TurretParent. OnContinue starts energy
 * regeneration, equipment display upkeep and the virtual shoot, turn, movement and equipment
 * behaviours that subclasses override. ShipTurret holds the current weapon, turns toward requested
 * angles at the weapon's rotateSpeed, spawns ammo at its head point and destroys itself once its
 * owner is gone.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Welnolor.Stars
{
    public class ShipTurret : MonoBehaviour
    {
        protected float rotateSpeed;

        public Transform owner;
        public Spaceship spaceship;

        public Vector3 head;

        public SpriteRenderer display;

        private Weapon _weapon;

        private bool _isPlayer;

        private int _pauseID;

        private AudioSource audioSource;

        void Start()
        {
            _isPlayer = owner.CompareTag("Player");

            audioSource = GetComponent<AudioSource>();
        }

        void Update()
        {
            // The turret is not a child of the ship, so it has to remove itself when the owner
            // transform is destroyed.
            if (!owner)
            {
                Destroy(gameObject);
            }
        }

        public void SetWeapon(Weapon weapon)
        {
            _weapon = weapon;

            // A null weapon blanks the sprite and leaves the previous rotateSpeed in place.
            if (weapon == null)
            {
                display.sprite = null;
                return;
            }

            display.sprite = weapon.turretImg;
            rotateSpeed = weapon.rotateSpeed;
        }

        public Weapon GetWeapon()
        {
            return _weapon;
        }

        public void CreateAmmo(GameObject ammo)
        {
            Ammo temp = Instantiate(ammo, GetHeadPos(), transform.rotation).GetComponent<Ammo>();
            temp.owner = owner.gameObject;

            // Checks the prefab's component; laser ammo is moved to the world origin after
            // spawning.
            if (ammo.GetComponent<Ammo>() is LaserAmmo)
            {
                temp.transform.position = new Vector3(0, 0, 0);
            }

            audioSource.clip = _weapon.sound;
            audioSource.Play();
        }

        public void Fire()
        {
            // Skips firing while a reloadable weapon is reloading, and the null-conditional covers
            // a turret with no weapon.
            if (_weapon is IReloadable reloadable && reloadable.GetReloading())
                return;

            _weapon?.OnUse();
        }

        /// <summary>
        /// d is a signed angle, and negatives are mapped into 0..360 to match eulerAngles.z. Within
        /// 1 degree it stops; otherwise it steps rotateSpeed times deltaTime degrees the short way
        /// round. Example: current 350 and target 10 give a difference of 340, which is at least
        /// 180, so it turns positive and wraps past 0. Current 10 and target 350 give -20, with
        /// angle minus current 340, so it turns negative.
        /// </summary>
        public void TurnToAngle(float d)
        {
            float angle = d < 0 ? d + 360 : d;
            float current = transform.eulerAngles.z;

            if (Mathf.Abs(current - angle) < 1 ) return;

            if (current - angle >= 180) transform.Rotate(0, 0, rotateSpeed * Time.deltaTime);
            else if (current - angle < 180 && current - angle >= 0) transform.Rotate(0, 0, -rotateSpeed * Time.deltaTime);
            else if (current - angle < 0)
            {
                if (angle - current >= 180) transform.Rotate(0, 0, -rotateSpeed * Time.deltaTime);
                else if (angle - current < 180 && angle - current >= 0) transform.Rotate(0, 0, rotateSpeed * Time.deltaTime);
            }
        }

        public Vector3 GetHeadPos()
        {
            if (this != null)
                return transform.TransformPoint(head);

            return Vector3.zero;
        }

        public Vector3 GetDirection()
        {
            return transform.TransformDirection(Vector3.up);
        }

        /// <summary>
        /// Laser range is its fixed distance. Other ammo covers speed times lifetime, so speed 20
        /// with lifeTime 2 gives 40 units.
        /// </summary>
        public float GetRange()
        {
            Ammo ammo = _weapon.ammo.GetComponent<Ammo>();

            if (ammo is LaserAmmo laser)
                return laser.distance;

            return ammo.speed * ammo.lifeTime;
        }
    }

    public class Spaceship : AttackableItem
    {
        public float moveSpeed;
        public float rotateSpeed;

        public float energy;
        public float maxEnergy;
        public float energyRegainTime;

        public ShipTurret turret;
        public Equipment[] equipments;
        public int equipmentCount;

        protected Vector3 turretLocation;

        protected virtual void Awake()
        {
            // Read while the turret is still a child, before Start reparents it.
            if (turret)
                turretLocation = turret.transform.localPosition;
        }

        protected override void Start()
        {
            base.Start();

            // Sized by equipmentCount; Player fills its slots only after calling this.
            equipments = new Equipment[equipmentCount];

            if (turret)
                turret.transform.parent = TurretParent.current;
        }

        public float GetEnergy()
        {
            return energy;
        }

        public virtual float GetPercentEnergy()
        {
            return energy / maxEnergy;
        }

        public void SetEnergy(float amount)
        {
            energy = amount;
        }

        /// <summary>
        /// Adds one energy each time the counter reaches energyRegainTime, and the frame that adds
        /// energy does not advance the counter. For example, energyRegainTime 0.5 at 60 fps gives
        /// one point about every 31 frames. Energy is capped at maxEnergy.
        /// </summary>
        IEnumerator RegainEnergy()
        {
            float energyRegainCounter = 0;

            while (hp > 0)
            {
                yield return 0;

                if (energyRegainCounter >= energyRegainTime)
                {
                    energy++;
                    energyRegainCounter = 0;
                }
                else
                    energyRegainCounter += Time.deltaTime;

                if (energy > maxEnergy)
                    energy = maxEnergy;
            }
        }

        protected override IEnumerator CheckDeath()
        {
            while (hp > 0)
                yield return 0;

            StopAllCoroutines();

            img.sprite = destoryImg;
            ani.Play("Spaceship_Destory");
            transform.Find("Lock").gameObject.SetActive(false);
            transform.Find("Mark")?.gameObject.SetActive(false);
            transform.Find("Effects")?.gameObject.SetActive(false);
            GetComponent<Collider2D>().enabled = false;
            // The turret is a separate object, so it is destroyed explicitly.
            Destroy(turret?.gameObject);

            PauseManager.SafeDestory(pauseID, gameObject, ani["Spaceship_Destory"].length);
            gameObject.layer = 12;
        }

        protected virtual IEnumerator Movement()
        {
            yield return 0;
        }

        protected virtual IEnumerator ShootBehavior()
        {
            yield return 0;
        }

        protected virtual IEnumerator TurnBehavior()
        {
            yield return 0;
        }


        IEnumerator KeepEffectsInPlace()
        {
            while (hp > 0)
            {
                yield return 0;
                for (int i = 0; i < equipments.Length; i++)
                {
                    if (equipments[i] != null)
                        equipments[i].KeepDisplay();
                }
            }
        }

        /// <summary>
        /// Feeds each frame's time into OnReload until the item reports it is done; callers yield
        /// on this to wait out a reload.
        /// </summary>
        public IEnumerator ReloadItem(IReloadable item)
        {
            while (item.GetReloading())
            {
                yield return 0;
                item.OnReload(Time.deltaTime);
            }
        }

        protected virtual IEnumerator EquipmentBehavior() { yield return 0; }

        public override void OnContinue()
        {
            base.OnContinue();
            // Behaviour loops start here rather than in Start, and each one runs while hp is above
            // zero.
            StartCoroutine(RegainEnergy());
            StartCoroutine(KeepEffectsInPlace());
            StartCoroutine(ShootBehavior());
            StartCoroutine(TurnBehavior());
            StartCoroutine(Movement());
            StartCoroutine(EquipmentBehavior());
        }

        public void MakeToast(string text)
        {
            Toast toast = Instantiate(Global.toast.gameObject, Global.toastManager.transform).GetComponent<Toast>();
            toast.MakeText(text);
        }

        /// <summary>
        /// Lerp's t is rotateSpeed clamped to 0..1, so each call covers that fraction of the
        /// remaining turn, counted per call rather than per second. The locker is kept unrotated.
        /// </summary>
        public void RotateTo(float angle)
        {
            transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.AngleAxis(angle, Vector3.forward), rotateSpeed);

            if (locker)
            {
                locker.transform.rotation = Quaternion.identity;
            }
        }

    }
}
