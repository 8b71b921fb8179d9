/*
 * A water tile on the background layer, 10 by 10 at the origin until its placer changes both.
 */
using GameEngine;

namespace PupperPirates
{
    class SeaBackground : GameObject
    {
        public SeaBackground()
        {
            animation.AddImage(Resources.GetImage("water.png"));
            renderer.Layer = Layers.Background;
            transform.Position = Vector.Zero;
            transform.Size = new Vector(10.0f, 10.0f);
        }
    }
}
