/*
 * Shows one health bar in the top-left corner that tracks the ship while the sea scene is active
 * and the dog in any other scene.
 */
using GameEngine;
using System;

namespace PupperPirates {
    internal class UIHealthBar : UIProgressBar {
        UIImage playerFillImage;
        UIImage shipFillImage;

        bool isPlayerHealth;

        public UIHealthBar() : base(Resources.GetImage("UI/health_bar.png"), Resources.GetImage("UI/health_bar_fill.png"), "Test", 0f, Vector.Zero, new Vector(250, 25), 12) {

        }

        public void CalculateFillAmount() {
            bool shipHealth = Engine.GetActiveScene() == GameWorld.seaScene;

            float health = shipHealth ? PlayerShip.CurrentHealth : PlayerDog.CurrentHealth;
            float maxHealth = shipHealth ? PlayerShip.MaxHealth : PlayerDog.MaxHealth;

            // Fill is the fraction of maximum health, so 30 of 120 fills a quarter. The label
            // shows current health rounded.
            FillAmount = health / maxHealth;
            fillText.text = Math.Round(health).ToString();
        }

        public void UpdatePosition() {
            position = new Vector(10, 10);
        }

        public override void FrameUpdate() {
            // Fill and position are set before the base update runs.
            CalculateFillAmount();
            UpdatePosition();
            base.FrameUpdate();
        }
    }
}
