/*
 * A lazily created singleton spawner. Once the player ship's total upgrade level exceeds 3, it
 * spawns an EnemyShip at random intervals at a random angle around the player. The spawn distance
 * is the camera's larger dimension plus a margin. It keeps the spawned ships so DeleteEnemyShips
 * can remove them all and restart the initial delay.
 */
using GameEngine;
using System;
using System.Collections.Generic;

namespace PupperPirates
{
    internal class EnemySpawner : GameObject
    {
        private static EnemySpawner i = null;

        public static EnemySpawner I
        {
            get
            {
                if (i == null)
                {
                    i = new EnemySpawner();
                }

                return i;
            }
        }

        private List<EnemyShip> spawnedEnemies;

        private float minSpawnDelay;
        private float maxSpawnDelay;

        private float minInitialSpawnDelay;
        private float maxInitialSpawnDelay;
        private float nextSpawnTime;

        private float spawnMargin;

        private EnemySpawner()
        {
            spawnedEnemies = new List<EnemyShip>();
            minSpawnDelay = 15;
            maxSpawnDelay = 35;

            minInitialSpawnDelay = 10;
            maxInitialSpawnDelay = 15;

            spawnMargin = 5;
            // This first deadline is set at construction. If the player passes upgrade level 3
            // after it has elapsed, a ship spawns on the next Update.
            nextSpawnTime = Engine.TotalTime + Rng.NextFloat(minInitialSpawnDelay, maxInitialSpawnDelay);
        }

        public override void Update()
        {
            if (PlayerShip.TotalUpgradeLevel > 3)
            {
                if (Engine.TotalTime >= nextSpawnTime)
                {
                    // Rescheduled before spawning, so the next ship comes 15 to 35 seconds after
                    // this one.
                    nextSpawnTime = Engine.TotalTime + Rng.NextFloat(minSpawnDelay, maxSpawnDelay);

                    EnemyShip ship = new EnemyShip();

                    // Example: a camera 30 by 20 with margin 5 places the ship 35 units from the
                    // player.
                    float minDistance = Math.Max(Camera.Size.x, Camera.Size.y) + spawnMargin;

                    Vector randomDir = Vector.Right;
                    randomDir.Rotate(Rng.NextFloat(0, 360));

                    ship.transform.Position = PlayerShip.Position + randomDir * minDistance;

                    Engine.GetActiveScene().AddGameObject(ship);
                    spawnedEnemies.Add(ship);
                }
            }
        }

        public static void DeleteEnemyShips()
        {
            // Die removes each ship from its scenes. The list is cleared only after the loop,
            // because changing it inside foreach would throw.
            foreach (EnemyShip ship in I.spawnedEnemies)
            {
                ship.Die();
            }

            I.spawnedEnemies.Clear();
            I.nextSpawnTime = Engine.TotalTime + Rng.NextFloat(I.minInitialSpawnDelay, I.maxInitialSpawnDelay);
        }
    }
}
