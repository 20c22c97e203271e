// Stand-in for the Unity engine's built-in components and assets: Camera (one orthographic mapping
// between world units and screen pixels), Canvas, RectTransformUtility, Rigidbody2D, Collider2D,
// CircleCollider2D, SpriteRenderer, Animator, Material, Sprite, AudioClip and AudioSource. Nothing is
// drawn or heard: each keeps the state the game sets so that a host can show it.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>Half the view's height in world units.</summary>
        public float orthographicSize = 9.6f;
        public int pixelWidth = 1080;
        public int pixelHeight = 1920;

        /// <summary>The enabled camera tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                GameObject go = GameObject.FindWithTag("MainCamera");
                return go == null ? null : go.GetComponent<Camera>();
            }
        }

        private float PixelsPerUnit { get { return pixelHeight / (2 * orthographicSize); } }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 d = position - transform.position;
            return new Vector3(d.x * PixelsPerUnit + pixelWidth / 2f, d.y * PixelsPerUnit + pixelHeight / 2f, d.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            return new Vector3((position.x - pixelWidth / 2f) / PixelsPerUnit + c.x, (position.y - pixelHeight / 2f) / PixelsPerUnit + c.y, position.z + c.z);
        }
    }

    public class Canvas : Behaviour
    {
    }

    public static class RectTransformUtility
    {
        /// <summary>The point relative to the rectangle's centre (a screen-space overlay canvas).</summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = screenPoint - (Vector2)rect.position;
            return true;
        }
    }

    /// <summary>Each physics step moves its transform by velocity × dt.</summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    /// <summary>Tested as a circle; enabled ones on active objects send trigger messages.</summary>
    public class Collider2D : Behaviour
    {
        private static int s_Count;
        internal readonly int m_Id = ++s_Count;

        internal virtual float Radius { get { return 0f; } }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override float Radius { get { return radius; } }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> m_Bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) { m_Bools[name] = value; }

        public bool GetBool(string name) { return m_Bools.TryGetValue(name, out bool v) && v; }
    }

    public class Material : Object
    {
        private readonly Dictionary<string, float> m_Floats = new Dictionary<string, float>();
        private readonly Dictionary<string, Vector4> m_Vectors = new Dictionary<string, Vector4>();

        public void SetFloat(string name, float value) { m_Floats[name] = value; }
        public void SetVector(string name, Vector4 value) { m_Vectors[name] = value; }
    }

    /// <summary>A blank placeholder: only its name.</summary>
    public class Sprite : Object
    {
    }

    /// <summary>A blank placeholder: only its name.</summary>
    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;

        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; }
        /// <summary>Plays the clip once beside the current one; nothing is heard.</summary>
        public void PlayOneShot(AudioClip oneShot) { }
    }
}
