/*
 * Builds the sea lazily as a grid of 75-unit cells. Each time the player's ship enters a new cell,
 * Update fills the 3 by 3 block around it. Each new cell gets a water tile, a randomly placed
 * normal island (except the cell at the origin) and up to 25 rocks. generatedCells stops any cell
 * being built twice, and every frame only spawned islands and rocks within 35 units of the ship
 * keep physics and rendering on.
 */
using GameEngine;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PupperPirates
{
    class LevelGenerator : GameObject
    {
        static LevelGenerator i;

        HashSet<Vector> generatedCells;
        List<Island> islands;
        int cellSize = 75;

        /// <summary>
        /// Starts at a position no cell can have, so the first Update always sees a change and
        /// generates the cells around the ship.
        /// </summary>
        Vector lastCell = Vector.One * int.MaxValue;
        int spawnBuffer = 2;

        public List<Island> Islands { get { return islands; } }
        public List<Island> UnvisitedIslands { get { return unvisitedIslands; } }
        public static LevelGenerator I { get { return i; } }

        List<GameObject> spawnedObjects;
        List<Island> unvisitedIslands;

        public LevelGenerator()
        {
            i = this;
            islands = new List<Island>();
            generatedCells = new HashSet<Vector>();
            unvisitedIslands = new List<Island>();
            spawnedObjects = new List<GameObject>();
        }

        public void GenerateHubIsland()
        {
            Island island = new Island(IslandType.Hub);
            islands.Add(island);
            GameWorld.seaScene.AddGameObject(island);
        }

        public void GenerateBossIsland()
        {
            Island island = new Island(IslandType.Boss);
            islands.Add(island);
            // Placed at half a cell on each axis. It is not added to unvisitedIslands or
            // spawnedObjects, so GetRandomIsland never picks it and UpdateActive never disables
            // it.
            island.transform.Position = Vector.One * cellSize / 2;
            GameWorld.seaScene.AddGameObject(island);
            Update();
        }

        public override void Update()
        {
            Vector cell = GetCellThePlayerIsIn();
            if(lastCell != cell)
            {
                // Rounds an odd buffer down to even (3 becomes 2) so the loops are symmetric. With
                // 2 they run from -1 to 1 on each axis, giving 9 cells.
                spawnBuffer -= spawnBuffer % 2;
                for (int x = -spawnBuffer / 2; x <= spawnBuffer / 2; x++)
                {
                    for (int y = -spawnBuffer / 2; y <= spawnBuffer / 2; y++)
                    {
                        GenerateIsland(cell + Vector.Up * cellSize * y + Vector.Right * cellSize * x);
                    }
                }
            }
            lastCell = cell;
            UpdateActive();
        }

        private void UpdateActive()
        {
            foreach(GameObject o in spawnedObjects)
            {
                // Compares squared distances, so no square root is needed; 35 * 35 = 1225.
                bool isNear = Vector.DistanceSqr(o.transform.Position, PlayerShip.Position) <= 35 * 35;
                o.physics.enabled = o.renderer.enabled = isNear;
            }
        }

        Vector GetCellThePlayerIsIn()
        {
            return GetCellPositionIsIn(PlayerShip.Position);
        }

        Vector GetCellPositionIsIn(Vector position)
        {
            // Snaps each coordinate to the nearest multiple of cellSize. For example, x = 100
            // gives 1.33, rounded to 1, so 75, and x = -40 gives -75. Math.Round sends halves to
            // even, so 112.5 maps to 150.
            Vector rounded = new Vector((float)Math.Round(position.x / cellSize) * cellSize, (float)Math.Round(position.y / cellSize) * cellSize);
            return new Vector(rounded.x - (rounded.x % cellSize), rounded.y - (rounded.y % cellSize));
        }

        void GenerateIsland(Vector cellPosition)
        {
            if (generatedCells.Contains(cellPosition))
                return;
            generatedCells.Add(cellPosition);

            SeaBackground sea = new SeaBackground();
            // One unit larger than the cell spacing, so neighbouring tiles overlap by a unit.
            sea.transform.Size = Vector.One * cellSize + Vector.One;
            sea.transform.Position = cellPosition;
            sea.renderer.Layer = Layers.Background;
            GameWorld.seaScene.AddGameObject(sea);

            Island island = null;
            if (cellPosition != Vector.Zero)
            {
                island = new Island(IslandType.Normal);
                // The offset is between -0.5 and 0.5 times the cell's free width (cellSize minus
                // island width), keeping the island inside its cell.
                island.transform.Position = cellPosition + new Vector(-0.5f + Rng.NextFloat(0, 1), -0.5f + Rng.NextFloat(0, 1)) * (cellSize - island.transform.Size.x);
                GameWorld.seaScene.AddGameObject(island);
                islands.Add(island);
                unvisitedIslands.Add(island);
                spawnedObjects.Add(island);
            }

            // 75 * 75 / 225 = 25 placement attempts. A rock touching the cell's island is dropped,
            // so a cell can end with fewer.
            for (int i = 0; i < cellSize * cellSize / 225; i++)
            {
                Rock rock = new Rock(Vector.One * Rng.NextFloat(2f, 5f));
                rock.transform.Position = cellPosition + new Vector(-0.5f + Rng.NextFloat(0, 1), -0.5f + Rng.NextFloat(0, 1)) * (cellSize - rock.transform.Size.x);
                if (island == null || Physics.CollidersTouching(Vector.Zero, rock, island) == null)
                {
                    GameWorld.seaScene.AddGameObject(rock);
                    spawnedObjects.Add(rock);
                }
            }
        }

        public Island GetRandomIsland()
        {
            // The list holds only normal islands, so any of them may be picked.
            return unvisitedIslands[Rng.NextInt(0, unvisitedIslands.Count)];
        }
    }
}
