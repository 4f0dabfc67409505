/*
 * Drives one scripted play-through on the engine host. It registers the scenes, loads the main
 * menu and triggers its scene change, then waits through LoadScene until the battle scene's player
 * can move. It opens the warp list, warps to the first pad whose site is a combat site and holds
 * the shoot button for up to 180 seconds. It stops early when that site is finished or the
 * player's hp reaches zero, and takes the loot box only after a clear.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Welnolor.Stars.Example
{
    /// <summary>
    /// Plays the engine's part: loads the menu, presses start, and in the battle warps to a combat
    /// site and holds fire, printing a status line each second.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            // Register has to run first, because Load and the later scene changes look up the
            // builders and Resources entries that it adds.
            Scenes.Register();
            Host.Load("MainMenu");
            Host.Step();
            Console.WriteLine($"menu: saved money {Global.money}, weapons {Global.iweapons[0]}/{Global.iweapons[1]}");
            // The menu's SceneChanger has "Spawn" as its target (see Scenes.MainMenu), so the run
            // is expected to pass through LoadScene before reaching it.
            GameObject.Find("SceneChanger").GetComponent<SceneChanger>().Change();
            Host.RunUntil(() => Host.ActiveScene == "LoadScene", 5);
            Console.WriteLine("scene: " + Host.ActiveScene);
            Host.RunUntil(() => Host.ActiveScene == "Spawn", 30);
            Console.WriteLine($"scene: {Host.ActiveScene} after {Host.Seconds:F1} s");
            // Warping is possible only once the player exists and can move; the second argument
            // caps the wait, as with the 5 and 30 above.
            Host.RunUntil(() => Player.current && Player.current.moveable, 10);

            // One empty PointerEventData serves every simulated press and release below.
            var click = new PointerEventData();
            WarpButton.current.OnPointerClick(click);
            Host.Step();
            var container = WarpList.current.container;
            CombatSite target = null;
            WarpToButton pad = null;
            // Each child of the container holds a WarpToButton. Every pad title is printed, but
            // only the first pad whose site is a CombatSite is kept.
            for (int i = 0; i < container.childCount; i++)
            {
                var button = container.GetChild(i).GetComponent<WarpToButton>();
                Console.WriteLine("warp pad: " + button.pad.title.text);
                if (target == null && button.pad.GetSite() is CombatSite site)
                {
                    target = site;
                    pad = button;
                }
            }
            pad.OnPointerClick(click);
            // Pointer down only sets HButton.isClicked, so fire is held until the matching
            // OnPointerUp after the loop.
            ShootButton.current.OnPointerDown(click);

            string outcome = "3 minutes passed";
            float start = Host.Seconds;
            // Each pass advances one second of game time, so at most 180 passes run, and outcome
            // keeps its default if neither break happens.
            while (Host.Seconds - start < 180)
            {
                Host.Run(1);
                var p = Player.current;
                // A ship built without a turret has no weapon, and the status line then prints an
                // empty name.
                var weapon = p.turret ? p.turret.GetWeapon() : null;
                Console.WriteLine($"{Host.Seconds,6:F0} s  {Host.ActiveScene}  hp {p.hp:F0}  shield {p.shelter:F0}  energy {p.energy:F0}  " +
                    $"weapon {weapon?.Hname}  enemies {EnemyManager.current.activeEnemys.Count}  money {Global.money}");
                if (target.isFinished())
                {
                    outcome = "site cleared";
                    break;
                }
                if (p.hp <= 0)
                {
                    outcome = "player destroyed";
                    break;
                }
            }
            ShootButton.current.OnPointerUp(click);
            Host.Run(1);
            // The interaction button is pressed only after a clear, to take the site's box.
            if (outcome == "site cleared")
            {
                InteractionButton.current.OnPointerClick(click);
                Host.Step();
                Console.WriteLine("loot box taken");
            }
            Console.WriteLine($"outcome: {outcome}; money {Global.money}; exceptions logged: {Host.Exceptions}");
            Host.Quit();
        }
    }
}
