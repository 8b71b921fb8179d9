/*
 * A bullet flies in a straight line at a velocity set once at construction. It removes itself from
 * the active scene when its lifetime ends or when it hits a solid object that is neither its
 * shooter nor another bullet. It takes its shooter's team when the shooter implements
 * IBulletKillable, so a same-team target takes no damage but still stops the bullet.
 */
using GameEngine;

namespace PupperPirates
{
    class Bullet : GameObject
    {
        private float damage;
        private float speed;
        private float deathTime;
        private Vector direction;
        private GameObject parent;
        private int team;
        private bool isDead;

        public Bullet(float damage, float speed, Vector direction, float range, GameObject parent)
        {
            this.damage = damage;
            this.speed = speed;
            this.direction = direction;
            this.parent = parent;

            // Lifetime is range divided by speed, so the bullet expires after covering about range
            // units: range 50 at speed 10 gives 5 seconds.
            this.deathTime = Engine.TotalTime + (range / speed);

            // -1 means no team, and such a bullet damages any IBulletKillable it hits.
            this.team = -1;
            this.isDead = false;

            if (parent is IBulletKillable shooter)
                team = shooter.GetTeam();

            animation.AddImage(Resources.GetImage("Ships/cannon ball.png"));

            renderer.Layer = Layers.Object;

            transform.Size = Vector.One * 0.25f;

            physics.enabled = true;
            physics.showPhysicsBox = false;
            physics.collisionBoxes = new Shape[]
            {
                new Circle(transform, Vector.Zero, transform.Size.x/2)
            };

            physics.AddVelocity(direction * speed);
        }

        public override void Update()
        {
            CheckLifetime();
        }

        public override void OnCollision(Collision info)
        {
            // Once Die has run, any further collision report is ignored, so the bullet cannot deal
            // damage twice.
            if (isDead) return;

            GameObject hit = info.hitGameObject;

            if (hit != parent && !(hit is Bullet) && hit.physics.isSolid)
            {
                if (hit is IBulletKillable killable)
                {
                    if (team < 0 || killable.GetTeam() != team)
                    {
                        killable.HitByBullet(damage);
                    }
                }

                Die();
            }
        }

        private void Die()
        {
            isDead = true;
            Engine.GetActiveScene().RemoveGameObject(this);
        }

        private void CheckLifetime()
        {
            if (Engine.TotalTime > deathTime)
            {
                Die();
            }
        }
    }
}
