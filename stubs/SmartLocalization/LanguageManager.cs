// Replacement for the SmartLocalization library: one plain JSON file per language in
// Resources/Languages (key -> text), named by the culture's code ("en", "tr-TR").
// ChangeLanguage loads a file; GetTextValue reads the loaded language; English is loaded first.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;
using UnityEngine;

namespace SmartLocalization
{
    public class SmartCultureInfo
    {
        public string languageCode;
        public string englishName;
        public string nativeName;
        public bool isRightToLeft;

        public SmartCultureInfo(string languageCode, string englishName, string nativeName, bool isRightToLeft)
        {
            this.languageCode = languageCode;
            this.englishName = englishName;
            this.nativeName = nativeName;
            this.isRightToLeft = isRightToLeft;
        }
    }

    public class LanguageManager
    {
        static LanguageManager instance;
        Dictionary<string, string> texts = new Dictionary<string, string>();

        public static LanguageManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new LanguageManager();
                    instance.Load("en");
                }
                return instance;
            }
        }

        internal static void Unload() { instance = null; }

        /// <summary>The code of the language loaded now.</summary>
        public string CurrentLanguage { get; private set; }

        static string FileFor(string code) { return Path.Combine(System.AppContext.BaseDirectory, "Resources", "Languages", code + ".json"); }

        bool Load(string code)
        {
            if (!File.Exists(FileFor(code))) return false;
            texts = JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FileFor(code)));
            CurrentLanguage = code;
            return true;
        }

        public void ChangeLanguage(SmartCultureInfo culture)
        {
            if (!Load(culture.languageCode)) Debug.LogError("SmartLocalization: no language file for " + culture.languageCode);
        }

        public string GetTextValue(string key)
        {
            return texts.TryGetValue(key, out string text) ? text : null;
        }

        /// <summary>The machine's UI language when a file for it exists, else null.</summary>
        public SmartCultureInfo GetDeviceCultureIfSupported()
        {
            CultureInfo culture = CultureInfo.CurrentUICulture;
            foreach (string code in new[] { culture.Name, culture.TwoLetterISOLanguageName })
                if (code != "" && File.Exists(FileFor(code)))
                    return new SmartCultureInfo(code, culture.EnglishName, culture.NativeName, false);
            return null;
        }
    }
}
