/*
 * Player ship at sea, one lazily created instance reached through I. Three upgrade levels, each
 * from 1 to 10, map linearly onto speed, cannon count and maximum health. Every change goes
 * through UpdateStats, which recomputes those stats, reapplies the speed mode and swaps the
 * sprite. Each frame input is read before the base Ship moves the hull, and Save and Load keep the
 * three levels and current health in a fixed order.
 */
using GameEngine;
using System.Windows.Forms;

namespace PupperPirates
{
    class PlayerShip : Ship, IBulletKillable, ISavable
    {
        static PlayerShip i;

        Keys[] speedUpKeys;
        Keys[] speedDownKeys;
        Keys[] turnClockwiseKeys;
        Keys[] turnCounterClockwiseKeys;
        Keys[] shootKeys;
        Keys[] useKeys;

        /// <summary>
        /// Each starts at 1 and the Upgrade methods stop at maxLevel, so the total runs from 3 to
        /// 30.
        /// </summary>
        int speedLevel;
        int cannonLevel;
        int healthLevel;
        public const int maxLevel = 10;

        public static PlayerShip I
        {
            get
            {
                if (i == null)
                {
                    new PlayerShip();
                }
                return i;
            }
        }

        //Static getters for the player's current and max health.
        public static float CurrentHealth => I.health;
        public static float MaxHealth => I.maxHealth;

        PlayerShip() : base()
        {
            i = this;
            renderer.Layer = Layers.Character;

            // Initialize Keys
            speedUpKeys = new Keys[] { Keys.W, Keys.Up };
            speedDownKeys = new Keys[] { Keys.S, Keys.Down };
            turnCounterClockwiseKeys = new Keys[] { Keys.A, Keys.Left };
            turnClockwiseKeys = new Keys[] { Keys.D, Keys.Right };
            shootKeys = new Keys[] { Keys.Space };
            useKeys = new Keys[] { Keys.E, Keys.Enter };

            // Add sprites
            animation.AddImage("Ships/playerBoat.png");
            animation.AddImage("Ships/playerShip.png");

            transform.MatchAspectRatio(animation.CurrentImage.Size);
            transform.Position = new Vector(0.5f, 0.5f);

            //Initialize base values
            cannonDamage = 20;
            turnspeed = 120;
            shootDelay = 1f;
            cannonCount = 0;
            accelerationSpeed = 5;
            cannonballSpeed = 10;
            cannonRange = 50;
            // baseSpeed is still unset here; UpdateStats reapplies this Medium mode once baseSpeed
            // is computed.
            ChangeSpeedMode(ShipSpeedMode.Medium);

            speedLevel = 1;
            healthLevel = 1;
            cannonLevel = 1;

            //Update the values with the base values
            UpdateStats();

            //Set the starting health
            health = maxHealth;
        }

        #region Getters
        public static int SpeedLevel => I.speedLevel;
        public static int HealthLevel => I.healthLevel;
        public static int CannonLevel => I.cannonLevel;
        public static int TotalUpgradeLevel => SpeedLevel + HealthLevel + CannonLevel;
        
        public static Vector Position => I.transform.Position;

        public static ShipSpeedMode CurrentSpeedMode => I.currentSpeedMode;

        /// <summary>
        /// 15 of a possible 30; from the starting 3 that takes 12 upgrades.
        /// </summary>
        public static bool CanEnterBossIsland => TotalUpgradeLevel >= 15;
        #endregion

        public override void Start()
        {
            // Stops other music and loops the sailing sound at volume 0.1.
            Audio.StopAllSounds(SoundType.Music);
            audio.Play("sailSound", SoundType.Music, true, 0.1f);
        }

        public static void UpgradeSpeed()
        {
            if (I.speedLevel >= maxLevel)
            {
                return;
            }
            I.speedLevel++;
            I.UpdateStats();
        }

        public static void UpgradeCannons()
        {
            if (I.cannonLevel >= maxLevel)
            {
                return;
            }
            I.cannonLevel++;
            I.UpdateStats();
        }

        public static void UpgradeHealth()
        {
            if (I.healthLevel >= maxLevel)
            {
                return;
            }
            I.healthLevel++;
            I.UpdateStats();
            // A health upgrade also refills health to the new maximum.
            Repair();
        }

        public void UpdateStats()
        {
            // Speed runs from 2.5 to 7.5 and health from 100 to 500 over levels 1 to 10. Cannons
            // are level minus 1, so at level 1 Shoot does nothing.
            I.baseSpeed = GetStat(I.speedLevel, 2.5f, 7.5f);
            I.cannonCount = I.cannonLevel - 1;
            I.maxHealth = GetStat(I.healthLevel, 100, 500);
            // Health is only lowered to fit a smaller max, never raised.
            if (I.maxHealth < I.health)
            {
                I.health = I.maxHealth;
            }
            // Reapplies the current mode so currentSpeed follows the new baseSpeed.
            ChangeSpeedMode(currentSpeedMode);
            UpdateSprite();
        }

        private void UpdateSprite()
        {
            // Once the total passes 3, the boat at index 0 and size 0.6 becomes the ship at index
            // 1 and size 1.
            transform.Size = Vector.One * (TotalUpgradeLevel > 3 ? 1 : 0.6f);
            animation.Index = TotalUpgradeLevel > 3 ? 1 : 0;
            transform.MatchAspectRatio(animation.CurrentImage.Size);
        }

        private static float GetStat(int upgradeValue, float minLevelValue, float maxLevelValue)
        {
            // Line through (1, min) and (maxLevel, max). For speed at level 4: slope = -5 / -9 ≈
            // 0.556, constant ≈ 1.944, result ≈ 4.17.
            float slope = (minLevelValue - maxLevelValue) / (1 - maxLevel);
            float constant = minLevelValue - (slope * 1);
            return (slope * upgradeValue) + constant;
        }

        public void CheckInput()
        {
            // Speed modes step once per key press, while turning acts on every frame a key is
            // held; counterclockwise wins if both turn keys are held.
            if (Input.KeyDown(speedUpKeys))
            {
                CycleSpeedMode(ShipSpeedModeDirection.Faster);
            }
            else if (Input.KeyDown(speedDownKeys))
            {
                CycleSpeedMode(ShipSpeedModeDirection.Slower);
            }

            if (Input.Key(turnCounterClockwiseKeys))
            {
                Turn(TurnDirection.CounterClockWise);
            }
            else if (Input.Key(turnClockwiseKeys))
            {
                Turn(TurnDirection.Clockwise);
            }

            if (Input.KeyDown(shootKeys) || Input.MouseDown())
            {
                Shoot();
            }

            if (Input.KeyDown(useKeys))
            {
                foreach (GameObject obj in Engine.GetActiveScene().GetAllGameObjects())
                {
                    if (obj is IUsable usable && Vector.Distance(transform.Position, obj.transform.Position) < usable.GetUseDistance())
                    {
                        usable.Use();
                    }
                }
            }
        }

        public override void Update()
        {
            // Input runs before base.Update so turns and mode changes apply to this frame's Move.
            CheckInput();
            Camera.Center = transform.Position;
            base.Update();
        }

        public static void Repair()
        {
            I.health = I.maxHealth;
        }

        public override void Die()
        {
            UIDeathMenu.TurnOn();
        }

        /// <summary>
        /// PlayerShip lists IBulletKillable again, so interface calls reach this method and get
        /// team 1, while calls through a Ship reference get Ship's 0.
        /// </summary>
        public int GetTeam()
        {
            return 1;
        }

        public void Save()
        {
            // Load reads these four values in the same order.
            SaveManager.WriteInt(cannonLevel);
            SaveManager.WriteInt(speedLevel);
            SaveManager.WriteInt(healthLevel);
            SaveManager.WriteFloat(health);
        }

        public void Load()
        {
            cannonLevel = SaveManager.ReadInt();
            speedLevel = SaveManager.ReadInt();
            healthLevel = SaveManager.ReadInt();
            health = SaveManager.ReadFloat();
            // Refreshes stats and sprite from the loaded levels and trims the loaded health to the
            // new max.
            UpdateStats();
        }

        public void SaveReset()
        {
            cannonLevel = 1;
            speedLevel = 1;
            healthLevel = 1;
            UpdateStats();
            // Set after UpdateStats so it takes the level-1 max of 100.
            health = maxHealth;
        }
    }
}
