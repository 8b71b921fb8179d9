using System.Drawing;
using System.Windows.Forms;

namespace GameEngine
{
    /// <summary>
    /// Owns the game window and the active scene, and runs the frames: about 60 a second, each
    /// one Input.FrameUpdate and then the active scene's FrameUpdate.
    /// </summary>
    static class Engine
    {
        public static readonly GameWindow Window = new GameWindow();

        static Scene activeScene;
        static System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
        static double lastFrameTime;

        /// <summary>
        /// The last frame's seconds times TimeScale.
        /// </summary>
        public static float DeltaTime { get; private set; }

        /// <summary>
        /// The sum of DeltaTime, so it stands still while TimeScale is 0.
        /// </summary>
        public static float TotalTime { get; private set; }

        public static float TimeScale = 1;

        static Engine()
        {
            Input.Form = Window;
            Input.SetupInput();
        }

        public static Scene GetActiveScene()
        {
            return activeScene;
        }

        /// <summary>
        /// Every object already in the scene gets Reset and Start again on entry.
        /// </summary>
        public static void SetActiveScene(Scene scene)
        {
            activeScene = scene;
            scene.Reset();
        }

        /// <summary>
        /// Shows the window and runs frames until it closes.
        /// </summary>
        public static void Run()
        {
            Timer timer = new Timer();
            timer.Interval = 16;
            timer.Tick += (sender, e) => Window.Invalidate();
            timer.Start();
            Application.Run(Window);
        }

        /// <summary>
        /// One frame; the window calls it when it paints.
        /// </summary>
        public static void FrameUpdate(Graphics graphics)
        {
            double now = clock.Elapsed.TotalSeconds;
            DeltaTime = (float)(now - lastFrameTime) * TimeScale;
            lastFrameTime = now;
            TotalTime += DeltaTime;

            Input.FrameUpdate();
            activeScene.FrameUpdate(graphics);
        }

        /// <summary>
        /// Closes the window once the current frame is over, which ends Run.
        /// </summary>
        public static void QuitGame()
        {
            Window.BeginInvoke(new System.Action(Window.Close));
        }
    }
}
