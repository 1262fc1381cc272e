// Stand-in for the Unity engine (UnityEngine): Input. Keys held, pressed and released this frame
// (the host presses them), and the virtual buttons of ProjectSettings/InputManager.asset.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
        Quote = 39, Comma = 44, Minus = 45, Period = 46, Slash = 47,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        Semicolon = 59, Equals = 61, LeftBracket = 91, Backslash = 92, RightBracket = 93, BackQuote = 96,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127,
        Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
        KeypadPeriod = 266, KeypadDivide = 267, KeypadMultiply = 268, KeypadMinus = 269, KeypadPlus = 270,
        KeypadEnter = 271, KeypadEquals = 272,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
        Insert = 277, Home = 278, End = 279, PageUp = 280, PageDown = 281,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12, F13, F14, F15,
        Numlock = 300, CapsLock = 301, ScrollLock = 302,
        RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306, RightAlt = 307, LeftAlt = 308,
        Print = 316, SysReq = 317, Break = 318, Menu = 319,
        Mouse0 = 323, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> seguradas = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> descidas = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> subidas = new HashSet<KeyCode>();
        static Dictionary<string, KeyCode[]> botoes;

        internal static void Pressiona(KeyCode k)
        {
            if (seguradas.Add(k)) descidas.Add(k);
        }

        internal static void Solta(KeyCode k)
        {
            if (seguradas.Remove(k)) subidas.Add(k);
        }

        internal static void FimDoFrame()
        {
            descidas.Clear();
            subidas.Clear();
        }

        internal static void Zera()
        {
            seguradas.Clear();
            FimDoFrame();
        }


        /// <summary>
        /// Keys come only from what the host presses and releases, never from a keyboard or other
        /// device as in Unity.
        /// </summary>
        public static bool GetKey(KeyCode key) => seguradas.Contains(key);
        public static bool GetKeyDown(KeyCode key) => descidas.Contains(key);
        public static bool GetKeyUp(KeyCode key) => subidas.Contains(key);

        public static bool GetButtonUp(string buttonName) => Botao(buttonName).Any(GetKeyUp);


        /// <summary>A key by Unity's input-manager name ("p", "f12", "left shift", "[/]"...).</summary>
        internal static KeyCode Tecla(string nome)
        {
            string n = nome.Trim().ToLowerInvariant();
            if (n.Length == 1 && char.IsDigit(n[0])) return KeyCode.Alpha0 + (n[0] - '0');
            if (n.StartsWith("[") && n.EndsWith("]"))
            {
                string k = n.Substring(1, n.Length - 2);
                switch (k)
                {
                    case "/": return KeyCode.KeypadDivide;
                    case "*": return KeyCode.KeypadMultiply;
                    case "-": return KeyCode.KeypadMinus;
                    case "+": return KeyCode.KeypadPlus;
                    case "enter": return KeyCode.KeypadEnter;
                    default: if (k.Length == 1 && char.IsDigit(k[0])) return KeyCode.Keypad0 + (k[0] - '0'); break;
                }
            }
            switch (n)
            {
                case "up": return KeyCode.UpArrow;
                case "down": return KeyCode.DownArrow;
                case "left": return KeyCode.LeftArrow;
                case "right": return KeyCode.RightArrow;
                case "enter": return KeyCode.Return;
                case "left ctrl": return KeyCode.LeftControl;
                case "right ctrl": return KeyCode.RightControl;
                case ".": return KeyCode.Period;
                case ",": return KeyCode.Comma;
            }
            if (Enum.TryParse(n.Replace(" ", ""), true, out KeyCode kc)) return kc;
            throw new ArgumentException("Input Key named: " + nome + " is unknown");
        }

        static KeyCode[] Botao(string nome)
        {
            if (botoes == null) botoes = LeInputManager();
            if (!botoes.TryGetValue(nome, out var b))
                throw new ArgumentException("Input Button " + nome + " is not setup.\n To change the input settings use: Edit -> Settings -> Input");
            return b;
        }

        /// <summary>Reads ProjectSettings/InputManager.asset, looked for upward from the working
        /// folder and from the program's folder.</summary>
        static Dictionary<string, KeyCode[]> LeInputManager()
        {
            var mapa = new Dictionary<string, KeyCode[]>();
            string arquivo = null;
            foreach (var inicio in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
            {
                for (var d = new DirectoryInfo(inicio); d != null && arquivo == null; d = d.Parent)
                {
                    string c = Path.Combine(d.FullName, "ProjectSettings", "InputManager.asset");
                    if (File.Exists(c)) arquivo = c;
                }
            }
            // With no asset found the map stays empty, so every button name throws as not set up;
            // Unity always has the project's input settings.
            if (arquivo == null) return mapa;
            string atual = null;
            var pos = new List<KeyCode>();
            void Fecha()
            {
                // When several axes share a name, only the first one's keys count; Unity treats
                // same-named axes as one button that any of their keys triggers.
                if (atual != null && !mapa.ContainsKey(atual)) mapa[atual] = pos.ToArray();
                pos.Clear();
            }
            foreach (var linha in File.ReadAllLines(arquivo))
            {
                string l = linha.Trim();
                int i = l.IndexOf(':');
                if (i < 0) continue;
                string chave = l.Substring(0, i).Trim(), valor = l.Substring(i + 1).Trim();
                if (chave == "m_Name") { Fecha(); atual = valor; }
                else if (valor.Length > 0 && (chave == "positiveButton" || chave == "altPositiveButton")) pos.Add(Tecla(valor));
            }
            Fecha();
            return mapa;
        }
    }
}
