// Stand-in for Unity's art assets and the canvas (Sprite, Texture, Texture2D, Canvas): blank holders.
namespace UnityEngine
{
    public class Texture : Object
    {
        protected Texture() { }
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        Texture2D() { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public sealed class Sprite : Object
    {
        Sprite() { }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { name = "" }; }
    }

    public sealed class Canvas : Behaviour { public Camera worldCamera { get; set; } }
}
