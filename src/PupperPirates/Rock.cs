/*
 * Creates a solid rock obstacle of the given size. Its circular collider has a radius of half its
 * width, for example 0.75 for a 1.5-unit rock.
 */
using GameEngine;

namespace PupperPirates
{
    class Rock : GameObject
    {
        public Rock(Vector size)
        {
            renderer.Layer = Layers.BackgroundObject;
            animation.AddImage(Resources.GetImage("Objects/rock 1.png"));

            transform.Size = size;
            physics.enabled = true;
            physics.isSolid = true;
            physics.showPhysicsBox = false;
            physics.collisionBoxes = new Shape[]
            {
                new Circle(transform, Vector.Zero, size.x / 2)
            };
        }
    }
}
