// Stand-in for Unity's engine: audio, animation, rendering and collider components, kept as state
// only (no sound, picture or physics), and the inspector attributes.
using System;

namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
        public void Pause() => isPlaying = false;
    }

    public class Animation : Behaviour
    {
        public bool Play(string animation) => true;
    }

    public class AnimationCurve
    {
        float timeStart, valueStart, timeEnd, valueEnd;

        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            return new AnimationCurve { timeStart = timeStart, valueStart = valueStart, timeEnd = timeEnd, valueEnd = valueEnd };
        }

        public float Evaluate(float time)
        {
            return Mathf.Lerp(valueStart, valueEnd, (time - timeStart) / (timeEnd - timeStart));
        }
    }

    public class Material : Object
    {
        // Nothing is rendered, so a texture offset has nothing to move.
        public void SetTextureOffset(string name, Vector2 value)
        {
        }
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public Material sharedMaterial { get; set; }
    }

    public class Collider : Component
    {
    }

    public static class RenderSettings
    {
        public static Material skybox { get; set; }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class HideInInspector : Attribute
    {
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
    }
}

namespace UnityEngine.Playables
{
    public class PlayableDirector : Behaviour
    {
    }
}
