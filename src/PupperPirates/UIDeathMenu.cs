/*
 * Shows a centred death panel that freezes game time and offers to reload from the save. TurnOn
 * swaps the music for the death sound, sets TimeScale to 0 and enables the panel through the
 * static instance. ReloadGame hides the panel, restores TimeScale to 1 and loads the save.
 */
using GameEngine;
using System.Drawing;

namespace PupperPirates {
    class UIDeathMenu : UIImage {
        static UIDeathMenu i;
        public static UIDeathMenu I { get { return i; } }

        UIButton reloadButton;
        UIText title;

        public UIDeathMenu() : base(Resources.GetImage("UI/panel 2.png"), new Vector(350, 180), Vector.Zero) {
            i = this;
            enabled = false;
            title = new UIText("You are dead", 18, Vector.Zero);
            title.format.Alignment = StringAlignment.Center;
            title.format.LineAlignment = StringAlignment.Center;

            reloadButton = new UIButton(Resources.GetImage("UI/button.png"), new Vector(120, 32), Vector.Zero);
            reloadButton.text.text = "Reload";
            reloadButton.text.fontSize = 12;

            reloadButton.onClick += ReloadGame;
        }

        /// <summary>
        /// Dereferences the static instance, so the constructor must have run first.
        /// </summary>
        public static void TurnOn() {
            Audio.StopAllSounds(SoundType.Music);
            Audio.OneOffSound("deadSound", SoundType.Music, true, 0.1f);

            Engine.TimeScale = 0f;
            i.enabled = true;

            UIItemRightClickMenu.Close();
            UIItemHoverMenu.Close();
        }

        /// <summary>
        /// TimeScale is restored before SaveManager.Load, so the loaded game does not start at a
        /// time scale of 0.
        /// </summary>
        void ReloadGame() {
            i.enabled = false;
            Audio.OneOffSound("toggleUI", SoundType.Audio, false, 0.3f);
            Engine.TimeScale = 1f;
            SaveManager.Load();
        }

        public override void FrameUpdate() {
            if (!enabled) {
                return;
            }
            // Re-forced on every update while visible, so anything else that changes the time
            // scale cannot unpause the game behind this panel.
            Engine.TimeScale = 0f;

            base.FrameUpdate();

            position = new Vector(Engine.Window.Width / 2 - size.x / 2, Engine.Window.Height / 2 - size.y / 2);

            title.position = new Vector(position.x + size.x / 2, position.y + size.y / 2);
            title.FrameUpdate();

            // Centres the button horizontally and places it 18 pixels above the panel's bottom
            // edge.
            reloadButton.position = new Vector(position.x + size.x / 2 - reloadButton.size.x / 2, position.y + size.y - reloadButton.size.y - 18);
            reloadButton.FrameUpdate();
        }

        public override void Draw(Graphics graphics) {
            base.Draw(graphics);
            title.Draw(graphics);
            reloadButton.Draw(graphics);
        }
    }
}
