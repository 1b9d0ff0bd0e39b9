// A plain stand-in for the Unity engine: animation parameters, sound, sprites and UI text. There is no
// renderer and no sound: each records what the scripts set or call.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public void SetFloat(string name, float value) { parameters[name] = value; }
        public void SetInteger(string name, int value) { parameters[name] = value; }
        public void SetBool(string name, bool value) { parameters[name] = value; }

        public float GetFloat(string name) { return Get<float>(name); }
        public int GetInteger(string name) { return Get<int>(name); }
        public bool GetBool(string name) { return Get<bool>(name); }

        T Get<T>(string name)
        {
            return parameters.TryGetValue(name, out object value) ? (T)value : default(T);
        }
    }

    public class AudioSource : Behaviour
    {
        public int playCount;
        public int pauseCount;

        public void Play() { playCount++; }
        public void Pause() { pauseCount++; }
    }

    public class AudioClip : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public bool flipX;
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
        public Color color;
    }
}
