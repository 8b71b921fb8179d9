/*
 * Checks a new game from a deleted save file: window size, hub scene, HUD elements and the
 * tutorial. While the tutorial is open, time stays frozen. Its Next and Previous buttons move
 * between pages, and Close resumes time.
 */
using GameEngine;
using System.Collections.Generic;
using Xunit;

namespace PupperPirates.Tests
{
    public class Start
    {
        [Fact]
        public void J1_StartsOnTheHubWithHudAndTutorialAndFrozenTime()
        {
            // Deleting the save file before loading means every run starts from a new game.
            SaveManager.DeleteSaveFile();
            new GameWorld();
            SaveManager.Load();
            Game.Frame(3);

            Assert.Equal(new System.Drawing.Size(1280, 720), Engine.Window.Size);
            Assert.Equal(new System.Drawing.Size(1280, 720), Engine.Window.ClientSize);
            Assert.Same(Game.Hub.IslandScene, Engine.GetActiveScene());
            // The camera is 20 units tall on islands, compared with 30 at sea.
            Assert.Equal(20, Camera.Height);
            List<UI> uis = Game.Get<List<UI>>(Engine.GetActiveScene(), "uis");
            Assert.Equal(2, Game.Objects<ShipShopHouse>().Count);
            foreach (string hud in new[] { "uiHealthBar", "uiCompass", "uiMenuBar", "uiPotionCount", "uiWeaponsIndicator", "uiTutorial" })
                Assert.Contains(Game.World<UI>(hud), uis);

            UITutorial tutorial = Game.World<UITutorial>("uiTutorial");
            UIText text = Game.Get<UIText>(tutorial, "uiText");
            float time = Engine.TotalTime;
            Game.Frame(3);
            // While the tutorial is open, running frames does not advance TotalTime.
            Assert.Equal(time, Engine.TotalTime);

            string first = text.text;
            Game.Click(tutorial, "uiNextButton");
            Assert.NotEqual(first, text.text);
            Game.Click(tutorial, "uiPreviousButton");
            Assert.Equal(first, text.text);

            Game.Click(tutorial, "uiCloseButton");
            Game.Frame(3);
            Assert.False(tutorial.enabled);
            // Once the tutorial is closed, frames advance time again.
            Assert.True(Engine.TotalTime > time);
        }
    }
}
