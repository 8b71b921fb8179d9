/*
 * Enemy gun scaled to the player's average item level, at least 1: damage and range come from
 * GetItemStat with a random roll, and each shot re-rolls its delay between 0.5 and 1.5.
 */
using GameEngine;
using System;

namespace PupperPirates
{
    class EnemyWeapon : Weapon
    {
        public EnemyWeapon()
        {
            itemLevel = Math.Max(1, PlayerDog.GetAverageItemLevel());

            bulletSpeed = 20;

            damage = GetItemStat(itemLevel, 3, 100, Rng.NextFloat(-1, 2));
            range = GetItemStat(itemLevel, 15, 20, Rng.NextFloat(-5, 5));
        }

        public override void Shoot(Vector direction, GameObject parent)
        {
            fireDelay = Rng.NextFloat(0.5f, 1.5f);
            base.Shoot(direction, parent);
        }
    }
}
