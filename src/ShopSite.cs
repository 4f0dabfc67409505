/*
 * Places count shops in a row, each selling a different entry of items in random order.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Welnolor.Stars
{
    [System.Serializable]
    public class ShopItem
    {
        public ItemType item;
        public float minMoney;
        public float maxMoney;
        [HideInInspector]
        public float money;
    }

    public class ShopSite : Site
    {
        public GameObject shop;
        public ShopItem[] items;
        public int count;
        public Vector3 startLocation;
        /// <summary>
        /// Horizontal gap between shops; startLocation itself is moved forward by it.
        /// </summary>
        public float devide;
        private List<int> list;

        protected override void Start()
        {
            list = new List<int>();
            for (int i = 0 ; i < count ; i ++){
                var s = Instantiate(shop, transform.position + startLocation, Quaternion.identity).GetComponent<Shop>();
                s.item = items[FindNumber()];
                startLocation += Vector3.right * devide;
            }
        }

        /// <summary>
        /// Draws from 0 to count - 1 and retries on used numbers, so each of the first count items
        /// is used once. With 3 of 4 used, each try succeeds 1 time in 4.
        /// </summary>
        int FindNumber(){
            int number = Random.Range(0,count);
            if(list.Contains(number)){
                return FindNumber();
            } else {
                list.Add(number);
                return number;
            }
        }

    }
}
