using GameEngine;
using System;

namespace PupperPirates
{
    static class Program
    {
        /// <summary>
        /// Names the sounds, builds the world on the hub island with the save loaded if there is
        /// one, then runs the engine's frames.
        /// </summary>
        [STAThread]
        static void Main()
        {
            new GameWorld();
            SaveManager.Load();
            Engine.Run();
        }
    }
}
