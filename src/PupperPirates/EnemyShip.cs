/*
 * An enemy ship scales its speed, health and cannon count from the player ship's total upgrade
 * level at construction. Each Update runs its AI before the Ship base update. The AI removes the
 * ship once it is more than 500 units from the player. Within 5 units it slows and turns one way.
 * Farther out it turns with the opposite mapping and uses fast speed when within 20 degrees of
 * facing the player. It fires when the player is inside cannon range and within 10 degrees of
 * either side.
 */
using GameEngine;
using System;

namespace PupperPirates
{
    internal class EnemyShip : Ship, IBulletKillable
    {
        private float deathDistance;

        private float turnDistance;

        public EnemyShip()
        {
            renderer.Layer = Layers.Character;

            this.animation.AddImage("Ships/enemy 1.png");
            this.transform.MatchAspectRatio(this.animation.CurrentImage.Size);

            this.transform.Position = new Vector(0.5f, 0.5f);

            this.baseSpeed = GetStat(2.5f, 8f);

            this.maxHealth = GetStat(30, 300);
            this.health = maxHealth;

            this.cannonDamage = 5;
            this.turnspeed = 120;
            this.shootDelay = 1;

            // Cannon count runs from 2 at level 3 to 16 at level 30, rounded: level 10 gives 5.63,
            // which becomes 6.
            this.cannonCount = (int)Math.Round(GetStat(2f, 16f));
            accelerationSpeed = 5;
            cannonballSpeed = 10;
            cannonRange = 50;

            ChangeSpeedMode(ShipSpeedMode.Medium);

            this.turnDistance = 5;
            this.deathDistance = 500;
        }

        public override void Update()
        {
            DoAI();
            base.Update();
        }

        public void DoAI()
        {
            Vector directionToPlayer = PlayerShip.Position - transform.Position;

            float angleToPlayer = Vector.AngleBetween(transform.Forward, directionToPlayer);
            float angleToPlayerRight = Math.Abs(Vector.AngleBetween(transform.Right, directionToPlayer));
            float angleToPlayerLeft = Math.Abs(Vector.AngleBetween(transform.Left, directionToPlayer));
            // The smaller of the two side angles, so a player on either side counts for a
            // broadside.
            float angleToPlayerPort = Math.Min(angleToPlayerRight, angleToPlayerLeft);

            // Squared distances avoid a square root: 500 squared is 250000. The rest of the AI
            // still runs this frame after Die.
            if (directionToPlayer.MagnitudeSqr > (deathDistance * deathDistance))
            {
                Die();
            }

            // Turning
            Vector localSpacePosition = transform.ToLocalSpace(PlayerShip.Position);

            if (directionToPlayer.MagnitudeSqr < (turnDistance * turnDistance))
            {
                ChangeSpeedMode(ShipSpeedMode.Slow);
                Turn(localSpacePosition.y > 0 ? TurnDirection.CounterClockWise : TurnDirection.Clockwise);
            }
            else
            {
                ChangeSpeedMode(Math.Abs(angleToPlayer) < 20 ? ShipSpeedMode.Fast : ShipSpeedMode.Medium);
                Turn(localSpacePosition.y < 0 ? TurnDirection.CounterClockWise : TurnDirection.Clockwise);
            }

            // Shooting
            if (directionToPlayer.MagnitudeSqr < (cannonRange * cannonRange) && angleToPlayerPort < 10)
            {
                Shoot();
            }
        }

        /// <summary>
        /// Linear in level, giving minLevelValue at level 3 and maxLevelValue at level 30. Example
        /// for health 30 to 300: the gradient is 10, so level 10 gives 100.
        /// </summary>
        private static float GetStat(float minLevelValue, float maxLevelValue)
        {
            int level = PlayerShip.TotalUpgradeLevel;
            float gradient = (minLevelValue - maxLevelValue) / (0 - 9 * 3);
            float y = minLevelValue - (gradient * 3);

            return (gradient * level) + y;
        }

        /// <summary>
        /// Removes the ship from both the active scene and the sea scene, so it is gone whichever
        /// scene is active.
        /// </summary>
        public override void Die()
        {
            Engine.GetActiveScene().RemoveGameObject(this);
            GameWorld.seaScene.RemoveGameObject(this);
        }

        public int GetTeam()
        {
            return 2;
        }
    }
}
