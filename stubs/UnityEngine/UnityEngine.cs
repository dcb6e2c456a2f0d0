// Stand-in for the Unity engine's UnityEngine assembly, which is not here: only the members that
// src/ calls. Whoever plays the engine (the tests, the example) sets Time.deltaTime, calls Update
// once a frame and steps coroutines.
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Color
    {
        public float r, g, b, a;

        public static Color green => new Color { g = 1f, a = 1f };
    }

    public class Texture2D
    {
        Color[] mPixels;

        public int width { get; }
        public int height { get; }

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            mPixels = new Color[width * height];
        }

        public void SetPixels(Color[] colors)
        {
            mPixels = (Color[])colors.Clone();
        }

        public Color GetPixel(int x, int y)
        {
            return mPixels[y * width + x];
        }

        /// <summary>
        /// There is no GPU to upload the pixels to.
        /// </summary>
        public void Apply()
        {
        }
    }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch,
        English, Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic,
        Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese,
        Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish,
        Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown,
    }

    public static class Application
    {
        public static string persistentDataPath { get; set; } = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Briveria.Platform");

        /// <summary>
        /// The machine's UI language by its English name, trying the parent cultures in turn.
        /// </summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                for (var culture = CultureInfo.CurrentUICulture; culture.Name != ""; culture = culture.Parent)
                {
                    var name = new string(culture.EnglishName.Where(char.IsLetter).ToArray());
                    if (Enum.TryParse(name, out SystemLanguage language))
                        return language;
                }
                return SystemLanguage.Unknown;
            }
        }
    }

    public static class Time
    {
        public static float deltaTime { get; set; }
    }

    public static class QualitySettings
    {
        static int sLevel;

        public static string[] names { get; } = { "Very Low", "Low", "Medium", "High", "Very High", "Ultra" };

        public static void SetQualityLevel(int index)
        {
            sLevel = index;
        }

        public static int GetQualityLevel()
        {
            return sLevel;
        }
    }

    public static class Debug
    {
        public static void LogError(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    /// <summary>
    /// The engine steps a coroutine that yields this as an enumerator: it stays suspended while
    /// MoveNext, that is keepWaiting, is true.
    /// </summary>
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current => null;

        public bool MoveNext()
        {
            return keepWaiting;
        }

        public void Reset()
        {
        }
    }
}
