// Stand-in for the Unity engine (UnityEngine.SceneManagement, Application): scenes registered by
// the host by build index and name, single and additive loads, unloads. Written for this
// project's scripts; not Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Scenes are builder actions the host registered; loads run at the end of a frame, async ones
    /// at the end of the next frame, and an AsyncOperation only reports isDone, with no progress or
    /// delayed activation as in Unity.
    /// </summary>
    public class AsyncOperation : YieldInstruction
    {
        internal int frameFim;
        internal Action acao;
        public bool isDone { get; internal set; }
        internal void Conclui()
        {
            isDone = true;
        }
    }

    public static class Application
    {
        public static string persistentDataPath => EngineHost.PastaDados();

        [Obsolete("Use SceneManager.GetActiveScene().buildIndex")]
        public static int loadedLevel => SceneManagement.SceneManager.GetActiveScene().buildIndex;
        [Obsolete("Use SceneManager.LoadScene")]
        public static void LoadLevel(int index) => SceneManagement.SceneManager.LoadScene(index);

        /// <summary>Ends the host's loop: OnApplicationQuit, then every object is destroyed.</summary>
        public static void Quit() => EngineHost.PediuSair = true;
    }

}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        internal readonly DadosCena dados;
        internal Scene(DadosCena d) { dados = d; }
        public string name => dados?.nome;
        public int buildIndex => dados?.indice ?? -1;
        public GameObject[] GetRootGameObjects()
        {
            var d = dados;
            return Motor.objetos.Where(g => !g.destruido && g.tr.pai == null && g.cenaRaiz == d && d != null).ToArray();
        }
        public static bool operator ==(Scene a, Scene b) => a.dados == b.dados;
        public static bool operator !=(Scene a, Scene b) => a.dados != b.dados;
        public override bool Equals(object o) => o is Scene s && s.dados == dados;
        public override int GetHashCode() => dados?.GetHashCode() ?? 0;
    }

    public static class SceneManager
    {
        internal class Registro { public int indice; public string nome; public Action construtor; }
        internal static readonly List<Registro> registradas = new List<Registro>();
        static readonly List<AsyncOperation> operacoes = new List<AsyncOperation>();
        static Registro pedidoUnico;

        public static int sceneCount => Motor.cenasCarregadas.Count;

        public static Scene GetActiveScene() => new Scene(Motor.cenaAtiva);
        public static Scene GetSceneAt(int index) => new Scene(Motor.cenasCarregadas[index]);
        public static Scene GetSceneByName(string name) => new Scene(Motor.cenasCarregadas.FirstOrDefault(c => c.nome == name));

        static Registro Acha(string nome) => registradas.FirstOrDefault(r => r.nome == nome || System.IO.Path.GetFileNameWithoutExtension(r.nome) == nome);
        static Registro Acha(int indice) => registradas.FirstOrDefault(r => r.indice == indice);

        static Registro Exige(Registro r, object qual)
        {
            if (r == null)
                Debug.LogError("Scene '" + qual + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
            return r;
        }

        /// <summary>Single load: done at the end of this frame, as Unity does on the next one.</summary>
        public static void LoadScene(int sceneBuildIndex) => LoadScene(Exige(Acha(sceneBuildIndex), sceneBuildIndex), LoadSceneMode.Single);
        public static void LoadScene(string sceneName) => LoadScene(Exige(Acha(sceneName), sceneName), LoadSceneMode.Single);

        static void LoadScene(Registro r, LoadSceneMode mode)
        {
            if (r == null) return;
            if (mode == LoadSceneMode.Single) pedidoUnico = r;
            else CarregaAsync(r, mode);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) => CarregaAsync(Exige(Acha(sceneName), sceneName), mode);

        static AsyncOperation CarregaAsync(Registro r, LoadSceneMode mode)
        {
            if (r == null) return null;
            var op = new AsyncOperation { frameFim = Time.frameCount + 1 };
            op.acao = () =>
            {
                if (mode == LoadSceneMode.Single) CarregaUnica(r);
                else Motor.ConstroiCena(r.indice, r.nome, r.construtor, false);
            };
            operacoes.Add(op);
            return op;
        }

        public static AsyncOperation UnloadSceneAsync(string sceneName) => Descarrega(Motor.cenasCarregadas.FirstOrDefault(c => c.nome == sceneName));

        static AsyncOperation Descarrega(DadosCena cena)
        {
            // Unity refuses to unload a scene that is not loaded, or the last one.
            if (cena == null || !cena.carregada || Motor.cenasCarregadas.Count <= 1) return null;
            var op = new AsyncOperation { frameFim = Time.frameCount + 1 };
            op.acao = () => Motor.DescarregaCena(cena);
            operacoes.Add(op);
            return op;
        }

        internal static void CarregaUnica(Registro r)
        {
            foreach (var c in Motor.cenasCarregadas.ToList()) Motor.DescarregaCena(c);
            Motor.ConstroiCena(r.indice, r.nome, r.construtor, true);
        }

        /// <summary>End of frame: the pending single load, then the async operations that are due.</summary>
        internal static void ProcessaPedidos()
        {
            if (pedidoUnico != null)
            {
                var r = pedidoUnico;
                pedidoUnico = null;
                CarregaUnica(r);
            }
            // A due operation finishes all at once here, building or unloading the whole scene
            // within this call rather than spreading the load over frames.
            foreach (var op in operacoes.Where(o => o.frameFim <= Time.frameCount).ToList())
            {
                operacoes.Remove(op);
                op.acao();
                op.Conclui();
            }
        }

        internal static void Zera()
        {
            registradas.Clear();
            operacoes.Clear();
            pedidoUnico = null;
        }
    }
}
