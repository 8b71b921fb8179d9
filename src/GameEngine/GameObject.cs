namespace GameEngine
{
    /// <summary>
    /// Anything in a scene. The scene calls Start once on entry, then Update each frame, and
    /// OnCollision comes from Physics whenever two objects touch.
    /// </summary>
    class GameObject
    {
        public Transform transform;
        public Renderer renderer;
        public Physics physics;
        public Animation animation;
        public Audio audio;
        public bool enabled = true;

        public GameObject()
        {
            transform = new Transform(this);
            renderer = new Renderer(this);
            physics = new Physics(this);
            animation = new Animation(this);
            audio = new Audio(this);
        }

        public virtual void Start() { }
        public virtual void Update() { }
        public virtual void Reset() { }
        public virtual void OnCollision(Collision info) { }
    }
}
