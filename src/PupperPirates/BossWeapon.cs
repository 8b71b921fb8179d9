/*
 * Boss gun with fixed damage 200, bullet speed 20 and range 25; each shot draws a fresh fire delay
 * between 1 and 2 before the base Shoot fires.
 */
using GameEngine;
using System;

namespace PupperPirates
{
    class BossWeapon : Weapon
    {
        public BossWeapon()
        {
            itemLevel = Math.Max(1, PlayerDog.GetAverageItemLevel());

            bulletSpeed = 20;
            damage = 200;
            range = 25;
        }

        public override void Shoot(Vector direction, GameObject parent)
        {
            fireDelay = Rng.NextFloat(1, 2);
            base.Shoot(direction, parent);
        }
    }
}
