namespace GameEngine
{
    /// <summary>
    /// A part of a game object that can be switched on and off.
    /// </summary>
    class Component
    {
        public GameObject gameObject;
        public bool enabled;

        public Component(GameObject gameObject, bool enabled)
        {
            this.gameObject = gameObject;
            this.enabled = enabled;
        }
    }
}
