using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using Welnolor.Stars.Example;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Welnolor.Stars.Tests
{
    /// <summary>
    /// A fresh engine, game state and save for each test, with the example's scenes registered.
    /// </summary>
    public abstract class GameTest
    {
        protected static readonly PointerEventData Tap = new PointerEventData();

        protected GameTest()
        {
            File.Delete(Host.SaveFile);
            Host.Reset();
            Random.InitState(7);
            Global.isDebugMode = false;
            Global.nextScene = null;
            Global.weaponCode = -1;
            Global.weapons = null;
            Global.equipments = null;
            Global.iweapons = new int[2];
            Global.iequipments = new int[2];
            Global.hp = Global.energy = -1;
            Global.money = 0;
            Global.change = null;
            Settings.volume_music = Settings.volume_effect = 0;
            EnemyInfoPanel.SetTarget(null);
            Scenes.Register();
        }

        /// <summary>Loads the battle with the given number of combat sites and waits for control.</summary>
        protected static Player Battle(int combatSites = 0)
        {
            Host.Load("Spawn");
            GameObject.Find("MapManager").GetComponent<MapManager>().combatSiteCount = combatSites;
            Assert.True(Host.RunUntil(() => Player.current && Player.current.moveable, 5));
            return Player.current;
        }

        protected static void Near(Vector3 expected, Vector3 actual, float tolerance) =>
            Assert.True(Vector3.Distance(expected, actual) <= tolerance, $"expected {expected}, got {actual}");

        /// <summary>A Ling that sits still at a place, neither moving nor firing.</summary>
        protected static Ling Still(Vector3 at)
        {
            var ling = Spawn<Ling>(Scenes.Ling(ItemType.RG1, 0), at);
            ling.canMove = false;
            return ling;
        }

        /// <summary>Puts an instance of a prefab-to-be into the scene at a place.</summary>
        protected static T Spawn<T>(GameObject go, Vector3 at)
        {
            go.transform.position = at;
            return go.GetComponent<T>();
        }
    }
}
