/*
 * Keeps an object's pictures in order and which one shows. Index selects CurrentImage, and Next
 * steps it forward, wrapping to the first image after the last. ClearImages empties the list and
 * puts Index back to 0.
 */
using System.Collections.Generic;
using System.Drawing;

namespace GameEngine
{
    /// <summary>
    /// The pictures of an object. The current one changes only through Index or Next.
    /// </summary>
    class Animation : Component
    {
        List<Image> images = new List<Image>();
        public int Index;

        public Animation(GameObject gameObject) : base(gameObject, true) { }

        /// <summary>
        /// Null while no image has been added.
        /// </summary>
        public Image CurrentImage => images.Count == 0 ? null : images[Index];

        public void AddImage(Image image)
        {
            images.Add(image);
        }

        public void AddImage(string name)
        {
            AddImage(Resources.GetImage(name));
        }

        public void ClearImages()
        {
            images.Clear();
            Index = 0;
        }

        public void Next()
        {
            Index = (Index + 1) % images.Count;
        }

        public void Update() { }
    }
}
