/*
 * Places a solid 3 by 3 potion shop building on the background object layer, with a rectangular
 * collider matching its size.
 */
using GameEngine;

namespace PupperPirates
{
    class PotionShop : GameObject
    {
        public PotionShop()
        {
            animation.AddImage(Resources.GetImage("Island/House6.png"));
            renderer.Layer = Layers.BackgroundObject;
            transform.Size = new Vector(3, 3);

            physics.enabled = true;
            physics.showPhysicsBox = false;
            physics.isSolid = true;

            physics.collisionBoxes = new Shape[]
            {
                new Rect(transform, Vector.Zero, transform.Size)
            };
        }
    }
}
