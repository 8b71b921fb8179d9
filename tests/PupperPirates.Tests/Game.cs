using GameEngine;
using PupperPirates;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace PupperPirates.Tests
{
    /// <summary>
    /// Starts the game as Program does and runs its frames through Engine.FrameUpdate; keys go
    /// through the real input path, xdotool on the shown game window.
    /// </summary>
    static class Game
    {
        public static readonly Bitmap Screen = new Bitmap(1280, 720);
        static readonly Graphics graphics = Graphics.FromImage(Screen);
        static bool shown;

        public static void Start(bool deleteSave = true)
        {
            if (deleteSave) SaveManager.DeleteSaveFile();
            PlayerShip.I.transform.Position = new Vector(0.5f, 0.5f);
            PlayerShip.I.ChangeSpeedMode(ShipSpeedMode.Medium);
            new GameWorld();
            SaveManager.Load();
            // The tutorial holds time at 0, so this first frame moves nothing.
            Frame();
            World<UITutorial>("uiTutorial").Close();
            Frame();
        }

        public static void Frame(int count = 1)
        {
            for (int i = 0; i < count; i++)
            {
                Thread.Sleep(15);
                Engine.FrameUpdate(graphics);
            }
        }

        /// <summary>
        /// Holds a key (an xdotool key name) for the given number of frames.
        /// </summary>
        public static void Hold(string key, int frames)
        {
            Show();
            XDo("keydown " + key);
            try { Frame(frames); }
            finally { XDo("keyup " + key); }
            Frame(2);
        }

        public static void Press(string key) => Hold(key, 2);

        public static void KeyDown(string key)
        {
            Show();
            XDo("keydown " + key);
        }

        public static void KeyUp(string key) => XDo("keyup " + key);

        /// <summary>
        /// Shows the game window and puts the pointer at a point of it, so the game has the focus.
        /// </summary>
        public static void Pointer(int x, int y)
        {
            Show();
            Point p = Engine.Window.PointToScreen(new Point(x, y));
            XDo("mousemove " + p.X + " " + p.Y);
            Thread.Sleep(50);
        }

        static void Show()
        {
            if (shown) return;
            shown = true;
            Engine.Window.Show();
            Application.DoEvents();
            Pointer(640, 300);
        }

        static void XDo(string arguments)
        {
            using (Process p = Process.Start(new ProcessStartInfo("xdotool", arguments) { UseShellExecute = false }))
                p.WaitForExit();
        }

        public static T World<T>(string field) => Get<T>(Get<GameWorld>(typeof(GameWorld), "I"), field);

        /// <summary>
        /// A field of an object, or a static field when target is a Type.
        /// </summary>
        public static T Get<T>(object target, string field)
        {
            System.Type type = target as System.Type ?? target.GetType();
            object instance = target is System.Type ? null : target;
            for (; type != null; type = type.BaseType)
            {
                FieldInfo info = type.GetField(field, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static);
                if (info != null) return (T)info.GetValue(instance);
            }
            throw new System.MissingFieldException(field);
        }

        public static void Set(object target, string field, object value)
        {
            for (System.Type type = target.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo info = type.GetField(field, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                if (info != null) { info.SetValue(target, value); return; }
            }
            throw new System.MissingFieldException(field);
        }

        public static void Click(object ui, string button) => Get<UIButton>(ui, button).onClick();

        public static Island Hub => LevelGenerator.I.Islands[0];

        /// <summary>
        /// Takes the rocks near a point out of the sea, so a test's ship meets none by chance.
        /// </summary>
        public static void ClearRocks(Vector around, float distance)
        {
            Frame();
            foreach (Rock rock in Objects<Rock>())
                if (Vector.Distance(rock.transform.Position, around) < distance) GameWorld.seaScene.RemoveGameObject(rock);
            Frame();
        }

        public static System.Collections.Generic.List<T> Objects<T>() => System.Linq.Enumerable.ToList(System.Linq.Enumerable.OfType<T>(Engine.GetActiveScene().GetAllGameObjects()));

        /// <summary>
        /// Puts the dog at a point of the island and lets a frame pass.
        /// </summary>
        public static void DogAt(float x, float y)
        {
            PlayerDog.I.transform.Position = new Vector(x, y);
            Frame();
        }
    }
}
