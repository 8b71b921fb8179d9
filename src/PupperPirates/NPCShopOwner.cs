using GameEngine;

namespace PupperPirates
{
    /// <summary>
    /// The merchant NPC: it has a sprite, solid two-circle collision and a 90-degree rotation, and
    /// using it opens the shop.
    /// </summary>
    class NPCShopOwner : NPC, IUsable
    {
        public NPCShopOwner(Scene scene) : base(scene)
        {
            animation.AddImage(Resources.GetImage("Characters/DOGNPC_Merrill.png"));

            renderer.Layer = Layers.ForgroundObject;

            transform.Size = new Vector(2.5f, 2.5f);
            transform.MatchAspectRatio(this.animation.CurrentImage.Size);
            transform.rotation = 90;

            physics.enabled = true;
            physics.isSolid = true;
            physics.showPhysicsBox = false;
            physics.collisionBoxes = new Shape[]
            {
                new Circle(transform, Vector.Left * 0.1f, 0.55f),
                new Circle(transform, Vector.Right * 0.2f, 0.55f),
            };

            name = "Merrill the Merchant";
        }

        public void Use()
        {
            UIShop.Open();
        }

        public float GetUseDistance()
        {
            // The use distance grows with sprite width: at a width of 2.5 it is 1.25 + 2.2 = 3.45.
            return transform.Size.x / 2 + 2.2f;
        }
    }
}
