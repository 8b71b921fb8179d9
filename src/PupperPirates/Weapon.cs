/*
 * Guns as inventory items. The base keeps damage, delay, range and bullet speed, and Shoot spawns
 * one Bullet at the holder's position along the normalized aim, then blocks further shots until
 * fireDelay has passed. Musket, pistol and shotgun set their stats in their constructors from the
 * item level through GetItemStat with a random roll, after the base constructor has priced the
 * item. The shotgun overrides Shoot to fan out many bullets. SaveItem and LoadItem keep the four
 * stats in the same order, ahead of the base item data.
 */
using GameEngine;

namespace PupperPirates
{
    abstract class Weapon : Item
    {
        protected float damage;

        protected float fireDelay;

        protected float range;

        /// <summary>
        /// Engine.TotalTime before which Shoot does nothing; 0 at first.
        /// </summary>
        protected float nextShootTime;

        protected float bulletSpeed;

        public float Damage => damage;
        public float FireDelay => fireDelay;
        public float Range => range;
        /// <summary>
        /// Strictly later than nextShootTime, so even a zero delay allows at most one shot per
        /// distinct TotalTime.
        /// </summary>
        public bool CanShoot => nextShootTime < Engine.TotalTime;

        /// <summary>
        /// Reading PlayerDog.Luck goes through PlayerDog.I, so making any weapon creates the player
        /// dog if it does not exist yet.
        /// </summary>
        public Weapon(int itemLevel = 0) : base()
        {
            // The price follows the given level, the same curve as Gear's; Luck scales it.
            this.itemLevel = itemLevel;
            sellPrice = (int)(GetItemStat(itemLevel, 10, 20, Rng.NextFloat(-5, 5)) * PlayerDog.Luck);
        }

        public virtual void Shoot(Vector direction, GameObject parent)
        {
            if (CanShoot)
            {
                direction.Normalize();
                // Every bullet starts at the holder's position and carries the weapon's current
                // stats.
                Bullet newBullet = new Bullet(damage, bulletSpeed, direction, range, parent);
                newBullet.transform.Position = parent.transform.Position;
                Engine.GetActiveScene().AddGameObject(newBullet);
                nextShootTime = fireDelay + Engine.TotalTime;
                // Muskets get their own sound; every other weapon reaching this code, boss and
                // enemy guns included, plays the pistol sound.
                if (this is WeaponMusket)
                {
                    audio.Play("musketShot", SoundType.Audio, false, 0.5f);
                }
                else
                {
                    audio.Play("pistolShot", SoundType.Audio, false, 0.5f);
                }
            }
        }

        /// <summary>
        /// Stats are written before the base item data; LoadItem must read them in the same order.
        /// </summary>
        public override void SaveItem()
        {
            SaveManager.WriteFloat(damage);
            SaveManager.WriteFloat(fireDelay);
            SaveManager.WriteFloat(range);
            SaveManager.WriteFloat(bulletSpeed);
            base.SaveItem();
        }

        public override void LoadItem()
        {
            damage = SaveManager.ReadFloat();
            fireDelay = SaveManager.ReadFloat();
            range = SaveManager.ReadFloat();
            bulletSpeed = SaveManager.ReadFloat();
            base.LoadItem();
        }
    }

    class WeaponMusket : Weapon
    {
        /// <summary>
        /// Fastest bullets of the three weapon classes here, at 40, with a fixed 0.75 delay.
        /// </summary>
        public WeaponMusket(int itemLevel) : base(itemLevel)
        {
            itemName = GetItemAdjective() + " Musket";
            itemDescription = "A long-range rifle";

            // Initialize weapon specific stats
            bulletSpeed = 40;

            fireDelay = 0.75f;

            damage = GetItemStat(itemLevel, 5, 75, Rng.NextFloat(-1.5f, 2.5f));

            range = GetItemStat(itemLevel, 25, 40, Rng.NextFloat(-5, 5));


            animation.AddImage(Resources.GetImage("Weapons/musket.png"));
            transform.Size = new Vector(2, 2);
            transform.MatchAspectRatio(animation.CurrentImage.Size);
            
            physics.enabled = true;
            physics.collisionBoxes = new Shape[] {
                new Circle(transform, Vector.Zero, 1)
            };
            physics.showPhysicsBox = false;
        }
    }

    class WeaponPistol : Weapon
    {
        public WeaponPistol(int itemLevel) : base(itemLevel)
        {
            itemName = GetItemAdjective() + " Pistol";
            itemDescription = "Does a surprising amount of damage.";

            // Initialize weapon specific stats
            bulletSpeed = 15;

            // No delay: CanShoot turns true again as soon as TotalTime moves past the shot.
            fireDelay = 0;

            damage = GetItemStat(itemLevel, 3, 25, Rng.NextFloat(-1, 2));

            range = GetItemStat(itemLevel, 15, 25, Rng.NextFloat(-5, 5));


            animation.AddImage(Resources.GetImage("Weapons/pistol.png"));
            transform.Size = new Vector(1, 1);
            transform.MatchAspectRatio(animation.CurrentImage.Size);

            physics.enabled = true;
            physics.collisionBoxes = new Shape[] {
                new Circle(transform, Vector.Zero, 0.5f),
            };
            physics.showPhysicsBox = false;
        }
    }

    class WeaponShotgun : Weapon
    {
        public WeaponShotgun(int itemLevel) : base(itemLevel)
        {
            itemName = GetItemAdjective() + " Shotgun";
            itemDescription = "Shoots multiple projectiles in a short-range fan.";

            // Initialize weapon specific stats
            bulletSpeed = 11;

            fireDelay = 0.7f;

            damage = GetItemStat(itemLevel, 1, 40, Rng.NextFloat(-0.25f, 2));

            range = GetItemStat(itemLevel, 6, 10, Rng.NextFloat(-2f, 2));


            animation.AddImage(Resources.GetImage("Weapons/shotgun.png"));
            transform.Size = new Vector(1.5f, 1.5f);
            transform.MatchAspectRatio(animation.CurrentImage.Size);

            physics.enabled = true;
            physics.collisionBoxes = new Shape[] {
                new Circle(transform, Vector.Zero, 0.75f),
            };
            physics.showPhysicsBox = false;
        }

        /// <summary>
        /// Rolled again on every shot.
        /// </summary>
        int spreadBullets;
        float spreadAngle;
        float totalSpreadAngle;
        public override void Shoot(Vector direction, GameObject parent)
        {
            if (CanShoot)
            {
                audio.Play("shotgunShot", SoundType.Audio, false, 0.5f);
                Vector newDirection = direction.Normalized;
                // The pellet count is random per shot, and each pellet carries the full weapon
                // damage.
                spreadBullets = Rng.NextInt(8, 12);
                totalSpreadAngle = 90;
                spreadAngle = totalSpreadAngle / spreadBullets;
                // Starts 45 to one side and turns by 90 divided by the count: with 10 pellets they
                // are 9 apart, from -45 to +36.
                newDirection.Rotate(-(totalSpreadAngle/2));
                for (int i = 0; i < spreadBullets; i++)
                {
                    Bullet newBullet = new Bullet(damage, bulletSpeed, newDirection, range, parent);
                    newBullet.transform.Position = parent.transform.Position;
                    Engine.GetActiveScene().AddGameObject(newBullet);
                    newDirection.Rotate(spreadAngle);
                }
                // One cooldown for the whole volley.
                nextShootTime = fireDelay + Engine.TotalTime;
            }
        }
    }
}
