/*
 * Contract for objects that can be used, each giving a use distance.
 */
namespace PupperPirates {
    interface IUsable {
        void Use();
        float GetUseDistance();
    }
}
