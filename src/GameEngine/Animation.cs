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
        int index;

        public Animation(GameObject gameObject) : base(gameObject, true) { }

        public Image CurrentImage => images.Count == 0 ? null : images[index];

        public int Index
        {
            get { return index; }
            set { index = value; }
        }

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
            index = 0;
        }

        public void Next()
        {
            index = (index + 1) % images.Count;
        }

        public void Update() { }
    }
}
