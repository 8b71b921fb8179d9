/*
 * Abstract ship base holding health, speed mode, turning, side cannons and collision damage; each
 * Update only eases velocity toward the heading. Subclasses set baseSpeed and the other stats,
 * then apply a speed mode again so currentSpeed picks them up. They also implement Die, which runs
 * when health reaches 0.
 */
using GameEngine;

namespace PupperPirates
{
    abstract class Ship : GameObject, IBulletKillable
    {
        /// <summary>
        /// Speed at Medium; currentSpeed is this times the mode's multiplier.
        /// </summary>
        protected float baseSpeed;
        protected float currentSpeed;
        protected float health;
        protected float maxHealth;
        protected float turnspeed;
        protected float shootDelay;
        /// <summary>
        /// Earliest Engine.TotalTime for the next volley.
        /// </summary>
        float nextShootTime;

        protected int cannonCount;
        protected float cannonDamage;

        protected ShipSpeedMode currentSpeedMode;

        /// <summary>
        /// Largest change in velocity per unit of time; Move scales it by DeltaTime.
        /// </summary>
        protected float accelerationSpeed;
        protected float cannonballSpeed;
        protected float cannonRange;
        

        /// <summary>
        /// Default stats for any ship. baseSpeed is never set here, so the closing Slow mode leaves
        /// currentSpeed at 0 until a subclass sets baseSpeed and applies a mode again.
        /// </summary>
        public Ship()
        {
            //Set Base Vals
            health = 100;

            cannonDamage = 20;
            turnspeed = 120;
            shootDelay = 1f;
            cannonCount = 1;
            accelerationSpeed = 5;
            cannonballSpeed = 10;
            cannonRange = 50;

            //Set up collision
            physics.enabled = true;
            physics.collisionBoxes = new Shape[] {
                new Circle(transform, Vector.Right*0.2f, 0.5f),
                new Circle(transform, Vector.Left*0.2f, 0.5f)
            };
            physics.isSolid = true;
            physics.showPhysicsBox = false;
            physics.bounciness = 0.4f;

            //Apply above Values
            ChangeSpeedMode(ShipSpeedMode.Slow);
        }

        public abstract void Die();

        public override void Update()
        {
            Move();
        }

        public void Move()
        {
            //Change velocity towards new velocity at a linear speed determined by accelerationSpeed
            Vector projectedVelocity = transform.Forward * currentSpeed;
            // With accelerationSpeed 5 and a 0.02 frame, the step allowed is 0.1.
            Vector newVelocity = Vector.LerpDistance(physics.Velocity, projectedVelocity, accelerationSpeed * Engine.DeltaTime);
            physics.SetVelocity(newVelocity);
        }

        /// <summary>
        /// Fires a broadside of cannonCount balls, alternating left and right. With 4 cannons, half
        /// is 2 by integer division and the spread step is 5. The first pair starts 0.25 behind
        /// center, turned by -5 and +5, and the next pair sits 0.25 further forward, unturned. With
        /// 1 cannon, half is 0, so the step is infinite but unused, and the single ball goes left
        /// turned by -5.
        /// </summary>
        public void Shoot()
        {
            if (cannonCount < 1)
            {
                return;
            }

            if (Engine.TotalTime < nextShootTime)
            {
                return;
            }
            nextShootTime = Engine.TotalTime + shootDelay;

            float spreadAngle = 10f / (cannonCount/2);
            float spreadDifference = -5;
            Vector shootPos = transform.Position + (transform.Backward * (0.25f * ((cannonCount/2) / 2)));
            for (int i = 0; i < cannonCount; i++)
            {
                // The sound plays once per cannonball.
                audio.Play("cannonShot", SoundType.Audio, false, 0.5f);
                Vector dir = i%2 == 0 ? transform.Left : transform.Right;
                dir.Rotate(i%2 == 0 ? spreadDifference : -spreadDifference);
                Bullet bullet = new Bullet(cannonDamage, cannonballSpeed, dir, cannonRange, this);
                bullet.transform.Position = shootPos;
                Engine.GetActiveScene().AddGameObject(bullet);
                if (i % 2 != 0)
                {
                    shootPos += transform.Forward * 0.25f;
                    spreadDifference += spreadAngle;
                }
            }
        }

        /// <summary>
        /// Changes the ship's direction.
        /// </summary>
        /// <param name="direction">Which direction to turn.</param>
        public void Turn(TurnDirection direction)
        {
            // Clockwise adds to rotation and counterclockwise subtracts; velocity turns by the
            // same amount so the ship keeps its momentum along the new heading.
            float distanceToTurn = turnspeed * Engine.DeltaTime * (direction == TurnDirection.Clockwise ? 1 : -1);
            transform.rotation += distanceToTurn;
            Vector velocity = physics.Velocity;
            velocity.Rotate(distanceToTurn);
            physics.SetVelocity(velocity);
        }


        /// <summary>
        /// Slow halves baseSpeed, Medium keeps it and Fast doubles it; a base of 5 gives 2.5, 5 or
        /// 10.
        /// </summary>
        public void ChangeSpeedMode(ShipSpeedMode newMode)
        {
            float newCurrentSpeedMultiplier = 1;

            switch (newMode)
            {
                case ShipSpeedMode.Slow:
                    newCurrentSpeedMultiplier = 0.5f;
                    break;
                case ShipSpeedMode.Medium:
                    //Default
                    break;
                case ShipSpeedMode.Fast:
                    newCurrentSpeedMultiplier = 2;
                    break;
            }

            currentSpeed = baseSpeed * newCurrentSpeedMultiplier;
            currentSpeedMode = newMode;
        }

        /// <summary>
        /// Moves one step; Faster at Fast or Slower at Slow changes nothing.
        /// </summary>
        public void CycleSpeedMode(ShipSpeedModeDirection direction)
        {
            if ((currentSpeedMode == ShipSpeedMode.Slow && direction == ShipSpeedModeDirection.Faster) ||
                 (currentSpeedMode == ShipSpeedMode.Fast && direction == ShipSpeedModeDirection.Slower))
            {
                ChangeSpeedMode(ShipSpeedMode.Medium);
            } 
            else if (currentSpeedMode == ShipSpeedMode.Medium)
            {
                if (direction == ShipSpeedModeDirection.Slower)
                {
                    ChangeSpeedMode(ShipSpeedMode.Slow);
                }
                else
                {
                    ChangeSpeedMode(ShipSpeedMode.Fast);
                }
            }
        }

        /// <summary>
        /// Health clamps at 0, and Die runs on any hit that reaches it.
        /// </summary>
        public void HitByBullet(float damage)
        {
            audio.Play("breakWoodSound", SoundType.Audio, false, 0.5f);
            health -= damage;
            if (health <= 0)
            {
                health = 0;
                Die();
            }
        }

        public override void OnCollision(Collision info)
        {
            // Islands and bullets skip both the damage and the base collision handling.
            if (info.hitGameObject is Island || info.hitGameObject is Bullet)
                return;
            // Only speed along the contact normal counts: minus a free 2, times 5. An impact of 4
            // deals 10, and glancing slides deal little.
            Vector projectVerticalSpeedOverSurface = info.velocity.Project(info.normal);
            if (projectVerticalSpeedOverSurface.Magnitude > 2)
            {
                float damage = projectVerticalSpeedOverSurface.Magnitude - 2;
                damage *= 5;
                HitByBullet(damage);
            }
            base.OnCollision(info);
        }

        public int GetTeam()
        {
            // Base team 0; PlayerShip's own GetTeam returns 1 through the interface.
            return 0;
        }
    }
}
