// Stand-in for Unity's rendering, audio and animation components (Unity engine). Nothing is
// drawn, heard or animated: renderers keep their values, AudioSource records the clips it is
// asked to play, Animator keeps its parameters. Sprite, Texture, Material and Font are blanks.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object { }
    public class Texture : Object { }
    public class Texture2D : Texture { }
    public class Font : Object { }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public string sortingLayerName = "Default";
        public int sortingOrder;
        public Material material = new Material();
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX;
    }

    public class TrailRenderer : Renderer
    {
        public float time = 5f;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// The aspect is fixed at 16:9 unless set. In Unity it follows the screen or target texture
        /// until a script sets it.
        /// </summary>
        public float aspect = 16f / 9f;
        public float orthographicSize = 5f;

        public static Camera main
        {
            get
            {
                GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
                return go == null ? null : go.GetComponent<Camera>();
            }
        }
    }

    public class Canvas : Behaviour { }

    public class AudioSource : Behaviour
    {
        /// <summary>Stand-in hook: every clip this source was asked to play, in order.</summary>
        public readonly List<AudioClip> Played = new List<AudioClip>();

        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        public bool mute;
        private float playingUntil = -1f;

        public bool isPlaying { get { return Time.realtimeSinceStartup < playingUntil; } }

        public void Play()
        {
            if (clip == null) return;
            Played.Add(clip);
            // The end time uses the clip's length alone and ignores pitch. In Unity, a pitch of 2
            // ends a clip in half its length.
            playingUntil = loop ? float.MaxValue : Time.realtimeSinceStartup + clip.length;
        }

        public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (clip == null) return;
            Played.Add(clip);
            playingUntil = Mathf.Max(playingUntil, Time.realtimeSinceStartup + clip.length);
        }

        public void Stop() { playingUntil = -1f; }
    }

    public class Animator : Behaviour
    {
        private static readonly Dictionary<string, int> hashes = new Dictionary<string, int>();
        private readonly Dictionary<int, object> parameters = new Dictionary<int, object>();
        public float speed = 1f;

        /// <summary>Stand-in hook: every trigger set, by name, in order.</summary>
        public readonly List<string> Triggers = new List<string>();

        public static int StringToHash(string name)
        {
            int hash;
            // Ids are handed out as 1, 2, 3 in order of first use. Unity hashes the name itself,
            // so the same name gives the same id whatever the order.
            if (!hashes.TryGetValue(name, out hash)) hashes[name] = hash = hashes.Count + 1;
            return hash;
        }

        private static string NameOf(int hash)
        {
            foreach (var pair in hashes) if (pair.Value == hash) return pair.Key;
            return hash.ToString();
        }

        public void SetTrigger(string name) { SetTrigger(StringToHash(name)); }
        public void SetTrigger(int id) { parameters[id] = true; Triggers.Add(NameOf(id)); }
        public void ResetTrigger(string name) { ResetTrigger(StringToHash(name)); }
        public void ResetTrigger(int id) { parameters[id] = false; }
        public void SetBool(string name, bool value) { parameters[StringToHash(name)] = value; }
        public void SetBool(int id, bool value) { parameters[id] = value; }
        public bool GetBool(string name) { return GetBool(StringToHash(name)); }
        public bool GetBool(int id) { object v; return parameters.TryGetValue(id, out v) && v is bool && (bool)v; }
        public void SetFloat(string name, float value) { parameters[StringToHash(name)] = value; }
        public void SetFloat(int id, float value) { parameters[id] = value; }
        public float GetFloat(string name) { return GetFloat(StringToHash(name)); }
        public float GetFloat(int id) { object v; return parameters.TryGetValue(id, out v) && v is float ? (float)v : 0f; }
        public void SetInteger(string name, int value) { parameters[StringToHash(name)] = value; }
        public int GetInteger(string name) { object v; return parameters.TryGetValue(StringToHash(name), out v) && v is int ? (int)v : 0; }
    }
}
