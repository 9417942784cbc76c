/*
 * Stand-in for Unity's static services: Debug, Time, Input, Screen, Application, QualitySettings,
 * PlayerPrefs (kept in memory), Random and Resources (files under Resources/ beside the program).
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public class Logger
    {
        public bool logEnabled { get; set; } = true;
    }

    public static class Debug
    {
        public static Logger unityLogger { get; } = new Logger();

        public static void Log(object message)
        {
            if (unityLogger.logEnabled)
            {
                Console.WriteLine(message);
            }
        }

        public static void LogFormat(string format, params object[] args)
        {
            Log(string.Format(format, args));
        }

        public static void LogError(object message)
        {
            // Written to the console exactly as Log, where Unity records it as an error.
            Log(message);
        }
    }

    public static class Time
    {
        /// <summary>
        /// Counts frames, not real time: each Tick adds 1/60 s, so frame 90 reads 1.5.
        /// </summary>
        public static float time => Engine._frame / 60f;
        public static float deltaTime => 1f / 60f;
        public static float unscaledDeltaTime => 1f / 60f;
    }

    public static class Input
    {
        public static Vector3 mousePosition { get; set; }

        public static bool GetKeyDown(KeyCode key)
        {
            return Engine._pressedKey == key;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1080 by 1920 here, where Unity reports the real screen size.
        /// </summary>
        public static int width => 1080;
        public static int height => 1920;
        public static int sleepTimeout { get; set; }
        public static Rect safeArea { get; set; } = new Rect(0, 0, 1080, 1920);
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; }
        public static bool runInBackground { get; set; }

        public static void Quit()
        {
            foreach (var behaviour in Object.FindObjectsOfType<MonoBehaviour>())
            {
                Engine.Send(behaviour, "OnApplicationQuit");
            }
            Engine.QuitRequested = true;
        }
    }

    public static class QualitySettings
    {
        private static int _level = 5;

        public static string[] names { get; } = { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };

        public static int GetQualityLevel()
        {
            return _level;
        }

        public static void SetQualityLevel(int index, bool applyExpensiveChanges)
        {
            // Ignores applyExpensiveChanges and applies no settings; it only stores the index.
            _level = index;
        }
    }

    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, int> _ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            return _ints.TryGetValue(key, out var value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            _ints[key] = value;
        }
    }

    public static class Random
    {
        private static readonly System.Random _random = new System.Random();

        public static int Range(int minInclusive, int maxExclusive)
        {
            return maxExclusive <= minInclusive ? minInclusive : _random.Next(minInclusive, maxExclusive);
        }
    }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            var folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
            var file = Directory.Exists(folder)
                ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault()
                : null;
            if (file == null)
            {
                return null;
            }
            var text = File.ReadAllText(file);
            if (systemTypeInstance == typeof(TextAsset))
            {
                return new TextAsset { name = Path.GetFileName(path), text = text };
            }
            return (Object)FromJson(JToken.Parse(text), systemTypeInstance);
        }

        /// <summary>
        /// Does nothing in this stub.
        /// </summary>
        public static void UnloadUnusedAssets()
        {
        }

        /// <summary>Fills an asset's serialized fields from JSON, as Unity's JsonUtility does.</summary>
        private static object FromJson(JToken token, Type type)
        {
            if (token == null || token.Type == JTokenType.Null)
            {
                return null;
            }
            if (typeof(IList).IsAssignableFrom(type))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (var item in token)
                {
                    list.Add(FromJson(item, type.GetGenericArguments()[0]));
                }
                return list;
            }
            if (!typeof(Object).IsAssignableFrom(type))
            {
                return token.ToObject(type);
            }
            var asset = (Object)Activator.CreateInstance(type, true);
            asset.name = (string)token["name"];
            foreach (var field in Engine.SerializedFields(type))
            {
                if (token[field.Name] != null)
                {
                    field.SetValue(asset, FromJson(token[field.Name], field.FieldType));
                }
            }
            return asset;
        }
    }
}
