/*
 * Base for world structures the player can use. A collider on the Player layer entering the
 * trigger shows the shared InteractionButton and registers this structure, and leaving hides it
 * and clears the registration. Subclasses override OnInteract for their action.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Welnolor.Stars
{
    public class InteractiveStructure : Structure
    {
        public Sprite img;

        protected Player player;

        protected InteractionButton btn;

        public virtual void OnInteract() { }
        protected override void Start()
        {
            base.Start();
            btn = InteractionButton.current;
            player = Player.current;
            btn.img.sprite = img;
        }

        protected virtual void OnTriggerEnter2D(Collider2D other)
        {
            if (other.gameObject.layer != LayerMask.NameToLayer("Player")) return;
            btn.Show();
            btn.SetStructure(this);
        }

        protected virtual void OnTriggerExit2D(Collider2D other)
        {
            if (other.gameObject.layer != LayerMask.NameToLayer("Player")) return;
            btn.Hide();
            btn.SetStructure(null);
        }
    }
}
