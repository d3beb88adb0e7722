// Stand-in for the Unity engine, not the engine: value types, the animator, the sound output, the
// phone's vibration and the Android activity. The device parts print and record each call
// (Engine.Calls) and never call the game back by themselves.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0, 0, 0);

        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public enum Space { World, Self }

    public class HideInInspector : Attribute { }

    public class Animator : Behaviour
    {
        private readonly Dictionary<string, int> integers = new Dictionary<string, int>();
        public float speed = 1;

        public void SetInteger(string name, int value) => integers[name] = value;

        public int GetInteger(string name) => integers.GetValueOrDefault(name);
    }

    public class AudioClip : Object { }

    public class AudioListener : Behaviour { }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Engine.Record("Play " + name);
        }

        public void Pause()
        {
            isPlaying = false;
            Engine.Record("Pause " + name);
        }

        public void PlayOneShot(AudioClip clip) => Engine.Record("PlayOneShot " + clip.name);
    }

    public static class Handheld
    {
        public static void Vibrate() => Engine.Record("Vibrate");
    }

    public class AndroidJavaObject : IDisposable
    {
        /// <summary>The stand-in has one Java object, the current activity.</summary>
        public T GetStatic<T>(string fieldName) => (T)(object)new AndroidJavaObject();

        public void Call(string methodName, params object[] args) => Engine.Record(string.Join(" ", args.Prepend(methodName)));

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { }
    }
}
