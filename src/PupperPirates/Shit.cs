/*
 * Drops a sprite at the player dog's position and adds itself to the active scene on construction.
 */
using GameEngine;

namespace PupperPirates
{
    class Shit : GameObject
    {
        public Shit()
        {
            animation.AddImage("shit.png");
            transform.Position = PlayerDog.Position;
            Engine.GetActiveScene().AddGameObject(this);
        }
    }
}
