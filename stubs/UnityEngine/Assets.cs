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
        public static T Load<T>(string path) where T : Object => Load(path) as T;
        public static Object Load(string path, Type systemTypeInstance) => systemTypeInstance.IsInstanceOfType(Load(path)) ? Load(path) : null;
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
        public Object LoadAsset(string name, Type type) => type.IsInstanceOfType(LoadAsset(name)) ? LoadAsset(name) : null;
        public bool Contains(string name) => conteudo.ContainsKey(name);
        public string[] GetAllAssetNames() => conteudo.Keys.ToArray();
        public void Unload(bool unloadAllLoadedObjects) { }
    }

    public class RuntimeAnimatorController : Object { }

    public class Animator : Behaviour
    {
        readonly Dictionary<int, object> parametros = new Dictionary<int, object>();
        public float speed = 1f;
        public bool applyRootMotion;
        public RuntimeAnimatorController runtimeAnimatorController;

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
        public void SetFloat(string name, float value) => SetFloat(StringToHash(name), value);
        public float GetFloat(int id) => parametros.TryGetValue(id, out var v) && v is float f ? f : 0f;
        public float GetFloat(string name) => GetFloat(StringToHash(name));
        public void SetBool(int id, bool value) => parametros[id] = value;
        public void SetBool(string name, bool value) => SetBool(StringToHash(name), value);
        public bool GetBool(int id) => parametros.TryGetValue(id, out var v) && v is bool b && b;
        public bool GetBool(string name) => GetBool(StringToHash(name));
        public void SetInteger(int id, int value) => parametros[id] = value;
        public void SetInteger(string name, int value) => SetInteger(StringToHash(name), value);
        public int GetInteger(int id) => parametros.TryGetValue(id, out var v) && v is int i ? i : 0;
        public int GetInteger(string name) => GetInteger(StringToHash(name));
        public void SetTrigger(string name) => parametros[StringToHash(name)] = true;
        public void ResetTrigger(string name) => parametros.Remove(StringToHash(name));
        public void Play(string stateName) { }
    }
}
