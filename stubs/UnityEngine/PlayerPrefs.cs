// Stand-in for the Unity engine (UnityEngine): PlayerPrefs. Typed like Unity's (an int read as a
// float gives the default); Save writes PlayerPrefs.txt in Application.persistentDataPath, which
// is read back when the engine starts.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Typed values stay in memory and reach disk only through Save, as a tab-separated text file
    /// in the persistent data folder, read back by Carrega; Unity keeps them in a per-platform
    /// store and also writes them when the application quits.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> valores = new Dictionary<string, object>();

        static string Arquivo => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        public static void SetInt(string key, int value) => valores[key] = value;
        public static void SetFloat(string key, float value) => valores[key] = value;
        public static int GetInt(string key, int defaultValue = 0) => valores.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => valores.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => valores.TryGetValue(key, out var v) && v is string s ? s : defaultValue;

        /// <summary>One line a key: type, key and value separated by tabs (escaped).</summary>
        public static void Save()
        {
            var sb = new StringBuilder();
            foreach (var p in valores)
            {
                string tipo = p.Value is int ? "int" : p.Value is float ? "float" : "string";
                string valor = p.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : p.Value.ToString();
                sb.Append(tipo).Append('\t').Append(Escapa(p.Key)).Append('\t').Append(Escapa(valor)).Append('\n');
            }
            File.WriteAllText(Arquivo, sb.ToString());
        }

        internal static void Carrega()
        {
            valores.Clear();
            if (!File.Exists(Arquivo)) return;
            foreach (var linha in File.ReadAllLines(Arquivo))
            {
                var partes = linha.Split('\t');
                if (partes.Length != 3) continue;
                string chave = Desescapa(partes[1]), valor = Desescapa(partes[2]);
                switch (partes[0])
                {
                    case "int": valores[chave] = int.Parse(valor, CultureInfo.InvariantCulture); break;
                    case "float": valores[chave] = float.Parse(valor, CultureInfo.InvariantCulture); break;
                    default: valores[chave] = valor; break;
                }
            }
        }

        static string Escapa(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n");

        static string Desescapa(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length)
                {
                    char c = s[++i];
                    sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c);
                }
                else sb.Append(s[i]);
            }
            return sb.ToString();
        }
    }
}
