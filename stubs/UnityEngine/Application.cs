// Stand-in for the Unity engine's Application, PlayerPrefs and WWW: scene loading, the data folder
// ($GAME_DATA, else a folder under the home), settings kept in one file there, and downloads of
// file:// and http(s):// addresses. Plain versions, not the engine's.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Http;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class Application
    {
        /// <summary>
        /// Always true in this stub. Unity gives false in the editor outside play mode.
        /// </summary>
        public static bool isPlaying { get { return true; } }

        public static SystemLanguage systemLanguage
        {
            get
            {
                // Only Korean and English are told apart here, and any other culture gives
                // Unknown. Unity names many more languages.
                switch (CultureInfo.CurrentCulture.TwoLetterISOLanguageName)
                {
                    case "ko": return SystemLanguage.Korean;
                    case "en": return SystemLanguage.English;
                    default: return SystemLanguage.Unknown;
                }
            }
        }

        internal static string dataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("GAME_DATA");
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".game-data");
                }
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static string temporaryCachePath
        {
            get { return Directory.CreateDirectory(Path.Combine(dataPath, "cache")).FullName; }
        }

        public static void LoadLevel(string name)
        {
            Engine.LoadLevel(name);
        }

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            // Only logs and sets Engine.quit, which ends RunSeconds. Unity closes the player.
            Engine.quit = true;
        }

        public static void OpenURL(string url)
        {
            // Only logs the address. Unity opens it in the system's browser.
            Debug.Log("OpenURL " + url);
        }
    }

    /// <summary>Settings kept as JSON in prefs.json of the data folder, written on every change.</summary>
    public static class PlayerPrefs
    {
        private static string file { get { return Path.Combine(Application.dataPath, "prefs.json"); } }

        private static Dictionary<string, string> load()
        {
            return File.Exists(file)
                ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(file))
                : new Dictionary<string, string>();
        }

        public static string GetString(string key, string defaultValue = "")
        {
            string value;
            return load().TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Dictionary<string, string> prefs = load();
            prefs[key] = value;
            File.WriteAllText(file, JsonConvert.SerializeObject(prefs));
        }

        public static void DeleteAll()
        {
            File.Delete(file);
        }
    }

    /// <summary>
    /// Fetches the address when made. A failed fetch leaves text empty and sets error.
    /// </summary>
    public sealed class WWW : IDisposable
    {
        private static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        private readonly byte[] _bytes = new byte[0];

        public WWW(string url)
        {
            this.url = url;
            try
            {
                // The fetch finishes inside the constructor, so isDone is already true when it
                // returns. Unity's WWW downloads in the background.
                if (url.StartsWith("file://")) _bytes = File.ReadAllBytes(new Uri(url).LocalPath);
                else if (url.StartsWith("http://") || url.StartsWith("https://")) _bytes = http.GetByteArrayAsync(url).GetAwaiter().GetResult();
                else error = "unsupported URL";
            }
            catch (Exception ex)
            {
                error = ex.Message;
            }
            isDone = true;
        }

        public string url { get; private set; }

        public bool isDone { get; private set; }

        public string error { get; private set; }

        public byte[] bytes { get { return _bytes; } }

        public string text { get { return System.Text.Encoding.UTF8.GetString(_bytes); } }

        /// <summary>
        /// A PNG gives a texture of its header's size; other bytes give Unity's 8 by 8 placeholder.
        /// </summary>
        public Texture2D texture
        {
            get
            {
                byte[] png = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A };
                bool isPng = _bytes.Length >= 24;
                for (int i = 0; isPng && i < png.Length; i++) isPng = _bytes[i] == png[i];
                if (!isPng) return new Texture2D(8, 8);
                return new Texture2D(bigEndian(16), bigEndian(20)) { name = url };
            }
        }

        private int bigEndian(int offset)
        {
            return (_bytes[offset] << 24) | (_bytes[offset + 1] << 16) | (_bytes[offset + 2] << 8) | _bytes[offset + 3];
        }

        public void Dispose()
        {
        }
    }
}
