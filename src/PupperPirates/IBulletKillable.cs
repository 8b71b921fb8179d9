/*
 * Contract for objects that bullets can damage and kill, with a team number.
 */
namespace PupperPirates {
    interface IBulletKillable {
        void HitByBullet(float damage);
        void Die();
        int GetTeam();
    }
}
