// A stand-in for the Unity engine: what draws or sounds only holds its state here.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// These classes only hold what the game sets. Material.GetFloat gives 0 for a property never
    /// set, where Unity reads the shader's value.
    /// </summary>
    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public Bounds bounds;
        public Material material = new Material();
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color;
    }

    public class Sprite : Object
    {
    }

    public class Material : Object
    {
        readonly Dictionary<int, float> floats = new Dictionary<int, float>();

        public void SetFloat(int nameID, float value)
        {
            floats[nameID] = value;
        }

        public float GetFloat(int nameID)
        {
            return floats.TryGetValue(nameID, out float value) ? value : 0f;
        }
    }

    public static class Shader
    {
        static readonly Dictionary<string, int> ids = new Dictionary<string, int>();

        public static int PropertyToID(string name)
        {
            if (!ids.TryGetValue(name, out int id))
                ids[name] = id = ids.Count + 1;
            return id;
        }
    }

    public class AudioClip : Object
    {
    }

    /// <summary>Plays nothing, so isPlaying stays false.</summary>
    public class AudioSource : Component
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;

        public bool isPlaying
        {
            get { return false; }
        }

        public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
        {
        }
    }

    public class Animator : Component
    {
        public float speed = 1f;
    }

    public class ParticleSystem : Component
    {
        public void Play()
        {
        }
    }
}
