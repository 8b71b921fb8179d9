/*
 * Provides the ground of an island scene, using a separate picture for the hub, drawn on the
 * background layer at the island's size. Its solid collider is an InverseRect of that same size
 * rather than a plain Rect.
 */
using GameEngine;

namespace PupperPirates
{
    class IslandBackground : GameObject
    {
        public IslandBackground(Vector size, IslandType islandType = IslandType.Normal)
        {
            if(islandType == IslandType.Hub)// hub island
            {
                animation.AddImage("Island/mainHubBackground.png");
            }
            else //all other islands
            {
                animation.AddImage("Island/background.png");
            }

            renderer.Layer = Layers.Background;
            transform.Size = size;

            physics.enabled = true;
            physics.isSolid = true;
            physics.showPhysicsBox = false;
            physics.collisionBoxes = new Shape[]
            {
                new InverseRect(transform, Vector.Zero, transform.Size)
            };
        }
    }
}
