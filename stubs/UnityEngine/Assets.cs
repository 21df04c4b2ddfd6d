// Stand-in for Unity (UnityEngine): plain assets and components the scripts name (Sprite, textures,
// Material, audio, Animation, CanvasGroup, ParticleSystem, Camera, PolygonCollider2D). Nothing is
// drawn or heard; each keeps the state that the scripts set and read.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Sprite : Object { }

    public class Material : Object { }

    public class Texture : Object { }

    public class Texture2D : Texture
    {
        internal readonly int width, height;
        internal readonly Color[] pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = Enumerable.Repeat(Color.white, width * height).ToArray();
        }
    }

    public static class Graphics
    {
        /// <summary>Copies a block of pixels of mip level 0 (one element, one mip level here).</summary>
        public static void CopyTexture(Texture src, int srcElement, int srcMip, int srcX, int srcY, int srcWidth, int srcHeight,
            Texture dst, int dstElement, int dstMip, int dstX, int dstY)
        {
            var s = (Texture2D)src;
            var d = (Texture2D)dst;
            if (srcX + srcWidth > s.width || srcY + srcHeight > s.height || dstX + srcWidth > d.width || dstY + srcHeight > d.height)
                throw new ArgumentException("CopyTexture called with region out of bounds");
            for (int y = 0; y < srcHeight; y++)
                Array.Copy(s.pixels, (srcY + y) * s.width + srcX, d.pixels, (dstY + y) * d.width + dstX, srcWidth);
        }
    }

    public class AudioClip : Object
    {
        /// <summary>Seconds the clip plays for.</summary>
        public float length { get; set; } = 1;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1;
        public float pitch = 1;
        double startedAt = double.NaN;

        public void Play() => startedAt = Engine.time;

        public void Stop() => startedAt = double.NaN;

        public bool isPlaying => !double.IsNaN(startedAt) && clip != null && (loop || Engine.time - startedAt < clip.length);

        /// <summary>True once Play has run and the clip has played to its end without Stop.</summary>
        internal bool played => !double.IsNaN(startedAt) && !isPlaying;
    }

    public class Animation : Behaviour
    {
        internal string lastPlayed;

        public bool Play() => Play("");

        public bool Play(string animationName)
        {
            lastPlayed = animationName;
            return true;
        }
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
    }

    public class ParticleSystem : MonoBehaviour
    {
        double enabledAt;

        void OnEnable() => enabledAt = Engine.time;

        /// <summary>A placeholder system emits for one second after its object was enabled.</summary>
        public bool IsAlive() => Engine.time - enabledAt < 1;
    }

    public class Camera : Behaviour
    {
        public Vector3 ScreenToWorldPoint(Vector3 position) => position + transform.position;
    }

    public class PolygonCollider2D : Behaviour
    {
        public Vector2[] points = new Vector2[0];

        /// <summary>Whether a world point lies inside the polygon placed at this transform's position.</summary>
        public bool OverlapPoint(Vector2 point)
        {
            Vector2 p = point - (Vector2)transform.position;
            bool inside = false;
            for (int i = 0, j = points.Length - 1; i < points.Length; j = i++)
                if ((points[i].y > p.y) != (points[j].y > p.y) &&
                    p.x < (points[j].x - points[i].x) * (p.y - points[i].y) / (points[j].y - points[i].y) + points[i].x)
                    inside = !inside;
            return inside;
        }
    }
}
