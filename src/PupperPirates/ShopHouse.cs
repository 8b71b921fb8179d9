/*
 * Places a solid 10 by 10 shop building on the background object layer, with a rectangular
 * collider the same size as the sprite.
 */
using GameEngine;

namespace PupperPirates
{
    class ShopHouse : GameObject
    {
        public ShopHouse()
        {
            animation.AddImage(Resources.GetImage("Island/House4.png"));
            renderer.Layer = Layers.BackgroundObject;
            transform.Size = new Vector(10, 10);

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
