/*
 * Represents an island on the sea that, when used, switches the game to its own generated scene.
 * The constructor sets up the sea sprite's collider and calls GenerateIslandContent. That method
 * builds the island scene and fills it by island type: hub buildings and NPCs, the boss with
 * chests, or random enemies, rocks and one treasure chest. It then adds the player dog, a
 * background and a docked boat. EnterIsland records the island in a static field that the boat
 * later uses to call ExitIsland, which returns the player to the sea scene. The name lists,
 * sprites and taken names are static and shared by every island.
 */
using GameEngine;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace PupperPirates
{
    class Island : GameObject, IUsable
    {
        IslandType islandType;

        /// <summary>
        /// Shared by all islands. Index 0 is the hub sprite, 1 is the boss sprite, and indices from
        /// 2 up are used for normal islands.
        /// </summary>
        static List<Image> seaSceneIslandSprites;

        static List<string> nameAdjectives;
        static List<string> nameNouns;
        string name;
        /// <summary>
        /// This label is added to the sea scene, not the island scene. Update moves it above the
        /// island and changes its text.
        /// </summary>
        UIText UIName;

        Scene islandScene;

        /// <summary>
        /// Holds the island class of the current island the player is on
        /// </summary>
        static Island islandPlayerIsOn;

        /// <summary>
        /// The docked boat inside the island scene. EnterIsland places the player dog above it, and
        /// using it leaves the island.
        /// </summary>
        GameObject fakeIslandShip;
        /// <summary>
        /// Set only for normal islands, where it ends up holding the chest that was placed.
        /// </summary>
        GameObject treasureChest;

        Vector islandSize;

        /// <summary>
        /// Static, so generated names stay unique across every island built during the run.
        /// </summary>
        static List<string> alreadyTakenNames;

        public string Name { get { return name; } }
        public Scene IslandScene { get { return islandScene; } }
        public static Island IslandPlayerIsOn { get { return islandPlayerIsOn; } }
        public GameObject TreasureChest { get { return treasureChest; } }
        public GameObject FakeIslandShip { get { return fakeIslandShip; } }

        public Island(IslandType islandType = IslandType.Normal)
        {
            this.islandType = islandType;

            //Create list if null
            if (alreadyTakenNames == null)
                alreadyTakenNames = new List<string>();

            //Create list if null
            if (seaSceneIslandSprites == null)
            {
                seaSceneIslandSprites = new List<Image>();
                seaSceneIslandSprites.Add(GameEngine.Resources.GetImage("Island/hub.png"));
                seaSceneIslandSprites.Add(GameEngine.Resources.GetImage("Island/boss.png"));
                seaSceneIslandSprites.Add(GameEngine.Resources.GetImage("Island/empty.png"));
            }

            //Create lists if null
            if (nameAdjectives == null)
            {
                nameAdjectives = new List<string>() { "Black", "Gold", "Dead", "Legendary", "Lawless", "Silver", "Old", "Bay of the", "Broken", "Buried", "Salty", "Cave of the", "Windy", "Ashy", "Sunken", "Notorious", "Trapped" };
                nameNouns = new List<string>() { "Palm", "Banana", "Skull", "Monkey", "Cat", "Marauder", "Gunpowder", "Cave", "Bay", "Skeleton", "Shark", "Demon", "Privateer", "Devil", "Bone", "Ship", "Bandit" };
            }

            //Set size and layer
            transform.Size = Vector.One * 5;
            renderer.Layer = Layers.Object;

            //Physics
            physics.enabled = true;
            physics.isSolid = true;

            //Collisions
            physics.collisionBoxes = new Shape[]
            {
                new Rect(transform, Vector.Zero, transform.Size),
            };

            physics.showPhysicsBox = false;

            //Generate the island the scene the player will go to when they interact with this island
            GenerateIslandContent();
        }

        /// <summary>
        /// Sets the players active scene to be this islands scene
        /// </summary>
        private void EnterIsland()
        {
            //Prevents entering the boss island before it is available
            if (islandType == IslandType.Boss && Quest.TargetIsland != this)
            {
                // Update shows the refusal text while Engine.TotalTime is below this value, so the
                // message lasts four seconds.
                hideNotReadyMessageTime = Engine.TotalTime + 4;
                return;
            }

            // The island view is zoomed closer than the sea; ExitIsland sets the height back to
            // 30.
            Camera.Height = 20;

            // Must be set on entry, because IslandShip.Use reaches this island through
            // IslandPlayerIsOn to leave it.
            islandPlayerIsOn = this;

            Engine.SetActiveScene(islandScene);

            LevelGenerator.I.UnvisitedIslands.Remove(this);

            // Puts the player one boat height above the docked boat's position.
            PlayerDog.I.transform.Position = fakeIslandShip.transform.Position + Vector.Up * fakeIslandShip.transform.Size.y;

            //Playing sound
            Audio.StopAllSounds(SoundType.Music);
            if (islandType == IslandType.Boss)
            {
                audio.Play("bossSound", SoundType.Music, true, 0.1f);
            }
            else if (islandType == IslandType.Hub)
            {
                // Visiting the hub restores full health and raises potions to at least one,
                // leaving larger counts unchanged.
                PlayerDog.CurrentPotionCount = System.Math.Max(1, PlayerDog.CurrentPotionCount);
                PlayerDog.CurrentHealth = PlayerDog.MaxHealth;
                audio.Play("hubSound", SoundType.Music, true, 0.1f);
            }
            else
            {
                audio.Play("islandSound", SoundType.Music, true, 0.1f);
            }
        }

        /// <summary>
        /// Sets the the players active scene to the sea scene
        /// </summary>
        public void ExitIsland()
        {
            Camera.Height = 30;

            // The ship is stopped and placed below the island's centre, half the island's size
            // plus one ship height down, facing rotation 0.
            PlayerShip.I.physics.SetVelocity(Vector.Zero);
            PlayerShip.I.transform.Position = transform.Position + Vector.Down * transform.Size / 2 + Vector.Down * PlayerShip.I.transform.Size.y;
            PlayerShip.I.transform.rotation = 0;

            Engine.SetActiveScene(GameWorld.seaScene);
        }

        public void GenerateIslandContent()
        {
            // Each call replaces the scene this island points to, so a fresh layout is rolled.
            islandScene = new Scene();

            GameWorld.AddUIToIsland(islandScene);

            fakeIslandShip = new IslandShip();

            IslandBackground islandBackground = null;

            //Hub island
            if (islandType == IslandType.Hub)
            {
                name = "Main Hub";
                animation.AddImage(seaSceneIslandSprites[0]); 
                islandSize = new Vector(50, 40);
                islandBackground = new IslandBackground(islandSize, islandType);

                ShopHouse shopHouse = new ShopHouse();
                ShipShopHouse shipShopHouse = new ShipShopHouse();
                ShipShopHouse shipShopHouse2 = new ShipShopHouse();
                SaveHouse saveHouse = new SaveHouse();
                PotionShop potionShop = new PotionShop();
                PotionShop potionShop2 = new PotionShop();

                NPCQuestGiver npcQuestGiver = new NPCQuestGiver(islandScene);
                NPCGameSave npcGameSave = new NPCGameSave(islandScene);
                NPCShopOwner npcShopOwner = new NPCShopOwner(islandScene);
                NPCShipUpgrade npcShipUpgrade = new NPCShipUpgrade(islandScene);

                // Hub positions are offsets from islandSize.y / 2, which is 20 here, so the shop
                // house sits at y = -10.
                shopHouse.transform.Position = new Vector(-5,  islandSize.y / 2 - 30);
                shipShopHouse.transform.Position = new Vector(6, islandSize.y / 2 - 30);
                saveHouse.transform.Position = new Vector(12, islandSize.y / 2 - 23);
                shipShopHouse2.transform.Position = new Vector(-12, islandSize.y / 2 - 22);

                potionShop.transform.Position = new Vector(-6, islandSize.y / 2 - 15);
                potionShop2.transform.Position = new Vector(-3, islandSize.y / 2 - 14);

                npcQuestGiver.transform.Position = new Vector(-7, islandSize.y / 2 - 18);
                npcGameSave.transform.Position = new Vector(9, islandSize.y / 2 - 15.25f);
                npcShopOwner.transform.Position = new Vector(5, islandSize.y / 2 - 23);
                npcShipUpgrade.transform.Position = new Vector(-5, islandSize.y / 2 - 23);

                islandScene.AddGameObject(shopHouse);
                islandScene.AddGameObject(shipShopHouse);
                islandScene.AddGameObject(shipShopHouse2);
                islandScene.AddGameObject(saveHouse);
                islandScene.AddGameObject(potionShop);
                islandScene.AddGameObject(potionShop2);
                islandScene.AddGameObject(npcQuestGiver);
                islandScene.AddGameObject(npcGameSave);
                islandScene.AddGameObject(npcShopOwner);
                IslandScene.AddGameObject(npcShipUpgrade);
            }
            //Boss island
            else if (islandType == IslandType.Boss)
            {
                name = "Boss Island";
                animation.AddImage(seaSceneIslandSprites[1]);
                islandSize = new Vector(30, 30);
                islandBackground = new IslandBackground(islandSize, islandType);

                // Once the boss is dead, the boss island gets only its background, the docked boat
                // and the player.
                if(!Boss.Dead)
                {
                    Boss boss = new Boss();
                    islandScene.AddGameObject(boss);

                    for (int i = 0; i < 6; i++)
                    {
                        TreasureChest chest = new TreasureChest(this);
                        // A padding of 5 narrows the y range only for x within 2 of the centre;
                        // see GetRandomPositionOnIsland.
                        chest.transform.Position = GetRandomPositionOnIsland(5);
                        islandScene.AddGameObject(chest);
                    }
                }
            }
            //Normal island
            else
            {
                int minSize = 30;
                int maxSize = 75;
                float minRockSize = 1;
                float maxRockSize = 2;
                int enemySpacing = 250;
                int rockSpacing = 75;

                name = GetRandomName();
                animation.AddImage(seaSceneIslandSprites[Rng.NextInt(2, seaSceneIslandSprites.Count)]);
                // Each side is rolled separately, starting at 30.
                islandSize = new Vector(Rng.NextInt(minSize, maxSize), Rng.NextInt(minSize, maxSize));
                islandBackground = new IslandBackground(islandSize);

                // Enemy and rock counts come from the background's area. For example, a 40 by 50
                // island gives 2000 / 250 = 8 enemies and 2000 / 75 = 26 rocks after truncation.
                List<GameObject> spawnedItems = new List<GameObject>();

                //Add enemies
                for (int i = 0; i < (int)((islandBackground.transform.Size.x * islandBackground.transform.Size.y) / enemySpacing); i++)
                {
                    Enemy enemy = new Enemy();
                    enemy.transform.Position = GetRandomPositionOnIsland(25);
                    islandScene.AddGameObject(enemy);

                    //Add to a list so none of the other item spawn on top of this enemy
                    spawnedItems.Add(enemy);
                }

                //Add rocks
                for (int i = 0; i < (int)((islandBackground.transform.Size.x * islandBackground.transform.Size.y) / rockSpacing); i++)
                {
                    Rock rock = new Rock(Vector.One * Rng.NextFloat(minRockSize, maxRockSize));
                    rock.transform.Position = GetRandomPositionOnIsland(10);
                    islandScene.AddGameObject(rock);

                    //Add to a list so none of the other item spawn on top of this rock
                    spawnedItems.Add(rock);
                }

                //Add treasure
                for (int i = 0; i < 1000; i++)
                {
                    //Small ship padding to ensure the treasure spawns without any other objects filling the space

                    treasureChest = new TreasureChest(this);
                    // Up to 1000 candidate chests are made in turn, each at a new random spot. A
                    // new chest object is built on every try, and only the accepted one joins the
                    // scene.
                    treasureChest.transform.Position = GetRandomPositionOnIsland(25);

                    //Check each
                    bool tooClose = false;
                    foreach (GameObject g in spawnedItems)
                    {
                        // A squared distance under 16 means the spot lies within 4 units of an
                        // enemy or rock.
                        if (Vector.DistanceSqr(g.transform.Position, treasureChest.transform.Position) < 16)
                        {
                            tooClose = true;
                            break;
                        }
                    }

                    //If the space is empty enough, set that as the position of the treasure
                    if (!tooClose || i + 1 >= 1000)
                    {
                        // A spot is accepted when it is clear, or on the 1000th try regardless, so
                        // a normal island always gets exactly one chest.
                        islandScene.AddGameObject(treasureChest);
                        break;
                    }
                }
            }

            // Docks the boat half the background's height down from the island centre.
            fakeIslandShip.transform.Position = Vector.Down * islandBackground.transform.Size.y / 2;
            fakeIslandShip.physics.collisionBoxes = new Shape[]
            {
                new Rect(fakeIslandShip.transform, Vector.Zero, fakeIslandShip.transform.Size)
            };


            // The single PlayerDog.I object is added to every island scene that is generated.
            islandScene.AddGameObject(PlayerDog.I);
            islandScene.AddGameObject(islandBackground);
            islandScene.AddGameObject(fakeIslandShip);

            //UI
            UIName = new UIText(name, 16, Vector.Zero);
            UIName.format.Alignment = StringAlignment.Center;
            UIName.format.LineAlignment = StringAlignment.Center;
            UIName.Layer = UILayers.World;
            GameWorld.seaScene.AddUI(UIName);
        }

        /// <summary>
        /// Gets a valid random positon for an object to be placed on the island
        /// </summary>
        /// <returns>A position within the bounds of the island</returns>
        private Vector GetRandomPositionOnIsland(int shipPadding)
        {
            //Keep objects away from the edge of the island
            const float islandBorderPadding = 3;

            //First get random x position
            float x = Rng.NextFloat(-islandSize.x / 2 + islandBorderPadding, islandSize.x / 2 - islandBorderPadding);

            //Next get random y position
                //Keep track of if the point lands near the ship dock or not
            float y = System.Math.Abs(x) < shipPadding / 2 ? Rng.NextFloat(-islandSize.y / 2 + islandBorderPadding, islandSize.y / 2 - islandBorderPadding - shipPadding) : Rng.NextFloat(-islandSize.y / 2 + islandBorderPadding, islandSize.y / 2 - islandBorderPadding);
            // x stays 3 units inside the edges. When |x| is below shipPadding / 2, which uses
            // integer division so 25 gives 12, the upper end of the y range is shortened by
            // shipPadding. For a 40 by 40 island with padding 25, x lies in [-17, 17]; y lies in
            // [-17, -8] when |x| < 12, and in [-17, 17] otherwise.
            return new Vector(x, y);
        }

        public float GetUseDistance()
        {
            // The island can be used from its width plus two units away, which is 7 for the 5-unit
            // sea sprite.
            return transform.Size.x + 2;
        }

        float hideNotReadyMessageTime;
        public override void Update()
        {
            // Keeps the label one unit above the island's top edge in screen space, following the
            // camera each frame.
            UIName.position = Camera.WorldPosToScreen(transform.Position + Vector.Up * transform.Size.y / 2 + Vector.Up);

            if(hideNotReadyMessageTime > Engine.TotalTime)
            {
                // The boss island refuses entry whenever it is not the quest target. After the
                // boss dies, it shows this waiting notice instead of the strength warning.
                if(Boss.Dead == true)
                {
                    UIName.text = name + Environment.NewLine + "The cats are doing some cleanup" + Environment.NewLine + "Thank you for your patience.";
                }
                else
                {
                    UIName.text = name + Environment.NewLine + "You are not strong enough yet";
                }
            }
            else
            {
                UIName.text = name;
            }
            
        }

        /// <summary>
        /// Makes a random 2 word name for the island
        /// </summary>
        private string GetRandomName()
        {
            string randomName;

            bool reroll = true;

            // After ten clashing rolls, "New " is added to the front until the name is free. For
            // example, the result is "New New Salty Shark Island" if both shorter forms are taken.
            // The lists give 17 by 17 = 289 base names.
            int maxTries = 10;

            do
            {
                reroll = false;
                maxTries--;
                randomName = nameAdjectives[Rng.NextInt(0, nameAdjectives.Count)] + " " + nameNouns[Rng.NextInt(0, nameNouns.Count)] + " Island";
                if(alreadyTakenNames.Contains(randomName))
                {
                    reroll = true;
                    if(maxTries == 0)
                    {
                        while(alreadyTakenNames.Contains(randomName))
                        {
                            randomName = "New " + randomName;
                        }
                        reroll = false;
                    }
                }
            } while (reroll);
            
            // Recorded so that later islands avoid this name.
            alreadyTakenNames.Add(randomName);

            return randomName;
        }

        public void Use()
        {
            // The IUsable entry point; all entry rules live in EnterIsland.
            EnterIsland();
        }
    }
}
