/*
 * A ground enemy picks a random cat sprite, and in Start it scales health and speed from the
 * player's average item level. Each Update it turns to face the player, moves toward, away from,
 * or holds position depending on distance, then fires when the player is inside weapon range.
 * Bullet hits lower health through IBulletKillable, and reaching zero calls Die. Die may drop one
 * Treasure or one level-matched Item before removing the enemy from the active scene. GetTeam
 * returns 2, so bullets fired by other team-2 shooters pass no damage to it.
 */
using GameEngine;
using System;
using System.Collections.Generic;

namespace PupperPirates
{
    class Enemy : GameObject, IBulletKillable
    {
        protected float speed;
        protected float health;
        protected Weapon weapon;
        /// <summary>
        /// EnemyStatScale returns exactly valA at item level lvlA and exactly valB at level lvlB.
        /// </summary>
        const float lvlA = 1;
        const float lvlB = 20;
        private bool hasDroppedItem;

        // move settings
        protected float minDistanceBeforeMove;
        protected float stopDistance;
        protected float moveBackDistance;

        /// <summary>
        /// This is an instance field that starts as null, so the constructor's null check passes
        /// and the list is built anew for every enemy.
        /// </summary>
        private List<System.Drawing.Image> spriteVariations = null;

        public Enemy()
        {
            #region sprite variations

            if (spriteVariations == null)
            {
                spriteVariations = new List<System.Drawing.Image>();
                spriteVariations.Add(Resources.GetImage("Characters/Cat1.png"));
                spriteVariations.Add(Resources.GetImage("Characters/Cat2.png"));
                spriteVariations.Add(Resources.GetImage("Characters/Cat3.png"));
                spriteVariations.Add(Resources.GetImage("Characters/Cat4.png"));
                spriteVariations.Add(Resources.GetImage("Characters/Cat5.png"));
                spriteVariations.Add(Resources.GetImage("Characters/Cat6.png"));
                spriteVariations.Add(Resources.GetImage("Characters/Cat7.png"));
                spriteVariations.Add(Resources.GetImage("Characters/Cat8.png"));
                spriteVariations.Add(Resources.GetImage("Characters/Cat9.png"));
                spriteVariations.Add(Resources.GetImage("Characters/Cat10.png"));
                spriteVariations.Add(Resources.GetImage("Characters/Cat11.png"));
                spriteVariations.Add(Resources.GetImage("Characters/Cat12.png"));
                spriteVariations.Add(Resources.GetImage("Characters/Cat13.png"));
                spriteVariations.Add(Resources.GetImage("Characters/Cat14.png"));
            }

            // Chooses one sprite from the list at random.
            animation.AddImage(spriteVariations[Rng.NextInt(0, spriteVariations.Count)]);

            #endregion

            transform.Size = new Vector(2.2f, 2.2f);
            transform.MatchAspectRatio(this.animation.CurrentImage.Size);
            transform.Position = new Vector(3, -5);

            physics.enabled = true;
            physics.collisionBoxes = new Shape[]
            {
                new Circle(transform, Vector.Left * 0.1f, 0.55f),
                new Circle(transform, Vector.Right * 0.2f, 0.55f),
            };
            physics.isSolid = true;

            renderer.Layer = Layers.Character;
        }

        public override void Start()
        {
            weapon = new EnemyWeapon();
            // Example for health with valA 10 and valB 200: gradient = (10-200)/(1-20) = 10 and
            // intercept = 0, so average item level 5 gives 50 health.
            health = EnemyStatScale(PlayerDog.GetAverageItemLevel(), 10, 200);
            speed = EnemyStatScale(PlayerDog.GetAverageItemLevel(), 4, 12);

            base.Start();
        }

        private void LookAtPlayer()
        {
            transform.rotation = Vector.DifferenceVectorAngle(PlayerDog.Position, transform.Position);
        }

        private void Move()
        {
            // calculate how far they should move back
            moveBackDistance = Math.Min(PlayerDog.I.GetSelectedWeapon().Range * 0.5f, weapon.Range);
            minDistanceBeforeMove = 15;
            stopDistance = 10;

            // if distance to player is bigger than perfer distance
            // and distance to player is also less than minimum
            // move towards player

            // if distance is smaller than move back distance
            // move away from player

            // otherwise don't move


            if ((transform.Position - PlayerDog.Position).Magnitude > stopDistance &&
                (transform.Position - PlayerDog.Position).Magnitude < minDistanceBeforeMove)
            {
                Vector dir = (PlayerDog.Position - transform.Position);
                physics.SetVelocity(dir.Normalized * speed);
                return;
            }
            else if ((transform.Position - PlayerDog.Position).Magnitude < moveBackDistance)
            {
                Vector dir = (transform.Position - PlayerDog.Position);
                physics.SetVelocity(dir.Normalized * speed);
                return;
            }

            physics.SetVelocity(Vector.Zero);
        }

        private void CheckShoot()
        {
            // Fires every frame while in range; any fire-rate limit must come from the weapon
            // itself.
            if ((transform.Position - PlayerDog.Position).Magnitude < weapon.Range)
            {
                weapon.Shoot((PlayerDog.Position - transform.Position).Normalized, this);
            }
        }

        public void HitByBullet(float damage)
        {
            // Clamped at zero so health never goes negative.
            health = Math.Max(health - damage, 0);

            if (health <= 0)
            {
                // The sound plays only on the killing hit.
                audio.Play("enemyTakingDamageSound", SoundType.Audio, false, 0.5f);
                Die();
            }
        }

        /// <summary>
        /// Straight line through (lvlA, valA) and (lvlB, valB), extended beyond both ends. For
        /// speed (4 to 12), level 5 gives about 5.68.
        /// </summary>
        public float EnemyStatScale(int averageItemLevel, float valA, float valB)
        {
            float gradient = (valA - valB) / (lvlA - lvlB);
            float y = valA - (gradient * lvlA);

            return (gradient * averageItemLevel) + y;
        }

        public override void Update()
        {
            LookAtPlayer();
            Move();
            CheckShoot();
        }

        public void DropItem()
        {
            if (hasDroppedItem == false)
            {
                //drop a treasure chance
                //or drop a random item

                if ((Rng.NextFloat(0, 1) * PlayerDog.Luck) < 0.7f)
                {
                    Treasure item = new Treasure();
                    item.RandomSpawnLocation(this.transform.Position, 1, 1.5f);
                    Engine.GetActiveScene().AddGameObject(item);
                }
                else
                {
                    // The average level is shifted by a random offset starting at -5 and then
                    // clamped to at least 1, so a level-2 player never gets a level-0 or negative
                    // item.
                    int itemLvl = PlayerDog.GetAverageItemLevel() + Rng.NextInt(-5, 4);
                    Item item = Item.RandomItem(Math.Max(1, itemLvl));
                    item.RandomSpawnLocation(this.transform.Position, 1, 1.5f);
                    Engine.GetActiveScene().AddGameObject(item);
                }

                // Set after either branch, so a second call drops nothing.
                hasDroppedItem = true;
            }
        }

        public virtual void Die()
        {
            // Drop chance rises with Luck: Luck 1 drops on rolls below 0.4, and Luck 2 drops on
            // rolls below 0.8.
            if ((Rng.NextFloat(0, 1) / PlayerDog.Luck) < 0.4f) DropItem();

            Engine.GetActiveScene().RemoveGameObject(this);
        }

        public int GetTeam()
        {
            return 2;
        }
    }
}
