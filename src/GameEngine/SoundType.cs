/*
 * Separates music from other audio with two enum values.
 */
namespace GameEngine {
    public enum SoundType {
        Music,
        Audio
    }
}
