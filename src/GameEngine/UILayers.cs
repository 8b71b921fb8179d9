/*
 * Declares three UI layer values: World, Menu and Hover.
 */
namespace GameEngine {
    public enum UILayers {
        World,
        Menu,
        Hover
    }
}
