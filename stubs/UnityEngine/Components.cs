// Stand-in for the game engine's components and assets (UnityEngine, version-4 API), not the engine: plain stores,
// with no rendering and no real audio; a sound prints its clip's name.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        /// <summary>
        /// Bounds here are the object's scale around its position, as if every sprite were one unit
        /// square; Unity sizes them from the sprite.
        /// </summary>
        public Bounds bounds => new Bounds(transform.position, Vector3.Abs(transform.localScale));
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class Sprite : Object { }

    public class Texture : Object { }

    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        public AudioClip clip;

        /// <summary>
        /// This only prints the clip's name; Unity plays the sound.
        /// </summary>
        public void PlayOneShot(AudioClip clip) => Console.WriteLine("sound " + clip?.name);
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public class LineRenderer : Component
    {
        public Vector3[] positions = new Vector3[0];
        public float startWidth, endWidth;
        public Color startColor, endColor;

        public void SetVertexCount(int count) => positions = new Vector3[count];
        public void SetPosition(int index, Vector3 position) => positions[index] = position;

        public void SetWidth(float start, float end)
        {
            startWidth = start;
            endWidth = end;
        }

        public void SetColors(Color start, Color end)
        {
            startColor = start;
            endColor = end;
        }
    }

    public class Animator : Component
    {
        readonly Dictionary<string, float> values = new Dictionary<string, float>();

        public void SetBool(string name, bool value) => values[name] = value ? 1 : 0;
        public bool GetBool(string name) => values.GetValueOrDefault(name) != 0;
        public void SetFloat(string name, float value) => values[name] = value;
    }

    /// <summary>An orthographic camera: orthographicSize is half the height of the view in world units.</summary>
    public class Camera : Component
    {
        public float orthographicSize = 5;

        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unit = 2 * orthographicSize / Screen.height;
            var c = transform.position;
            return new Vector3(c.x + (position.x - Screen.width / 2f) * unit, c.y + (position.y - Screen.height / 2f) * unit, position.z);
        }
    }
}
