/*
 * Stand-in for the Unity engine, not Unity: the small types, the frame time, the random numbers,
 * the log and PlayerPrefs, which keeps its keys in PlayerPrefs.json in the working directory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    public struct Color
    {
        public float r, g, b, a;

        public static Color white => new Color { r = 1, g = 1, b = 1, a = 1 };
    }

    // A blank placeholder: the art is not here, only its name.
    public class Sprite : Object
    {
        public Sprite(string name)
        {
            this.name = name;
        }
    }

    public class Collider2D : Behaviour
    {
    }

    // Plays nothing: keeps the parameters set and the state last played, for the host to read.
    public class Animator : Behaviour
    {
        public Dictionary<string, object> parameters = new Dictionary<string, object>();

        public string state;

        // A new instance starts with none set.
        internal override Component Copy(GameObject owner)
        {
            var copy = (Animator)base.Copy(owner);
            copy.parameters = new Dictionary<string, object>();
            return copy;
        }

        public void SetBool(string name, bool value)
        {
            parameters[name] = value;
        }

        public void SetInteger(string name, int value)
        {
            parameters[name] = value;
        }

        public void Play(string stateName)
        {
            state = stateName;
        }
    }

    public class SerializeField : Attribute
    {
    }

    public class MultilineAttribute : Attribute
    {
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Random
    {
        private static System.Random generator = new System.Random();

        public static int Range(int minInclusive, int maxExclusive)
        {
            return generator.Next(minInclusive, maxExclusive);
        }

        public static void InitState(int seed)
        {
            generator = new System.Random(seed);
        }
    }

    public static class Debug
    {
        /// <summary>
        /// Prints to standard output, unlike Unity, which writes to its console and log file.
        /// </summary>
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Application
    {
        /// <summary>
        /// Prints the address instead of opening it, unlike Unity, which opens it in a browser.
        /// </summary>
        public static void OpenURL(string url)
        {
            Console.WriteLine("Open URL: " + url);
        }
    }

    public static class PlayerPrefs
    {
        private const string FileName = "PlayerPrefs.json";

        private static readonly Dictionary<string, object> values = Load();

        public static bool HasKey(string key)
        {
            return values.ContainsKey(key);
        }

        public static int GetInt(string key)
        {
            return values.TryGetValue(key, out object value) && value is int number ? number : 0;
        }

        public static string GetString(string key)
        {
            return values.TryGetValue(key, out object value) && value is string text ? text : "";
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value);
        }

        public static void SetString(string key, string value)
        {
            Set(key, value);
        }

        public static void DeleteAll()
        {
            values.Clear();
            Save();
        }

        private static void Set(string key, object value)
        {
            values[key] = value;
            // Writes the file on every change, unlike Unity, which writes PlayerPrefs to disk on
            // Save or when the application quits.
            Save();
        }

        private static void Save()
        {
            File.WriteAllText(FileName, JsonSerializer.Serialize(values));
        }

        private static Dictionary<string, object> Load()
        {
            var loaded = new Dictionary<string, object>();
            if (File.Exists(FileName))
            {
                foreach (KeyValuePair<string, JsonElement> pair in JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FileName)))
                {
                    loaded[pair.Key] = pair.Value.ValueKind == JsonValueKind.Number ? pair.Value.GetInt32() : pair.Value.GetString();
                }
            }
            return loaded;
        }
    }
}
