/*
 * Contract for savable objects, with Save, Load and SaveReset methods.
 */
namespace PupperPirates {
    interface ISavable {
        void Save();
        void Load();
        void SaveReset();
    }
}
