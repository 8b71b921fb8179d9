/*
 * Base for named NPCs. The constructor adds a centred white world-layer label to the given scene.
 * Subclasses set name only after this constructor, so each Update copies name into the label and
 * places it 0.4 units above the sprite's top edge in screen coordinates.
 */
using GameEngine;
using System.Drawing;

namespace PupperPirates
{
    abstract class NPC : GameObject
    {
        protected string name;
        protected UIText uiText;

        public NPC(Scene scene)
        {
            uiText = new UIText(name, 16, Vector.Zero);
            uiText.format.Alignment = StringAlignment.Center;
            uiText.format.LineAlignment = StringAlignment.Center;
            uiText.color = Color.White;
            uiText.Layer = UILayers.World;
            scene.AddUI(uiText);
        }

        public override void Update()
        {
            base.Update();

            uiText.text = name;
            uiText.position = Camera.WorldPosToScreen(this.transform.Position + Vector.Up * transform.Size.y / 2 + Vector.Up * 0.4f);
        }
    }
}
