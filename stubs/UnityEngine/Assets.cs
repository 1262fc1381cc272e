// Stand-in for the Unity engine (UnityEngine): Resources and AssetBundle answer with what the host
// registered (EngineHost.RegistraRecurso / RegistraAssetBundle); Animator keeps its parameters.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        public static Object Load(string path) => EngineHost.recursos.TryGetValue(path, out var o) ? o : null;
        public static AsyncOperation UnloadUnusedAssets()
        {
            var op = new AsyncOperation();
            op.Conclui();
            return op;
        }
    }

    public class AssetBundle : Object
    {
        Dictionary<string, Object> conteudo;

        /// <summary>Null when the file is missing; else what the host registered for that file name.</summary>
        public static AssetBundle LoadFromFile(string path)
        {
            if (!File.Exists(path)) return null;
            EngineHost.pacotes.TryGetValue(Path.GetFileName(path), out var c);
            return new AssetBundle { nomeProprio = Path.GetFileName(path), conteudo = c ?? new Dictionary<string, Object>() };
        }

        public Object LoadAsset(string name) => conteudo.TryGetValue(name, out var o) ? o : null;
        public T LoadAsset<T>(string name) where T : Object => LoadAsset(name) as T;
        public void Unload(bool unloadAllLoadedObjects) { }
    }


    public class Animator : Behaviour
    {
        readonly Dictionary<int, object> parametros = new Dictionary<int, object>();

        /// <summary>A fixed hash of the name (FNV-1a), the same on every run.</summary>
        public static int StringToHash(string name)
        {
            unchecked
            {
                uint h = 2166136261;
                foreach (char c in name) h = (h ^ c) * 16777619;
                return (int)h;
            }
        }

        public void SetFloat(int id, float value) => parametros[id] = value;
        public float GetFloat(int id) => parametros.TryGetValue(id, out var v) && v is float f ? f : 0f;
        public float GetFloat(string name) => GetFloat(StringToHash(name));
        public void SetBool(int id, bool value) => parametros[id] = value;
    }
}
