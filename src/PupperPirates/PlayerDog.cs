/*
 * Player character on foot, kept as one lazily created instance reached through I, so every static
 * accessor builds it on first use. Each frame Update plays footsteps by distance walked and reads
 * keys and mouse to move, shoot, switch weapons, use nearby objects or drink a potion. It then
 * turns toward the mouse, sets velocity and centers the camera. Health, speed, luck and potion
 * stats are base values plus whatever the four gear slots add, and two weapon slots hold guns.
 * Save and Load handle the same fields in the same order, and SaveReset restores the starting
 * loadout.
 */
using GameEngine;
using System;
using System.Linq;
using System.Windows.Forms;
using System.Collections.Generic;

namespace PupperPirates
{
    class PlayerDog : GameObject, IBulletKillable, ISavable
    {
        /// <summary>
        /// The one instance; assigned in the constructor and returned by I.
        /// </summary>
        static PlayerDog i;

        Keys[] moveUpKeys;
        Keys[] moveDownKeys;
        Keys[] moveLeftKeys;
        Keys[] moveRightKeys;
        Keys[] switchWeaponKeys;
        Keys[] useKeys;
        Keys[] potionKeys;

        float currentHealth;
        float baseHealth;
        float baseSpeed;
        float baseLuck;
        float basePotionHealPercent;
        int baseMaxPotionAmount;
        int currentPotionCount;

        Inventory inventory;
        /// <summary>
        /// Two slots: slot 0 starts with a level-1 pistol and slot 1 empty; selectedWeaponIndex
        /// picks the one CheckInput fires.
        /// </summary>
        Weapon[] weapons;
        int selectedWeaponIndex;

        /// <summary>
        /// Gear slots are null when empty; the hat adds health, boots speed, collar luck, and the
        /// belt potion slots and heal share.
        /// </summary>
        GearHat gearHat;
        GearBelt gearBelt;
        GearBoots gearBoots;
        GearCollar gearCollar;

        int coins;

        #region Getters & Setters
        /// <summary>
        /// These go through I, so reading any of them before the dog exists creates it.
        /// </summary>
        public static Inventory Inventory => I.inventory;
        public static int SelectedWeaponIndex => I.selectedWeaponIndex;
        public static int Coins { get => I.coins; set => I.coins = value; }
        #endregion

        PlayerDog()
        {
            i = this;
            inventory = new Inventory();

            animation.AddImage(Resources.GetImage("Characters/cptWoofers2.png"));
            
            renderer.Layer = Layers.Character;

            transform.Position = new Vector(0.5f, 0.5f);
            transform.Size = new Vector(2, 2);
            transform.MatchAspectRatio(animation.CurrentImage.Size);

            physics.enabled = true;
            // Two overlapping circles, shifted right and left of center, approximate the body for
            // collisions.
            physics.collisionBoxes = new Shape[] {
                new Circle(transform, Vector.Right * 0.15f, 0.55f),
                new Circle(transform, Vector.Left * 0.18f, 0.55f)
            };
            physics.isSolid = true;

            physics.showPhysicsBox = false;

            weapons = new Weapon[2];
            weapons[0] = new WeaponPistol(1);
            weapons[1] = null;

            gearBelt = null;
            gearBoots = null;
            gearCollar = null;
            gearHat = null;
            baseHealth = 100;
            baseSpeed = 5;
            basePotionHealPercent = 0.2f;
            baseLuck = 1;

            baseMaxPotionAmount = 2;

            currentHealth = baseHealth;

            moveUpKeys = new Keys[] { Keys.W, Keys.Up };
            moveDownKeys = new Keys[] { Keys.S, Keys.Down };
            moveLeftKeys = new Keys[] { Keys.A, Keys.Left };
            moveRightKeys = new Keys[] { Keys.D, Keys.Right };

            switchWeaponKeys = new Keys[] { Keys.Q, Keys.RShiftKey };
            useKeys = new Keys[] { Keys.E, Keys.Enter };
            potionKeys = new Keys[] { Keys.R };

            // A footstep sound plays each time the walked distance passes 2 units; see Update.
            footstepsTravelDistance = 2;
        } 

        /// <summary>
        /// The constructor stores itself in i, so the bare new is enough to fill it.
        /// </summary>
        public static PlayerDog I
        {
            get
            {
                if (i == null)
                {
                    new PlayerDog();
                }
                return i;
            }
        }

        #region Stats
        /// <summary>
        /// Base 100 plus the hat's Health; a hat adding 30 gives 130.
        /// </summary>
        public static float MaxHealth
        {
            get
            {
                if (I.gearHat != null)
                {
                    return I.baseHealth + I.gearHat.Health;
                }
                return I.baseHealth;
            }
        }

        public static float Speed
        {
            get
            {
                if (I.gearBoots != null)
                {
                    return I.baseSpeed + I.gearBoots.Speed;
                }
                return I.baseSpeed;
            }
        }

        public static float Luck
        {
            get
            {
                if (I.gearCollar != null)
                {
                    return I.baseLuck + I.gearCollar.Luck;
                }
                return I.baseLuck;
            }
        }

        public static int MaxPotionAmount
        {
            get
            {
                if (I.gearBelt != null)
                {
                    return I.baseMaxPotionAmount + I.gearBelt.PotionSlots;
                }
                return I.baseMaxPotionAmount;
            }
        }

        /// <summary>
        /// Share of MaxHealth one potion restores: 0.2 plus the belt's modifier.
        /// </summary>
        public static float PotionHealPercent
        {
            get
            {
                if (I.gearBelt != null)
                {
                    return I.basePotionHealPercent + I.gearBelt.PotionHealModifier;
                }
                return I.basePotionHealPercent;
            }
        }

        public static float CurrentHealth { get => I.currentHealth; set => I.currentHealth = value; }
        public static int CurrentPotionCount { get => I.currentPotionCount; set => I.currentPotionCount = value; }

        /// <summary>
        /// True as soon as any inventory slot holds a QuestItem; empty slots fail the is test.
        /// </summary>
        public bool HasQuestItem
        {
            get
            {
                for (int i = 0; i < Inventory.Items.Length; i++)
                {
                    if (Inventory.Items[i] is QuestItem)
                        return true;
                }
                return false;
            }
        }

        //Getter for position
        public static Vector Position => I.transform.Position;

        //Getter for equipments
        public GearHat PlayerGearHat { get => I.gearHat; set => gearHat = value; }
        public GearBelt PlayerGearBelt { get => I.gearBelt; set => gearBelt = value; }
        public GearBoots PlayerGearBoots { get => I.gearBoots; set => gearBoots = value; }
        public GearCollar PlayerGearCollar { get => I.gearCollar; set => gearCollar = value; }

        /// <summary>
        /// Averages the levels of every equipped gear piece and weapon, truncated to int, so enemy
        /// and boss weapons scale with the player. A level-1 pistol and a level-4 hat give 2.5,
        /// returned as 2. With nothing equipped it returns 1.
        /// </summary>
        public static int GetAverageItemLevel()
        {
            List<int> itemLevels = new List<int>();
            if (I.gearHat != null)
            {
                itemLevels.Add(I.gearHat.ItemLevel);
            }
            if (I.gearBelt != null)
            {
                itemLevels.Add(I.gearBelt.ItemLevel);
            }
            if (I.gearBoots != null)
            {
                itemLevels.Add(I.gearBoots.ItemLevel);
            }
            if (I.gearCollar != null)
            {
                itemLevels.Add(I.gearCollar.ItemLevel);
            }
            if (I.weapons[0] != null)
            {
                itemLevels.Add(I.weapons[0].ItemLevel);
            }
            if (I.weapons[1] != null)
            {
                itemLevels.Add(I.weapons[1].ItemLevel);
            }
            if (itemLevels.Count < 1)
            {
                return 1;
            }
            return (int)itemLevels.Average();
        }
        #endregion

        public Weapon GetSelectedWeapon()
        {
            return weapons[selectedWeaponIndex];
        }

        /// <summary>
        /// Returns the live array, not a copy, so writes to it change the dog's slots.
        /// </summary>
        public Weapon[] GetAllWeapons()
        {
            return weapons;
        }

        /// <summary>
        /// Runs once per frame from Update. Movement keys are summed and then normalized, so W plus
        /// D moves no faster than W alone.
        /// </summary>
        public void CheckInput()
        {
            moveDir = Vector.Zero;

            if (Input.Key(moveUpKeys))
            {
                moveDir += Vector.Up;
            }
            if (Input.Key(moveDownKeys))
            {
                moveDir += Vector.Down;
            }
            if (Input.Key(moveLeftKeys))
            {
                moveDir += Vector.Left;
            }
            if (Input.Key(moveRightKeys))
            {
                moveDir += Vector.Right;
            }
            moveDir.Normalize();

            if (Input.MouseDown() && weapons[selectedWeaponIndex] != null)
            {
                // Aim is the vector from the dog to the mouse's world position; Weapon.Shoot
                // normalizes it and applies its cooldown, so this can run on every frame the
                // button reports down.
                weapons[selectedWeaponIndex].Shoot(Camera.ScreenPosToWorld(Input.MousePosition()) - transform.Position, this);
            }
            if (Input.KeyDown(switchWeaponKeys))
            {
                SwitchWeapon();
            }
            if (Input.KeyDown(useKeys))
            {
                // Every usable object within its own use distance is triggered, not just the
                // nearest.
                foreach (GameObject obj in Engine.GetActiveScene().GetAllGameObjects())
                {
                    if (obj is IUsable usable && Vector.Distance(transform.Position, obj.transform.Position) < usable.GetUseDistance())
                    {
                        usable.Use();
                    }
                }
            }
            if (Input.KeyDown(potionKeys))
            {
                DrinkPotion();
            }

            if (Input.KeyDown(Keys.L) && shitTypingCounter == 0)
            {
                shitTypingCounter = 1;
            }
            else if (Input.KeyDown(Keys.E) && shitTypingCounter == 1)
            {
                shitTypingCounter = 2;
            }
            else if (Input.KeyDown(Keys.V) && shitTypingCounter == 2)
            {
                shitTypingCounter = 3;
            }
            else if (Input.KeyDown(Keys.I) && shitTypingCounter == 3)
            {
                new Shit();
                shitTypingCounter = 0;
            }
        }

        /// <summary>
        /// Toggles only when both slots hold a weapon, so this never selects an empty slot.
        /// </summary>
        public void SwitchWeapon()
        {
            if (weapons[0] != null && weapons[1] != null)
            {
                if (selectedWeaponIndex == 0)
                {
                    selectedWeaponIndex = 1;
                }
                else
                {
                    selectedWeaponIndex = 0;
                }
            }
        }

        public void Die()
        {
            UIDeathMenu.TurnOn();
        }

        public void DrinkPotion()
        {
            // Nothing is used at full health. With MaxHealth 100 and 0.2, a potion heals 20: from
            // 90 that reaches 110 and is clamped to 100.
            if (CurrentPotionCount > 0 && currentHealth < MaxHealth)
            {
                audio.Play("drinkPotion", SoundType.Audio, false, 1);
                currentPotionCount--;
                currentHealth += MaxHealth * PotionHealPercent;
                currentHealth = Math.Min(currentHealth, MaxHealth);
            }

        }

        public void AddPotion()
        {
            currentPotionCount++;
        }

        //Removes coins from the total and returns true if successful
        public bool RemoveCoins(int amount)
        {
            if (coins >= amount)
            {
                coins -= amount;
                return true;
            }
            else
            {
                return false;
            }
        }

        public void RestoreToMaxHealth()
        {
            currentHealth = MaxHealth;
        }

        /// <summary>
        /// Returns the inventory's answer, which OnCollision uses to decide whether to call Pickup.
        /// </summary>
        public bool AddItemToInv(Item item) => inventory.AddItem(item);

        public void RemoveItemFromInv(Item item)
        {
            inventory.RemoveItem(item);
        }

        public void RemoveQuestFromInv()
        {
            for (int i = 0; i < Inventory.Items.Length; i++)
            {
                if (Inventory.Items[i] is QuestItem)
                    Inventory.RemoveItem(Inventory.Items[i]);
            }
        }

        /// <summary>
        /// Touching an item offers it to the inventory; Pickup runs only when AddItemToInv returns
        /// true.
        /// </summary>
        public override void OnCollision(Collision info)
        {
            GameObject obj = info.hitGameObject;
            if(obj is Item item)
            {
                if (AddItemToInv(item))
                {
                    item.Pickup();
                }
            }
        }

        float footstepsTravelDistance;
        float totalDistanceTraveled;
        public override void Update()
        {
            // Distance moved since the end of the previous Update, measured before this frame's
            // input changes velocity.
            totalDistanceTraveled += Vector.Distance(lastPosition, transform.Position);
            if (totalDistanceTraveled > footstepsTravelDistance)
            {
                totalDistanceTraveled = 0;
                audio.Play("footstepSound", SoundType.Audio, false, 1);

            }

            // Input comes first so Move uses this frame's direction; lastPosition is stored last
            // so the next frame measures the movement physics applied in between.
            CheckInput();
            LookAtMouse();
            Move();
            Camera.Center = transform.Position;
            lastPosition = transform.Position;
        }

        void LookAtMouse()
        {
            transform.rotation = Vector.DifferenceVectorAngle(Camera.ScreenPosToWorld(Input.MousePosition()), transform.Position);
        }

        Vector moveDir;
        void Move()
        {
            // Velocity is set directly to direction times Speed, which is 5 without boots, with no
            // acceleration.
            physics.SetVelocity(moveDir * Speed);
        }

        /// <summary>
        /// Fills an empty slot 1 first, then an empty slot 0, and otherwise replaces the selected
        /// weapon. It returns what was in that slot, null if it was empty, for the caller to
        /// handle. With a pistol in slot 0 and slot 1 empty, a new musket goes to slot 1 and null
        /// comes back.
        /// </summary>
        public Weapon SetWeapon(Weapon weapon)
        {
            int index = selectedWeaponIndex;
            if (weapons[1] == null)
            {
                index = 1;
            } 
            else if (weapons[0] == null)
            {
                index = 0;
            }
            Weapon old = weapons[index];
            weapons[index] = weapon;
            return old;
        }

        /// <summary>
        /// Health is clamped at 0, and Die runs on any hit that leaves it there, including further
        /// hits after death.
        /// </summary>
        public void HitByBullet(float damage)
        {
            audio.Play("takingDamageSound", SoundType.Audio, false, 0.5f);
            currentHealth -= damage;
            currentHealth = Math.Max(0, currentHealth);
            if (currentHealth <= 0)
            {
                Die();
            }
        }

        public int GetTeam()
        {
            // Team 1, the same as PlayerShip.
            return 1;
        }

        Vector lastPosition;

        /// <summary>
        /// Write order: coins, potions, boss flag, weapon slots 0 and 1, then hat, belt, collar and
        /// boots, then the inventory. Load must read in exactly this order, and the gear order
        /// differs from the field declarations.
        /// </summary>
        public void Save()
        {
            SaveManager.WriteInt(coins);
            SaveManager.WriteInt(currentPotionCount);
            SaveManager.WriteBool(Boss.Dead);

            Item.SaveItem(weapons[0]);
            Item.SaveItem(weapons[1]);
            Item.SaveItem(gearHat);
            Item.SaveItem(gearBelt);
            Item.SaveItem(gearCollar);
            Item.SaveItem(gearBoots);

            inventory.Save();
        }

        public void Load()
        {
            coins = SaveManager.ReadInt();
            currentPotionCount = SaveManager.ReadInt();
            Boss.Dead = SaveManager.ReadBool();

            // Each cast throws InvalidCastException if the item stored at that position is of
            // another type.
            weapons[0] = (Weapon)Item.LoadNewItem();
            weapons[1] = (Weapon)Item.LoadNewItem();

            gearHat = (GearHat)Item.LoadNewItem();
            gearBelt = (GearBelt)Item.LoadNewItem();
            gearCollar = (GearCollar)Item.LoadNewItem();
            gearBoots = (GearBoots)Item.LoadNewItem();

            inventory.Load();
            // Health isn't stored; it is refilled after the gear loads so the hat's bonus counts.
            currentHealth = MaxHealth;
        }

        public void SaveReset()
        {
            coins = 0;
            currentPotionCount = 0;

            inventory.SaveReset();
            Boss.Dead = false;

            weapons[0] = new WeaponPistol(1);
            weapons[1] = null;
            gearHat = null;
            gearBelt = null;
            gearCollar = null;
            gearBoots = null;

            // Slot 1 was just cleared, so the selection goes back to slot 0, which holds the new
            // pistol.
            selectedWeaponIndex = 0;
        }

        int shitTypingCounter = 0;
    }
}
