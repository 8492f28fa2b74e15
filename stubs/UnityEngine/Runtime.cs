// Stands in for the Unity engine's input, saved preferences, resources, sound, screen, cursor,
// camera and application services. What a player would see or hear of them is printed, a line
// each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// The keyboard: the host presses a key for one frame.
    /// </summary>
    public static class Input
    {
        private static KeyCode? down;
        private static KeyCode? held;

        public static bool GetKeyDown(KeyCode key)
        {
            return down == key;
        }

        public static bool GetKey(KeyCode key)
        {
            return down == key || held == key;
        }

        /// <summary>
        /// Stand-in only: the key goes down in the next frame, with another one held if given.
        /// </summary>
        public static void Press(KeyCode key, KeyCode? heldKey = null)
        {
            down = key;
            held = heldKey;
        }

        internal static void EndFrame()
        {
            down = null;
            held = null;
        }
    }

    /// <summary>
    /// Saved preferences, kept a line a key in a file of the working folder so that they survive
    /// a restart.
    /// </summary>
    public static class PlayerPrefs
    {
        private const string FilePath = "PlayerPrefs.txt";

        public static bool HasKey(string key)
        {
            return Read().ContainsKey(key);
        }

        public static string GetString(string key)
        {
            return Read().TryGetValue(key, out string value) ? value : "";
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return int.TryParse(GetString(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out int value) ? value : defaultValue;
        }

        public static float GetFloat(string key)
        {
            return float.TryParse(GetString(key), NumberStyles.Float, CultureInfo.InvariantCulture, out float value) ? value : 0;
        }

        public static void SetString(string key, string value)
        {
            Dictionary<string, string> prefs = Read();
            prefs[key] = value;
            Write(prefs);
        }

        public static void SetInt(string key, int value)
        {
            SetString(key, value.ToString(CultureInfo.InvariantCulture));
        }

        public static void SetFloat(string key, float value)
        {
            SetString(key, value.ToString(CultureInfo.InvariantCulture));
        }

        public static void DeleteKey(string key)
        {
            Dictionary<string, string> prefs = Read();
            prefs.Remove(key);
            Write(prefs);
        }

        public static void DeleteAll()
        {
            File.Delete(FilePath);
        }

        private static Dictionary<string, string> Read()
        {
            if (!File.Exists(FilePath))
            {
                return new Dictionary<string, string>();
            }
            return File.ReadAllLines(FilePath).Select(line => line.Split('\t', 2)).ToDictionary(pair => pair[0], pair => pair[1]);
        }

        private static void Write(Dictionary<string, string> prefs)
        {
            File.WriteAllLines(FilePath, prefs.Select(pair => pair.Key + "\t" + pair.Value));
        }
    }

    /// <summary>
    /// Loads what lies under the Resources/ folder that the build copies beside the program.
    /// </summary>
    public static class Resources
    {
        /// <summary>
        /// The path has no extension; a WAV file gives an AudioClip, any other a Texture2D, and
        /// a path with no file gives null.
        /// </summary>
        public static Object Load(string path)
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string file = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            if (file == null)
            {
                return null;
            }
            Object asset = Path.GetExtension(file) == ".wav" ? new AudioClip() : (Object)new Texture2D();
            asset.name = Path.GetFileName(path);
            return asset;
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path) as T;
        }
    }

    /// <summary>
    /// A picture for the UI.
    /// </summary>
    public class Sprite : Object
    {
    }

    /// <summary>
    /// A picture, such as a cursor.
    /// </summary>
    public class Texture2D : Object
    {
    }

    /// <summary>
    /// A sound.
    /// </summary>
    public class AudioClip : Object
    {
    }

    /// <summary>
    /// Draws a sprite outside the UI.
    /// </summary>
    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
    }

    /// <summary>
    /// Plays sounds at its volume; each change and each sound is printed.
    /// </summary>
    public class AudioSource : Behaviour
    {
        private float level = 1;

        public float volume
        {
            get
            {
                return this.level;
            }
            set
            {
                this.level = value;
                Console.WriteLine(FormattableString.Invariant($"volume: {this.name} {value}"));
            }
        }

        public void Play()
        {
            Console.WriteLine(FormattableString.Invariant($"music: playing at volume {this.level}"));
        }

        public void PlayOneShot(AudioClip clip)
        {
            Console.WriteLine(FormattableString.Invariant($"sound: {clip?.name} at volume {this.level}"));
        }
    }

    /// <summary>
    /// The camera; main is the first one in the scene.
    /// </summary>
    public class Camera : Behaviour
    {
        public Color32 backgroundColor;

        public static Camera main
        {
            get { return (Camera)Object.FindObjectOfType(typeof(Camera)); }
        }
    }

    public enum CursorMode
    {
        Auto,
        ForceSoftware
    }

    /// <summary>
    /// The mouse cursor; a change is printed.
    /// </summary>
    public static class Cursor
    {
        private static Texture2D current;

        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode)
        {
            if (texture != current)
            {
                current = texture;
                Console.WriteLine("cursor: " + (texture == null ? "default" : texture.name));
            }
        }
    }

    /// <summary>
    /// A screen mode.
    /// </summary>
    public struct Resolution
    {
        public int width;
        public int height;
        public int refreshRate;
    }

    /// <summary>
    /// A stand-in monitor: its modes, the window's size and the mode set, kept under Unity's own
    /// preference keys.
    /// </summary>
    public static class Screen
    {
        public static readonly Resolution[] resolutions =
        {
            new Resolution { width = 800, height = 600, refreshRate = 60 },
            new Resolution { width = 1024, height = 576, refreshRate = 60 },
            new Resolution { width = 1280, height = 720, refreshRate = 60 },
            new Resolution { width = 1920, height = 1080, refreshRate = 60 },
            new Resolution { width = 1920, height = 1080, refreshRate = 144 }
        };

        public static Resolution currentResolution
        {
            get { return resolutions[3]; }
        }

        public static int width
        {
            get { return PlayerPrefs.GetInt("Screenmanager Resolution Width", currentResolution.width); }
        }

        public static int height
        {
            get { return PlayerPrefs.GetInt("Screenmanager Resolution Height", currentResolution.height); }
        }

        /// <summary>
        /// Full screen is saved as Unity's full-screen window mode, 1, and a window as 3.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            PlayerPrefs.SetInt("Screenmanager Resolution Width", width);
            PlayerPrefs.SetInt("Screenmanager Resolution Height", height);
            PlayerPrefs.SetInt("Screenmanager Fullscreen mode", fullscreen ? 1 : 3);
            Console.WriteLine("screen: " + width + " x " + height + (fullscreen ? ", full screen" : ", windowed"));
        }
    }

    /// <summary>
    /// The running program: quitting and opening a web page are printed.
    /// </summary>
    public static class Application
    {
        public static event Action quitting;

        public static void Quit()
        {
            Console.WriteLine("quit");
            if (quitting != null)
            {
                quitting();
            }
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("url: " + url);
        }
    }
}
