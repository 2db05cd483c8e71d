// Stand-in for the Unity engine: art assets (Sprite, Texture2D, AudioClip, Material, AnimationClip) as blank placeholders with a name.
namespace UnityEngine
{
    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D() { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public Sprite() { }
        public Texture2D texture { get; set; }
        public Rect rect { get; set; }
        public Vector2 pivot { get; set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) =>
            new Sprite { texture = texture, rect = rect, pivot = pivot, name = texture != null ? texture.name : "" };
    }

    public class AudioClip : Object
    {
        public AudioClip() { }
        /// <summary>
        /// Settable here, though Unity's AudioClip.length is read-only; AudioSource.isPlaying reads
        /// it.
        /// </summary>
        public float length { get; set; }
    }

    public class Material : Object
    {
        public Material() { }
    }

    public class AnimationClip : Object
    {
        public AnimationClip() { }
        public float length { get; set; }
    }
}
