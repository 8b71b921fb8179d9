/*
 * Declares five layer values, in order from Background up to Character.
 */
namespace GameEngine {
    public enum Layers { 
        Background,
        BackgroundObject,
        Object,
        ForgroundObject,
        Character
    }
}
