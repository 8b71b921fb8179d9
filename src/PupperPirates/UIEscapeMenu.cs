/*
 * Provides the pause menu, with resume, new game and quit buttons and sound and music toggles,
 * centred horizontally near the top of the window. The static Toggle flips visibility, pauses or
 * resumes game time to match and closes the item menus. The handlers change the save, the time
 * scale or the master volumes directly. Every static member reaches the instance the constructor
 * stores in i.
 */
using GameEngine;

namespace PupperPirates {
    class UIEscapeMenu : UIImage {
        public static UIEscapeMenu i;

        UIButton resumeButton;
        UIButton newGameButton;
        UIButton quitGameButton;

        UIButton toggleSoundButton;
        UIButton toggleMusicButton;

        /// <summary>
        /// The position passed here, like the child button positions, is overwritten in
        /// FrameUpdate.
        /// </summary>
        public UIEscapeMenu() : base(Resources.GetImage("UI/panel 3.png"), new Vector(240, 350), new Vector(400, 250)) {
            i = this;
            enabled = false;

            resumeButton = new UIButton(Resources.GetImage("UI/button.png"), new Vector(150, 50), new Vector(100, 100));
            resumeButton.text.text = "Resume";

            quitGameButton = new UIButton(Resources.GetImage("UI/button.png"), new Vector(150, 50), new Vector(100, 100));
            quitGameButton.text.text = "Quit";

            newGameButton = new UIButton(Resources.GetImage("UI/button.png"), new Vector(150, 50), new Vector(100, 100));
            newGameButton.text.text = "New Game";

            toggleMusicButton = new UIButton(Resources.GetImage("UI/musicOn.png"), new Vector(50, 50), new Vector(100, 100));
            toggleSoundButton = new UIButton(Resources.GetImage("UI/soundOn.png"), new Vector(50, 50), new Vector(100, 100));

            resumeButton.onClick += Resume;
            quitGameButton.onClick += QuitGame;
            newGameButton.onClick += NewGame;

            toggleMusicButton.onClick += ToggleMusic;
            toggleSoundButton.onClick += ToggleSound;
        }

        /// <summary>
        /// Unlike Toggle, this always hides the menu and unpauses, and it leaves the item menus as
        /// they are.
        /// </summary>
        public void Resume() {
            Audio.OneOffSound("toggleUI", SoundType.Audio, false, 0.3f);
            enabled = false;
            Engine.TimeScale = 1f;
        }

        /// <summary>
        /// The save is deleted before Load, so Load does not read the previous save. The Toggle in
        /// between flips the menu's visibility and the time scale.
        /// </summary>
        public void NewGame() {
            SaveManager.DeleteSaveFile();
            Toggle();
            SaveManager.Load();
        }

        public void QuitGame() {
            Engine.QuitGame();
        }

        /// <summary>
        /// Any non-zero volume counts as on and is muted to 0. Only exactly 0 counts as off, and it
        /// is restored to full volume 1, not to the earlier level. The icon is swapped to match.
        /// </summary>
        public void ToggleSound() {
            if (Audio.GetMasterVolume(SoundType.Audio) == 0f) {
                Audio.SetMasterVolume(1f, SoundType.Audio);
                toggleSoundButton.image = Resources.GetImage("UI/soundOn.png");
            }
            else {
                Audio.SetMasterVolume(0f, SoundType.Audio);
                toggleSoundButton.image = Resources.GetImage("UI/soundOff.png");
            }
        }

        /// <summary>
        /// Same on/off logic as ToggleSound, applied to the music volume.
        /// </summary>
        public void ToggleMusic() {
            if (Audio.GetMasterVolume(SoundType.Music) == 0f) {
                Audio.SetMasterVolume(1f, SoundType.Music);
                toggleMusicButton.image = Resources.GetImage("UI/musicOn.png");
            }
            else {
                Audio.SetMasterVolume(0f, SoundType.Music);
                toggleMusicButton.image = Resources.GetImage("UI/musicOff.png");
            }
        }

        /// <summary>
        /// TimeScale follows the new state: 0 while the menu is open, 1 once it is closed.
        /// </summary>
        public static void Toggle() {
            i.enabled = !i.enabled;
            UIItemRightClickMenu.Close();
            UIItemHoverMenu.Close();

            if (i.enabled) {
                Engine.TimeScale = 0f;
            }
            else {
                Engine.TimeScale = 1f;
            }

        }

        public override void FrameUpdate() {
            base.FrameUpdate();

            // Centred horizontally, a fixed 100 pixels from the top.
            position = new Vector(Engine.Window.Width / 2 - size.x / 2, 100);

            resumeButton.position = position + new Vector(50, 30);
            resumeButton.FrameUpdate();

            quitGameButton.position = position + new Vector(50, 270);
            quitGameButton.FrameUpdate();

            newGameButton.position = position + new Vector(50, 200);
            newGameButton.FrameUpdate();

            // The two icon buttons sit side by side between the resume and new game buttons.
            toggleMusicButton.position = position + new Vector(125, 90);
            toggleMusicButton.FrameUpdate();

            toggleSoundButton.position = position + new Vector(75, 90);
            toggleSoundButton.FrameUpdate();
        }

        public override void Draw(System.Drawing.Graphics graphics) {
            base.Draw(graphics);

            resumeButton.Draw(graphics);
            quitGameButton.Draw(graphics);
            newGameButton.Draw(graphics);

            toggleMusicButton.Draw(graphics);
            toggleSoundButton.Draw(graphics);
        }
    }
}
