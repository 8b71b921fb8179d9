namespace GameEngine
{
    /// <summary>
    /// Writes engine messages to the Debug window, which opens when something is logged.
    /// </summary>
    static class Debug
    {
        static DebugWindow window;

        public static void Log(string text)
        {
            if (window == null || window.IsDisposed)
            {
                window = new DebugWindow();
            }
            window.AddLine(text);
            window.Show();
        }
    }
}
