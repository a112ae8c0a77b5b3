// Stand-in for UnityEngine's value types, assets and static services (the Unity engine can't run
// here): only the members the game's scripts call. Debug.Log writes to standard error.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static implicit operator Vector3(Vector2 v)
        {
            return new Vector3(v.x, v.y, 0f);
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public struct Color32
    {
        public byte r;
        public byte g;
        public byte b;
        public byte a;

        public Color32(byte r, byte g, byte b, byte a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static implicit operator Color(Color32 c)
        {
            return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
        }
    }

    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    /// <summary>
    /// A placeholder picture: a name and a size, no pixels.
    /// </summary>
    public class Sprite : Object
    {
        public Rect rect;
    }

    /// <summary>
    /// A placeholder sound: a name, no samples.
    /// </summary>
    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        /// <summary>
        /// Nothing is heard here: the clip's name is logged.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
        {
            Debug.Log("AudioSource plays " + clip.name);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitForEndOfFrame
    {
    }

    public static class Random
    {
        static System.Random draws = new System.Random();

        public static void InitState(int seed)
        {
            draws = new System.Random(seed);
        }

        /// <summary>
        /// From min up to, not including, max; min when the range is empty.
        /// </summary>
        public static int Range(int min, int max)
        {
            return min < max ? draws.Next(min, max) : min;
        }
    }

    public static class Mathf
    {
        public static float Pow(float f, float p)
        {
            return (float)Math.Pow(f, p);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message == null ? "Null" : message.ToString());
        }
    }

    public static class Screen
    {
        /// <summary>
        /// There is no window here: nothing to resize.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
        }
    }

    public static class Application
    {
        /// <summary>
        /// Sends OnApplicationQuit to every behaviour, writes PlayerPrefs and ends the frames.
        /// </summary>
        public static void Quit()
        {
            Host.Quit();
        }
    }
}
