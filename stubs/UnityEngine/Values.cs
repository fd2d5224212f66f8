// A plain stand-in for the engine: its value types and static services, with only the members that
// the scripts call and the few settings that the start sets.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }
    }

    public struct Quaternion
    {
        public Vector3 eulerAngles;

        public static Quaternion Euler(float x, float y, float z)
        {
            // The angles are kept as given, whereas Unity turns them into a rotation whose
            // eulerAngles fall between 0 and 360.
            return new Quaternion { eulerAngles = new Vector3(x, y, z) };
        }
    }

    public struct Color
    {
        public float r, g, b, a;
        public static readonly Color black = new Color(0, 0, 0, 1);

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public struct Touch
    {
        public Vector2 position;
    }

    public enum FullScreenMovieControlMode { Hidden }
    public enum FullScreenMovieScalingMode { AspectFill }

    public class WaitForEndOfFrame
    {
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class Sprite : Object
    {
    }

    public static class Time
    {
        public static float timeScale = 1;

        public static float deltaTime
        {
            // This is a fixed 0.02 s scaled by timeScale, whereas Unity's deltaTime is the
            // measured length of each frame.
            get { return 0.02f * timeScale; }
        }
    }

    public static class Random
    {
        static readonly System.Random source = new System.Random();

        public static int Range(int min, int max)
        {
            return source.Next(min, max);
        }

        public static float Range(float min, float max)
        {
            // Max is never returned, whereas Unity's float Range includes it.
            return min + (float)source.NextDouble() * (max - min);
        }
    }

    public static class Input
    {
        // The fingers held on the screen, set by the host.
        public static Touch[] touches = new Touch[0];

        public static int touchCount
        {
            get { return touches.Length; }
        }

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }
    }

    public static class Screen
    {
        /// <summary>
        /// The width is fixed here, whereas Unity reports the real screen's width.
        /// </summary>
        public static int width = 1080;
    }

    public static class Application
    {
        public static void Quit()
        {
            Player.Quit = true;
        }
    }

    public static class Handheld
    {
        // The device's movie player: it names the movie and reads no file.
        public static void PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode)
        {
            Console.WriteLine("movie: " + path);
        }
    }

    // Kept in a plain file of key=value lines, written on each change.
    public static class PlayerPrefs
    {
        static string filePath;
        static Dictionary<string, int> values;

        // Where the file lies is the host's setting; a missing file starts empty.
        public static void Open(string path)
        {
            filePath = path;
            values = File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
        }

        public static bool HasKey(string key)
        {
            return values.ContainsKey(key);
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return values.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            // Unity writes prefs to disk at quit or on PlayerPrefs.Save, not on each change.
            values[key] = value;
            Save();
        }

        public static void DeleteKey(string key)
        {
            values.Remove(key);
            Save();
        }

        static void Save()
        {
            File.WriteAllLines(filePath, values.Select(p => p.Key + "=" + p.Value));
        }
    }
}
