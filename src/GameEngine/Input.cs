using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace GameEngine
{
    /// <summary>
    /// Polls keyboard and mouse once per frame. Down and Up each last exactly one frame; Press
    /// covers the later frames a button stays held.
    /// </summary>
    static class Input
    {
        /// <summary>
        /// Normal cycle: None, Down, Press for each further held frame, Up, then None.
        /// </summary>
        private enum InputStates { None = 0, Down = 1, Up = 2, Press = 3 };
        private static Dictionary<Keys, InputStates> keys = new Dictionary<Keys, InputStates>();
        private static InputStates mouse = InputStates.None;
        private static Form form;

        #region Setup

        [DllImport("user32.dll", CharSet = CharSet.Auto, ExactSpelling = true)]
        static extern short GetKeyState(int keyCode);

        [DllImport("user32.dll", CharSet = CharSet.Auto, ExactSpelling = true)]
        static extern IntPtr GetForegroundWindow();

        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        static extern int GetWindowThreadProcessId(IntPtr handle, out int processId);

        /// <summary>
        /// Give the game form as a reference to the program
        /// </summary>
        public static Form Form
        {
            set
            {
                // Only the first assignment is kept; later ones are ignored.
                if (form == null)
                {
                    form = value;
                }
            }
        }
        #endregion

        /// <summary>
        /// Check if a key was pressed this frame
        /// </summary>
        /// <param name="inputKeys">The keys to test</param>
        /// <returns>If one is pressed</returns>
        public static bool KeyDown(params Keys[] inputKeys)
        {
            if (!IsFocused()) return false;

            foreach (Keys key in inputKeys)
            {
                // The indexer throws KeyNotFoundException unless SetupInput has run first. An
                // empty argument list returns false.
                if (keys[key] == InputStates.Down)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Check if a key was released this frame
        /// </summary>
        /// <param name="inputKeys">The keys to test</param>
        /// <returns>If one is released</returns>
        public static bool KeyUp(params Keys[] inputKeys)
        {
            if (!IsFocused()) return false;

            foreach (Keys key in inputKeys)
            {
                if (keys[key] == InputStates.Up)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Check if a key is pressed this frame
        /// </summary>
        /// <param name="inputKeys">The keys to test</param>
        /// <returns>If one is pressed</returns>
        public static bool Key(params Keys[] inputKeys)
        {
            if (!IsFocused()) return false;

            foreach (Keys key in inputKeys)
            {
                // False on the first frame of a press, because that frame reports Down. It is true
                // only from the second held frame on.
                if (keys[key] == InputStates.Press)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Get the mouse position relative to the top left corner of the game screen
        /// </summary>
        /// <returns>The mouse position</returns>
        public static Vector MousePosition()
        {
            // Needs Form to be set. Converts screen coordinates to client coordinates. This call
            // is not gated on focus.
            Point p = form.PointToClient(new Point(Cursor.Position.X, Cursor.Position.Y));
            return new Vector(p.X, p.Y);
        }

        /// <summary>
        /// Is the left mouse button down?
        /// </summary>
        /// <returns>Mouse Down</returns>
        public static bool MouseDown()
        {
            if (!IsFocused()) return false;
            if(mouse == InputStates.Down)
                return true;

            return false;
        }

        /// <summary>
        /// Is the left mouse button released?
        /// </summary>
        /// <returns>Mouse Up</returns>
        public static bool MouseUp()
        {
            if (!IsFocused()) return false;
            if (mouse == InputStates.Up)
                return true;

            return false;
        }

        /// <summary>
        /// Is the application the main focus of the user?
        /// </summary>
        /// <returns>Is the application focused</returns>
        private static bool IsFocused()
        {
            // Counts as focused when the foreground window belongs to this process, whichever of
            // its windows that is.
            IntPtr activeWindow = GetForegroundWindow();

            if (activeWindow == IntPtr.Zero)
                return false;

            int activeProcessId = System.Diagnostics.Process.GetCurrentProcess().Id;
            int processId;
            GetWindowThreadProcessId(activeWindow, out processId);

            return (processId == activeProcessId);

        }

        /// <summary>
        /// Check if the left mouse button is down
        /// </summary>
        /// <returns>Mouse Down</returns>
        public static bool Mouse()
        {
            if (!IsFocused()) return false;
            if (mouse == InputStates.Press)
                return true;

            return false;
        }
        #region Updates

        /// <summary>
        /// Register every key with no input state
        /// </summary>
        public static void SetupInput()
        {
            // Keys has several names with the same value, so GetValues yields duplicates. The
            // check stops Add from throwing on them.
            foreach (Keys key in Enum.GetValues(typeof(Keys)))
            {
                if (!keys.ContainsKey(key)) keys.Add(key, InputStates.None);
            }
        }

        /// <summary>
        /// Update mouse and keyboard inputs each frame
        /// </summary>
        public static void FrameUpdate()
        {
            // The registered keys, so a value with several names (Enter and Return) steps once.
            List<Keys> registeredKeys = new List<Keys>(keys.Keys);
            for (int i = 0; i < registeredKeys.Count; i++)
            {
                Keys key = registeredKeys[i];

                // The high-order bit (0x8000) of GetKeyState is set while the key is held. The
                // sign-extended short still masks to 32768.
                if ((GetKeyState((int)key) & 32768) == 32768)
                {
                    if (keys[key] == InputStates.None)
                    {
                        keys[key] = InputStates.Down;
                    }
                    else
                    {
                        keys[key] = InputStates.Press;
                    }
                }
                else
                {
                    // A held key becomes Up for exactly one frame, then None.
                    if (keys[key] == InputStates.Press || keys[key] == InputStates.Down)
                    {
                        keys[key] = InputStates.Up;
                    }
                    else
                    {
                        keys[key] = InputStates.None;
                    }
                }
            }

            // Equality means only the left button on its own counts. Left held with another button
            // reads as not held.
            if (Control.MouseButtons == MouseButtons.Left)
            {
                if (mouse == InputStates.None)
                {
                    mouse = InputStates.Down;
                }
                else
                {
                    mouse = InputStates.Press;
                }
            }
            else
            {
                if (mouse == InputStates.Press || mouse == InputStates.Down)
                {
                    mouse = InputStates.Up;
                }
                else
                {
                    mouse = InputStates.None;
                }
            }
        }
        #endregion
    }
}
