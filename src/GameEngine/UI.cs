/*
 * Base class for screen elements that Scene updates and then draws each frame in Layer order.
 */
using System.Drawing;

namespace GameEngine
{
    abstract class UI
    {
        public bool enabled = true;

        UILayers layer = UILayers.Menu;
        public UILayers Layer 
        { 
            get
            {
                return layer;
            }
            set
            {
                layer = value;
                UINeedsSorting = true;
            }
        }

        protected UI() { }
        /// <summary>
        /// Shared by all UI instances: Scene re-sorts its list by Layer while this is set, then
        /// clears it. It starts true, so the first render sorts.
        /// </summary>
        public static bool UINeedsSorting = true;

        public virtual void FrameUpdate() { }
        public virtual void Draw(Graphics graphics) { }
        public virtual void OnClick() { }
        public virtual void OnMouseHover() { }
        public virtual void OnMouseEnter() { }
        public virtual void OnMouseExit() { }
    }
}
