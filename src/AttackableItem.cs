/*
 * Gives a scene object health, a shield that absorbs damage and slowly regenerates, and a death
 * sequence, and ties them to the pause system. Start registers the object with PauseManager,
 * caches its components and child markers, then calls OnContinue to launch three coroutines:
 * shield regeneration, death polling and lock-icon polling. OnPause stops all of them and
 * OnContinue starts them again. ReduceHP is the only method here that takes damage through the
 * shield first. CheckDeath ends the loops once hp drops to 0 or below, and hands the object to
 * PauseManager for delayed destruction.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Welnolor.Stars
{
    /// <summary>
    /// 带有血量、护盾的游戏对象
    /// </summary>
    public class AttackableItem : MonoBehaviour, IPauseable
    {
        public string hname;
        public float hp;
        public float maxHp;
        public float shelter;
        public float maxShelter;
        public float shelterRegainTime;
        public Sprite destoryImg;

        [HideInInspector]
        public Animation ani;

        /// <summary>
        /// Key returned by PauseManager.Register; CheckDeath passes it to SafeDestory so the pause
        /// entry is removed with the object.
        /// </summary>
        protected int pauseID;
        protected GameObject shelterEff;
        protected Animation shelterAni;
        protected SpriteRenderer img;
        protected GameObject locker;

        protected virtual void Start()
        {
            // Registration happens before OnContinue, so pauseID is valid before any coroutine can
            // reach CheckDeath.
            pauseID = PauseManager.Register(this);
            ani = GetComponent<Animation>();
            img = GetComponent<SpriteRenderer>();
            // Only non-player objects look up the "Lock" child; CheckTarget exits early for
            // Player, so locker stays null there.
            if (!(this is Player))
            {
                locker = transform.Find("Lock").gameObject;
            }
            // The shield effect is optional and is looked up only when an "Effects" child exists.
            if (transform.Find("Effects") != null)
            {
                shelterEff = transform.Find("Effects").Find("ShelterEffect").gameObject;
                shelterAni = shelterEff.GetComponent<Animation>();
            }
            // OnContinue starts the coroutines, so the first start and each resume after a pause
            // go through the same path.
            OnContinue();
        }

        /// <summary>
        /// 获取当前血量
        /// </summary>
        public float GetHP()
        {
            return hp;
        }

        /// <summary>
        /// 获取当前血量百分比
        /// </summary>
        public virtual float GetPercentHP()
        {
            return hp / maxHp;
        }

        /// <summary>
        /// 设置目标的血量
        /// </summary>
        public void SetHp(float amount)
        {
            hp = amount;
            // Caps the value at maxHp; values at or below zero pass through unchanged, and
            // CheckDeath reacts to them.
            if (hp > maxHp)
            {
                hp = maxHp;
            }
        }

        /// <summary>
        /// 获取当前护盾值
        /// </summary>
        public float GetShelter()
        {
            return shelter;
        }

        /// <summary>
        /// 设置目标的护盾值
        /// </summary>
        public void SetShelter(float amount)
        {
            shelter = amount;
        }

        /// <summary>
        /// 获取当前护盾百分比
        /// </summary>
        /// <returns></returns>
        public virtual float GetPercentShelter()
        {
            // Returns 0 for objects with no shield capacity instead of dividing by zero.
            if (maxShelter == 0) return 0;
            return shelter / maxShelter;
        }

        /// <summary>
        /// 检查目标死亡状态，若目标血量为0等于小于0则激活死亡动画
        /// </summary>
        protected virtual IEnumerator CheckDeath()
        {
            // Polled once per frame until hp reaches 0 or below.
            while (hp > 0)
            {
                yield return 0;
            }
            // Stops regeneration, target polling and any subclass loops, so nothing keeps acting
            // on the dying object.
            StopAllCoroutines();
            img.sprite = destoryImg;
            ani.Play("Spaceship_Destory");
            transform.Find("Lock").gameObject.SetActive(false);
            transform.Find("Mark")?.gameObject.SetActive(false);
            transform.Find("Effects")?.gameObject.SetActive(false);
            GetComponent<Collider2D>().enabled = false;
            // Destruction is delayed by the length of the destroy animation, so the animation
            // finishes before the object is removed.
            PauseManager.SafeDestory(pauseID, gameObject, ani["Spaceship_Destory"].length);
            gameObject.layer = 12;
        }

        /// <summary>
        /// Adds 1 shield point each time the timer reaches shelterRegainTime, capped at maxShelter.
        /// For example, with shelterRegainTime 2 a point is added about every 2 seconds. The timer
        /// does not advance on the frame a point is added.
        /// </summary>
        private IEnumerator RegainShelter()
        {
            float timer = 0;
            while (hp > 0)
            {
                yield return 0;
                if (timer >= shelterRegainTime)
                {
                    shelter += 1;
                    if (shelter > maxShelter)
                    {
                        shelter = maxShelter;
                    }
                    timer = 0;
                }
                else
                {
                    timer += Time.deltaTime;
                }
            }
        }

        public virtual void OnContinue()
        {
            StartCoroutine(RegainShelter());
            StartCoroutine(CheckDeath());
            StartCoroutine(CheckTarget());
        }

        public virtual void OnPause()
        {
            StopAllCoroutines();
        }

        /// <summary>
        /// 减少该物体的血量
        /// </summary>
        public virtual void ReduceHP(float amount)
        {
            // Damage the shield can fully cover only lowers the shield and replays its animation.
            // Otherwise the remainder goes to hp: shelter 5 and amount 8 give hp -= 3 and shelter
            // 0.
            if (shelter >= amount)
            {
                shelter -= amount;
                shelterAni.Stop();
                shelterAni.Play("Shelter_Show");
                return;
            }
            hp -= amount - shelter;
            shelter = 0;
        }

        /// <summary>
        /// 检查自身是否被选中为目标，若是，则开启锁定图标
        /// </summary>
        private IEnumerator CheckTarget()
        {
            // Polls every 0.1 seconds and shows the lock icon only while EnemyInfoPanel reports
            // this object as the current target.
            if (this is Player) yield break;
            while (hp > 0)
            {
                yield return new WaitForSeconds(0.1f);
                locker.SetActive(EnemyInfoPanel.GetTarget() == this);
            }
        }

    }
}
