using System.Drawing;

namespace GameEngine
{
    /// <summary>
    /// Maps world units to the window's pixels: Center is in the middle of the window, and Height
    /// world units fill it from top to bottom.
    /// </summary>
    static class Camera
    {
        public static Color backgroundColor = Color.Black;
        public static Vector Center;
        public static float Height = 20;

        static Vector ScreenSize => new Vector(Engine.Window.ClientSize.Width, Engine.Window.ClientSize.Height);
        static float PixelsPerUnit => ScreenSize.y / Height;

        /// <summary>
        /// World units shown across and down the window.
        /// </summary>
        public static Vector Size => ScreenSize / PixelsPerUnit;

        public static Vector WorldPosToScreen(Vector worldPosition)
        {
            return (worldPosition - Center) * PixelsPerUnit + ScreenSize / 2;
        }

        public static Vector ScreenPosToWorld(Vector screenPosition)
        {
            return (screenPosition - ScreenSize / 2) / PixelsPerUnit + Center;
        }

        public static Vector WorldSizeToScreen(Vector worldSize)
        {
            return worldSize * PixelsPerUnit;
        }

        public static float WorldSizeToScreen(float worldSize)
        {
            return worldSize * PixelsPerUnit;
        }
    }
}
