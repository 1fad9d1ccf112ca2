// A stand-in for the Unity engine, not the engine: what the scripts set on textures, renderers, GUI,
// UI, animation, sound and light. Nothing is drawn or heard; the values are kept for the host to show.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object { }

    public class Texture2D : Texture { }

    public class Shader : Object
    {
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        public Color color = new Color(1, 1, 1, 1);
        public Shader shader;
    }

    public class Renderer : Behaviour
    {
        public Material sharedMaterial;

        // The engine would copy the shared material for this renderer here; one is enough for the scripts.
        public Material material { get => sharedMaterial ??= new Material(); set => sharedMaterial = value; }
    }

    public class LineRenderer : Renderer
    {
        public Vector3[] positions = new Vector3[2];

        public void SetPosition(int index, Vector3 position) => positions[index] = position;
    }

    public class GUIText : Behaviour
    {
        public string text = "";
    }

    public class GUITexture : Behaviour
    {
        public Texture texture;
    }

    public static class GUI
    {
        /// <summary>True when the left button is released inside position, in GUI points (origin top left).</summary>
        public static bool Button(Rect position, Texture image, string style) =>
            Input.GetMouseButtonUp(0) && position.Contains(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
    }

    /// <summary>A clip of length seconds; an endless length stands for a looping clip.</summary>
    public class AnimationClip : Object
    {
        public float length = 1;
    }

    public class Animation : Behaviour
    {
        public List<AnimationClip> clips = new List<AnimationClip>();
        public string playing;
        float mEnd;

        public bool isPlaying => playing != null && Time.time < mEnd;

        /// <summary>Plays the named clip; the same clip while it plays keeps running.</summary>
        public bool Play(string animation)
        {
            var clip = clips.Find(c => c.name == animation);
            if (clip == null) return false;
            if (!isPlaying || playing != animation) mEnd = Time.time + clip.length;
            playing = animation;
            return true;
        }
    }

    /// <summary>Keeps its parameters and the state last crossfaded to; there is no state machine.</summary>
    public class Animator : Behaviour
    {
        public Dictionary<string, bool> parameters = new Dictionary<string, bool>();
        public string state;

        public void SetTrigger(string name) => parameters[name] = true;
        public void SetBool(string name, bool value) => parameters[name] = value;
        public void CrossFade(string stateName, float transitionDuration) => state = stateName;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public bool isPlaying;

        public void Play() => isPlaying = true;
    }

    public class Light : Behaviour { }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Color color = new Color(1, 1, 1, 1);
    }
}
