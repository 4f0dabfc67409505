/*
 * Base for placed structures, giving subclasses a virtual Start to override and chain through
 * base.Start().
 */
using UnityEngine;

namespace Welnolor.Stars
{
    public class Structure : MonoBehaviour
    {
        protected virtual void Start() { }
    }
}
