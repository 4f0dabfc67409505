/*
 * A site that passes the destination scene name to its star gate.
 */
using UnityEngine;

namespace Welnolor.Stars
{
    public class StarGateSite : Site
    {
        public StarGate starGate;
        
        public void SetTargetScene(string target)
        {
            starGate.target = target;
        }
    }
}
