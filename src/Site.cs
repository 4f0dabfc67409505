/*
 * Base for map sites: Start caches Player.current into player, and isFinished exposes the finished
 * flag that subclasses set when done.
 */
using Welnolor.Stars;
using UnityEngine;

namespace Welnolor.Stars
{
    public class Site : MonoBehaviour
    {
        public string hname;
        public SiteType type;
        protected bool finished = false;
        protected Player player;

        // Start is called before the first frame update
        protected virtual void Start()
        {
            player = Player.current;
        }

        public bool isFinished(){
            return this.finished;
        }

    }
}
