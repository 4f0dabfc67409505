/*
 * Controls the player's ship. Start restores health, energy, weapons, the weapon choice and
 * equipment from Global, falling back to the starting item types, then plays an entry sequence
 * before enabling movement. After OnContinue, coroutines steer from the move stick, fire from the
 * shoot button and aim the turret at the target _FindTarget picks every half second. Save writes
 * the state back into Global. In Global, -1 means no stored hp, energy or weapon choice, null
 * means no stored item array, and 0 means no stored item code.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Welnolor.Stars
{
    public class Player : Spaceship
    {
        public static Player current;

        public FloatText floatText;

        public ItemType[] startings;

        [HideInInspector] public bool cameraTrack = true;

        [HideInInspector] public bool moveable;

        [HideInInspector] public bool warpable;

        [HideInInspector] public bool isWarping;

        [HideInInspector] public bool isEditingEquipment;

        [HideInInspector] private float _money;

        private int _weaponCode;

        private Weapon[] _weapons = new Weapon[3];

        private ItemFrame weaponFrame;
        private ShootButton shootBtn;
        private JoyStick moveStick;
        private Animation canvasAni;

        private WarpButton warpButton;

        private Transform enemy;

        protected override void Awake()
        {
            // current is set in Awake so other components can read Player.current in their Start,
            // and physics stays off until Start runs.
            current = this;
            GetComponent<Rigidbody2D>().simulated = false;
        }

        protected override void Start()
        {
            gameObject.SetActive(true);
            GetComponent<Rigidbody2D>().simulated = true;
            for (int i = 0; i < transform.childCount; i++)
            {
                // Activates each direct child, including the Mark and Effects objects that
                // CheckDeath hides.
                transform.GetChild(i).gameObject.SetActive(true);
            }

            weaponFrame = WeaponSwicher.current;
            shootBtn = ShootButton.current;
            moveStick = MoveStick.current;
            canvasAni = MainUI.GetAnimation();
            warpButton = WarpButton.current;
            // base.Start creates an empty equipment array and moves the turret under TurretParent,
            // so it has to run before equipment is loaded below; otherwise the loaded array would
            // be overwritten.
            base.Start();

            // 读取状态
            if (Global.hp != -1) hp = Global.hp;
            if (Global.energy != -1) energy = Global.energy;

            // 读取武器
            if (Global.weapons == null)
            {
                // Rebuilt from item codes: a nonzero code in Global.iweapons creates that item,
                // and 0 falls back to startings[0] or startings[1].
                _weapons = new Weapon[2];

                if (Global.iweapons[0] != 0)
                    _weapons[0] = (Weapon)Item.GetItem(Global.iweapons[0], this);
                else
                    _weapons[0] = (Weapon)Item.GetItem(startings[0], this);

                if (Global.iweapons[1] != 0)
                    _weapons[1] = (Weapon)Item.GetItem(Global.iweapons[1], this);
                else
                    _weapons[1] = (Weapon)Item.GetItem(startings[1], this);
            }
            else
            {
                // Reuses the stored Weapon objects and rebinds them to this ship as owner.
                _weapons = Global.weapons;
                foreach (Weapon weapon in _weapons)
                    weapon.SetOwner(this);
            }

            // 读取武器选择
            if (Global.weaponCode == -1)
                SetWeaponCode(0);
            else
                SetWeaponCode(Global.weaponCode);

            // 读取装备
            if (Global.equipments == null)
            {
                // Same scheme as the weapons, with startings[2] and startings[3] as the fallbacks.
                equipments = new Equipment[2];

                if (Global.iequipments[0] != 0)
                    equipments[0] = (Equipment)Item.GetItem(Global.iequipments[0], this);
                else
                    equipments[0] = (Equipment)Item.GetItem(startings[2], this);

                if (Global.iequipments[1] != 0)
                    equipments[1] = (Equipment)Item.GetItem(Global.iequipments[1], this);
                else
                    equipments[1] = (Equipment)Item.GetItem(startings[3], this);

            }
            else
            {
                equipments = Global.equipments;
                foreach (Equipment equipment in equipments)
                    equipment.SetOwner(this);
            }

            moveable = false;
            cameraTrack = false;
            MainUI.current.HideAll();

            // Debug mode swaps in fixed weapons and 10000 hp and skips the initial Save, so Global
            // is not overwritten with the debug state.
            if (Global.isDebugMode)
            {
                _weapons[0] = (Weapon)Item.GetItem(ItemType.Bomber2, this);
                _weapons[1] = (Weapon)Item.GetItem(ItemType.L2, this);
                maxHp = 10000;
                hp = 10000;
            }
            else
                Save();

            StartCoroutine(Enter());
        }

        /// <summary>
        /// Entry sequence: wait one second, play Player_Enter, wait its length plus 0.1 seconds,
        /// then return control and camera follow and fade the canvas in.
        /// </summary>
        IEnumerator Enter()
        {
            yield return new WaitForSeconds(1f);

            ani.Play("Player_Enter");
            yield return new WaitForSeconds(ani["Player_Enter"].length + .1f);

            moveable = true;
            cameraTrack = true;

            canvasAni.Play("Canva_FadeIn");
        }

        protected override IEnumerator Movement()
        {
            // moveMul scales speed. A held stick raises it by 1 per second up to 1, and a released
            // stick lowers it by 2 per second down to 0. So full speed takes one second, and
            // stopping from full speed takes half a second.
            float moveMul = 0;
            while (hp > 0)
            {
                yield return 0;
                if (moveable)
                {
                    if (moveStick.GetValue() >= .1f)
                    {
                        moveMul += Time.deltaTime;
                        if (moveMul > 1) moveMul = 1;
                    }
                    else
                    {
                        moveMul -= Time.deltaTime * 2;
                        if (moveMul < 0) moveMul = 0;
                    }

                    // The ship moves along its own up axis. The turret sits under TurretParent
                    // rather than the ship, so each frame it is placed at turretLocation in the
                    // ship's local space.
                    transform.Translate(0, moveSpeed * moveMul * Time.deltaTime, 0, Space.Self);
                    turret.transform.position = transform.TransformPoint(turretLocation);

                    // Heading only changes while the stick is off centre, so releasing the stick
                    // keeps the last heading.
                    if (moveStick.GetValue() != 0)
                        RotateTo(moveStick.GetRawAngle());
                }
            }
        }

        IEnumerator UpdateInfo()
        {
            while (hp > 0)
            {
                yield return 0;
            }
        }

        public override void OnContinue()
        {
            base.OnContinue();
            StartCoroutine(UpdateInfo());
            StartCoroutine(_FindTarget());
        }

        protected override IEnumerator CheckDeath()
        {
            // The normal sprite is kept so it can be put back after the destroy sprite.
            Sprite temp = img.sprite;

            while (hp > 0)
                yield return 0;

            StopAllCoroutines();

            img.sprite = destoryImg;
            transform.Find("Mark").gameObject.SetActive(false);
            transform.Find("Effects").gameObject.SetActive(false);
            GetComponent<CircleCollider2D>().enabled = false;
            ani.Play("Spaceship_Destory");
            turret.gameObject.SetActive(false);

            yield return new WaitForSeconds(ani["Spaceship_Destory"].length);

            // 将飞船恢复原状
            img.sprite = temp;
            gameObject.SetActive(false);
        }

        protected override IEnumerator ShootBehavior()
        {
            while (hp > 0)
            {
                yield return 0;

                // 射击
                if (shootBtn.isClicked)
                {
                    turret.Fire();
                }

                // 重装弹药
                if (turret.GetWeapon() is IReloadable && ((IReloadable)turret.GetWeapon()).GetReloading())
                {
                    IReloadable reloadable = (IReloadable)turret.GetWeapon();
                    // Waiting on ReloadItem pauses this whole loop, firing included, until the
                    // weapon stops reporting that it is reloading.
                    yield return StartCoroutine(ReloadItem(reloadable));
                }
            }

            Destroy(turret.gameObject);
        }

        protected override IEnumerator TurnBehavior()
        {
            while (hp > 0)
            {
                yield return 0;
                // 炮台
                if (enemy != null)
                    turret.TurnToAngle(Vector2.SignedAngle(Vector2.up, enemy.position - turret.transform.position));
                else
                    turret.TurnToAngle(transform.eulerAngles.z);

                if (enemy != null)
                    EnemyInfoPanel.SetTarget(enemy.GetComponent<AttackableItem>());
            }
        }

        /// <summary>
        /// Retargets every half second. With no target in range, the minimap arrow points at the
        /// first active enemy instead.
        /// </summary>
        IEnumerator _FindTarget()
        {
            while (hp > 0)
            {
                yield return new WaitForSeconds(.5f);
                enemy = FindTarget();

                if (!enemy)
                {
                    if (EnemyManager.current.activeEnemys.Count != 0)
                        MinimapArrow.SetTarget(EnemyManager.current.activeEnemys[0].transform);
                }
                else
                {
                    EnemyInfoPanel.SetTarget(enemy.GetComponent<AttackableItem>());
                    MinimapArrow.SetTarget(enemy.transform);

                    // The overlap tests colliders, so a target whose collider reaches inside 50
                    // units can have its centre farther out. Such a target is dropped and the info
                    // panel cleared, while the minimap arrow keeps pointing at it.
                    if (Vector3.Distance(transform.position, enemy.position) > 50)
                    {
                        enemy = null;
                        EnemyInfoPanel.SetTarget(null);
                    }
                }
            }
        }

        /// <summary>
        /// From colliders on the Main layer within 50 units, returns the nearest one not tagged
        /// Asteroid if there is one, otherwise the nearest asteroid. A non-asteroid always replaces
        /// an asteroid pick. A closer candidate replaces the pick unless it would swap a
        /// non-asteroid for an asteroid. On equal distance the earlier collider stays.
        /// </summary>
        Transform FindTarget()
        {
            Collider2D[] tars = Physics2D.OverlapCircleAll(transform.position, 50, LayerMask.GetMask("Main"));
            if (tars.Length == 0) return null;

            if (tars.Length == 1) return tars[0].transform;

            Transform temp = tars[0].transform;

            foreach (Collider2D col in tars)
            {
                if (Vector3.Distance(transform.position, col.transform.position) < Vector3.Distance(transform.position, temp.position))
                {
                    if ((col.CompareTag("Asteroid") && temp.CompareTag("Asteroid")) ||
                        (!col.CompareTag("Asteroid") && temp.CompareTag("Asteroid")) ||
                        (!col.CompareTag("Asteroid") && !temp.CompareTag("Asteroid")))
                        temp = col.transform;
                }

                if (!col.CompareTag("Asteroid") && temp.CompareTag("Asteroid")) temp = col.transform;
            }

            return temp;
        }

        public int GetWeaponCode()
        {
            return _weaponCode;
        }

        public Weapon GetWeapon(int index)
        {
            return _weapons[index];
        }

        /// <summary>
        /// code must be a valid index into _weapons; the turret, the weapon frame and the floating
        /// name all follow the new choice.
        /// </summary>
        public void SetWeaponCode(int code)
        {
            _weaponCode = code;
            turret.SetWeapon(_weapons[_weaponCode]);
            weaponFrame.SetItem(turret.GetWeapon());
            floatText.ShowText(_weapons[code].Hname, 1);
        }

        public void Save()
        {
            Global.hp = hp;
            Global.energy = energy;

            // ClearStatue runs on each item first. The arrays then go into Global by reference, so
            // later slot changes also show up there.
            foreach (Weapon weapon in _weapons)
                weapon.ClearStatue();

            Global.weapons = _weapons;
            Global.weaponCode = _weaponCode;

            foreach (Equipment equipment in equipments)
                equipment.ClearStatue();

            Global.equipments = equipments;
        }

        public void OnEnableWarp()
        {
            warpable = true;
            warpButton.Show();
        }

        public void OnDisableWarp()
        {
            warpable = false;
            warpButton.Hide();
        }

        /// <summary>
        /// Only replaces the slot; the turret keeps the old weapon until SetWeaponCode selects that
        /// index again.
        /// </summary>
        public void SetWeapon(Weapon weapon, int index)
        {
            _weapons[index] = weapon;
        }
    }
}
