// Stand-in for the Unity engine: the host-facing side that Unity's player would be. The example
// (exemplo/) and the tests drive the stand-in through it: scenes, frames, keys, assets, logs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineHost
    {
        /// <summary>Environment variable naming Application.persistentDataPath's folder.</summary>
        public const string VariavelPastaDados = "UNITY_PERSISTENT_DATA_PATH";

        /// <summary>Length of one frame in seconds of real time (Run splits time into these).</summary>
        public static float PassoFrame = 0.02f;
        /// <summary>Set by Application.Quit: the host's loop ends.</summary>
        public static bool PediuSair;
        /// <summary>Every Debug line so far, as "Log: ...", "Warning: ..." or "Error: ...".</summary>
        public static readonly List<string> Logs = new List<string>();
        /// <summary>Called for each Debug line as it comes (the example prints them).</summary>
        public static Action<string> AoLogar;

        internal static readonly Dictionary<string, Object> recursos = new Dictionary<string, Object>();
        internal static readonly Dictionary<string, Dictionary<string, Object>> pacotes = new Dictionary<string, Dictionary<string, Object>>();

        public static string PastaDados()
        {
            string p = Environment.GetEnvironmentVariable(VariavelPastaDados);
            if (string.IsNullOrEmpty(p))
                p = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "busgame");
            Directory.CreateDirectory(p);
            return p;
        }

        /// <summary>Back to a fresh engine: no scenes, objects, assets, keys or logs; time at zero;
        /// PlayerPrefs read again from the data folder (given here or by the environment).</summary>
        public static void Reinicia(string pastaDados = null)
        {
            if (pastaDados != null) Environment.SetEnvironmentVariable(VariavelPastaDados, pastaDados);
            Motor.Zera();
            SceneManager.Zera();
            Time.Zera();
            Input.Zera();
            recursos.Clear();
            pacotes.Clear();
            Logs.Clear();
            PediuSair = false;
            AudioListener.volume = 1f;
            RenderSettings.Zera();
            QualitySettings.shadowDistance = 150f;
            Screen.Zera();
            PlayerPrefs.Carrega();
        }

        public static void RegistraCena(int indice, string nome, Action construtor) =>
            SceneManager.registradas.Add(new SceneManager.Registro { indice = indice, nome = nome, construtor = construtor });

        /// <summary>Loads a registered scene at once (the player's first scene).</summary>
        public static void Inicia(int indice) =>
            SceneManager.CarregaUnica(SceneManager.registradas.First(r => r.indice == indice));

        public static void Frame() => Motor.Frame(PassoFrame);

        /// <summary>Runs frames for this many seconds of real time.</summary>
        public static void Roda(float segundos)
        {
            int n = Math.Max(1, (int)Math.Round(segundos / PassoFrame));
            for (int i = 0; i < n && !PediuSair; i++) Frame();
        }

        public static void Pressiona(KeyCode k) => Input.Pressiona(k);
        public static void Solta(KeyCode k) => Input.Solta(k);

        /// <summary>A key pressed for one frame, then released on the next.</summary>
        public static void Tecla(KeyCode k)
        {
            Pressiona(k);
            Frame();
            Solta(k);
            Frame();
        }

        /// <summary>What Resources.Load(path) returns.</summary>
        public static void RegistraRecurso(string caminho, Object recurso) => recursos[caminho] = recurso;

        /// <summary>The assets inside an asset bundle file, by the bundle file's name.</summary>
        public static void RegistraAssetBundle(string arquivo, params Object[] conteudo) =>
            pacotes[Path.GetFileName(arquivo)] = conteudo.ToDictionary(o => o.name, o => o);

        /// <summary>A prefab asset: belongs to no scene, gets no messages until instantiated.</summary>
        public static GameObject NovoPrefab(string nome) => new GameObject(nome, (DadosCena)null);

        /// <summary>A new object made straight under a parent (in its scene, or in its prefab).</summary>
        public static GameObject Filho(GameObject pai, string nome)
        {
            var g = new GameObject(nome, (DadosCena)null);
            g.tr.pai = pai.transform;
            pai.transform.filhos.Add(g.tr);
            return g;
        }

        /// <summary>The game quits: OnApplicationQuit on every script, then everything is destroyed
        /// and the PlayerPrefs are written, as Unity does on quit.</summary>
        public static void Encerra()
        {
            Motor.ChamaEmTodosOsScripts("OnApplicationQuit");
            foreach (var c in Motor.cenasCarregadas.ToList()) Motor.DescarregaCena(c);
            Motor.DescarregaCena(Motor.cenaMantidos);
            Motor.cenaMantidos.carregada = true;
            PlayerPrefs.Save();
            PediuSair = true;
        }

        internal static void Loga(string linha)
        {
            Logs.Add(linha);
            AoLogar?.Invoke(linha);
        }
    }
}
