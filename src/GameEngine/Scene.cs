using System;
using System.Collections.Generic;
using System.Drawing;

namespace GameEngine
{
    /// <summary>
    /// Adds and removes are queued and applied at the start of the next FrameUpdate, so the lists
    /// are never changed while being iterated.
    /// </summary>
    class Scene
    {
        // Variables for Game Objects
        List<GameObject> gameObjects;
        List<GameObject> gameObjectsToAdd;
        List<GameObject> gameObjectsToRemove;

        // Variables for UI
        List<UI> uis;
        List<UI> uisToAdd;
        List<UI> uisToRemove;

        public Scene()
        {
            this.gameObjects = new List<GameObject>();
            this.gameObjectsToAdd = new List<GameObject>();
            this.gameObjectsToRemove = new List<GameObject>();

            this.uis = new List<UI>();
            this.uisToAdd = new List<UI>();
            this.uisToRemove = new List<UI>();
        }

        /// <summary>
        /// Add a game object to the current scene
        /// </summary>
        /// <param name="go">Game Object</param>
        public void AddGameObject(GameObject go)
        {
            // Repeated adds before the next frame queue only once.
            if (!this.gameObjectsToAdd.Contains(go))
            {
                this.gameObjectsToAdd.Add(go);
            }
        }
        
        /// <summary>
        /// Remove a game object from the current scene
        /// </summary>
        /// <param name="go">Game Object</param>
        public void RemoveGameObject(GameObject go)
        {
            // Duplicates are allowed here; applying the queue skips objects that are already gone.
            this.gameObjectsToRemove.Add(go);
        }

        /// <summary>
        /// Get every game object in the current scene
        /// </summary>
        public List<GameObject> GetAllGameObjects()
        {
            // Returns the live list, not a copy. Changing it bypasses the queued add and remove.
            return gameObjects;
        }

        /// <summary>
        /// Update the scene and render all objects
        /// </summary>
        public void FrameUpdate(Graphics graphics)
        {
            // Order per frame: apply queued changes, run physics, run Update, clear, draw objects,
            // then apply UI changes and draw UI on top. Adds made during Update take effect next
            // frame.
            this.UpdateGameObjectList();
            this.UpdateGameObjectPhysics();
            this.UpdateGameObjects();

            graphics.Clear(Camera.backgroundColor);

            this.RenderGameObjects(graphics);

            this.UpdateUIList();
            this.RenderUI(graphics);
        }

        #region Update Game Objects

        /// <summary>
        /// Add and remove game objects from list
        /// </summary>
        void UpdateGameObjectList()
        {
            // Removals run before additions. An object both removed and added in one frame stays
            // in the scene and gets Start again.
            for (int i = 0; i < this.gameObjectsToRemove.Count; i++)
            {
                if(this.gameObjects.Contains(this.gameObjectsToRemove[i]))
                {
                    this.gameObjects.Remove(this.gameObjectsToRemove[i]);
                }
            }

            this.gameObjectsToRemove = new List<GameObject>();

            for (int i = 0; i < this.gameObjectsToAdd.Count; i++)
            {
                if (!this.gameObjects.Contains(this.gameObjectsToAdd[i]))
                {
                    this.gameObjects.Add(this.gameObjectsToAdd[i]);
                    // Start runs once on entry, before the object's first physics step or Update.
                    this.gameObjectsToAdd[i].Start();
                    // Forces a re-sort, since the new object's layer can be anything.
                    Renderer.layerChanged = true;
                }
            }

            this.gameObjectsToAdd = new List<GameObject>();

        }

        /// <summary>
        /// Update all game objects with a Physics script
        /// </summary>
        void UpdateGameObjectPhysics()
        {
            for (int i = 0; i < this.gameObjects.Count; i++)
            {
                // Physics runs only when both the object and its physics are enabled. Every object
                // needs a non-null physics.
                if (this.gameObjects[i].enabled && this.gameObjects[i].physics.enabled)
                {
                    this.gameObjects[i].physics.Update();
                }
            }
        }

        /// <summary>
        /// Update all game objects
        /// </summary>
        void UpdateGameObjects()
        {
            for (int i = 0; i < this.gameObjects.Count; i++)
            {
                if(this.gameObjects[i].enabled)
                {
                    this.gameObjects[i].Update();
                }
            }
        }

        /// <summary>
        /// Render all objects with a renderer script, and update their animation
        /// </summary>
        /// <param name="graphics">Current graphical scene</param>
        void RenderGameObjects(Graphics graphics)
        {
            if (Renderer.layerChanged)
            {
                SortGameObjects();
            }

            for (int i = 0; i < this.gameObjects.Count; i++)
            {
                if (this.gameObjects[i].enabled && this.gameObjects[i].renderer.enabled)
                {
                    // Animation advances only while the object is drawn, so disabling the renderer
                    // also pauses it.
                    this.gameObjects[i].animation.Update();
                    this.gameObjects[i].renderer.Render(graphics);
                }
            }
        }

        /// <summary>
        /// Sort the GameObjects according to the renderer layer.
        /// </summary>
        public void SortGameObjects()
        {
            // List.Sort is not stable, so objects on the same layer may change draw order whenever
            // a sort happens.
            this.gameObjects.Sort((x, y) => x.renderer.Layer.CompareTo(y.renderer.Layer));
            Renderer.layerChanged = false;
        }

        #endregion

        #region Update UIs

        /// <summary>
        /// Add a UI Element to be rendered
        /// </summary>
        /// <param name="ui">ui element</param>
        public void AddUI(UI ui)
        {
            if(!this.uisToAdd.Contains(ui))
                this.uisToAdd.Add(ui);
        }

        /// <summary>
        /// Add a UI element to be removed from rendering.
        /// </summary>
        /// <param name="ui">ui element</param>
        public void RemoveUI(UI ui)
        {
            if (!this.uisToRemove.Contains(ui))
                this.uisToRemove.Add(ui);
        }

        /// <summary>
        /// Add and remove UI Elements from list
        /// </summary>
        void UpdateUIList()
        {
            for (int i = 0; i < this.uisToRemove.Count; i++)
            {
                if (this.uis.Contains(this.uisToRemove[i]))
                {
                    this.uis.Remove(this.uisToRemove[i]);
                }
            }

            this.uisToRemove = new List<UI>();

            for (int i = 0; i < this.uisToAdd.Count; i++)
            {
                if(!this.uis.Contains(this.uisToAdd[i]))
                {
                    UI.UINeedsSorting = true;
                    this.uis.Add(this.uisToAdd[i]);
                }
            }

            this.uisToAdd = new List<UI>();
        }

        /// <summary>
        /// Update and render the UI elements
        /// </summary>
        void RenderUI(Graphics graphics)
        {
            if(UI.UINeedsSorting)
            {
                SortUI();
            }

            // foreach throws if uis changes during the loop. UI callbacks must use AddUI or
            // RemoveUI, which only touch the queues.
            foreach(UI ui in this.uis)
            {
                if(ui.enabled)
                {
                    // FrameUpdate runs before Draw, so state changed by input shows in the same
                    // frame.
                    ui.FrameUpdate();
                    ui.Draw(graphics);
                }
                
            }
        }

        /// <summary>
        /// Sort the UIs according to the UI layer.
        /// </summary>
        public void SortUI()
        {
            this.uis.Sort((x, y) => x.Layer.CompareTo(y.Layer));
            UI.UINeedsSorting = false;
        }
        #endregion

        /// <summary>
        /// Reset the game scene.
        /// </summary>
        public void Reset()
        {
            // Each current object gets Reset followed by Start. Queued adds and removes are not
            // applied here.
            for (int i = 0; i < this.gameObjects.Count; i++)
            {
                this.gameObjects[i].Reset();
                this.gameObjects[i].Start();
            }
        }
    }
}
