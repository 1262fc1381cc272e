// Stand-in for the Unity engine (UnityEngine), written for this project's scripts from what they
// call and from Unity's documented behaviour; not Unity's code. This file: Object, Component,
// Behaviour, MonoBehaviour and GameObject.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>Base of everything the engine owns; a destroyed object compares equal to null.</summary>
    public class Object
    {
        [NonSerialized] internal bool destruido;
        internal string nomeProprio;

        public virtual string name { get => nomeProprio; set => nomeProprio = value; }

        /// <summary>
        /// The ID comes from the runtime identity hash, so two live objects can share an ID, unlike
        /// Unity, where instance IDs are unique.
        /// </summary>
        public int GetInstanceID() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);

        /// <summary>
        /// This gives the type's short name, whereas Unity gives the full name with its namespace.
        /// </summary>
        public override string ToString() => name + " (" + GetType().Name + ")";

        static bool Nulo(Object o) => o is null || o.destruido;

        public static bool operator ==(Object a, Object b)
        {
            if (Nulo(a) || Nulo(b)) return Nulo(a) && Nulo(b);
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => !Nulo(o);

        public override bool Equals(object other) => other is Object o ? this == o : other is null && destruido;

        public override int GetHashCode() => GetInstanceID();

        /// <summary>Plain copy for assets (materials, clips...); GameObjects clone their hierarchy.</summary>
        internal virtual Object CopiaAsset()
        {
            var copia = (Object)MemberwiseClone();
            copia.destruido = false;
            return copia;
        }

        public static Object Instantiate(Object original) => Motor.Instancia(original, null, null, null);
        public static T Instantiate<T>(T original) where T : Object => (T)Motor.Instancia(original, null, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Motor.Instancia(original, position, rotation, null);

        /// <summary>Destroys at the end of the frame (or after t seconds of scaled time).</summary>
        public static void Destroy(Object obj, float t = 0f)
        {
            if (obj is null) throw new NullReferenceException("Destroy de um objeto nulo");
            Motor.AgendaDestruicao(obj, t);
        }


        public static void DestroyImmediate(Object obj) => Motor.DestroiAgora(obj);

        public static void DontDestroyOnLoad(Object target) => Motor.NaoDestruirAoCarregar(target);

        public static Object FindObjectOfType(Type type) => Motor.Procura(type).FirstOrDefault();
        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        public static Object[] FindObjectsOfType(Type type) => Motor.Procura(type).ToArray();
        public static T[] FindObjectsOfType<T>() where T : Object => Motor.Procura(typeof(T)).Cast<T>().ToArray();
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    /// <summary>Anything attached to a GameObject.</summary>
    public class Component : Object
    {
        [NonSerialized] internal GameObject go;
        [NonSerialized] internal bool acordou, habilitadoChamado, iniciou;

        public GameObject gameObject => go;
        public Transform transform => go?.transform;
        public string tag { get => go.tag; set => go.tag = value; }
        public override string name { get => go?.name; set => go.name = value; }

        public T GetComponent<T>() => go.GetComponent<T>();
        public T[] GetComponents<T>() => go.GetComponents<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
        public bool CompareTag(string tag) => go.CompareTag(tag);
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => go.SendMessage(methodName, value, options);
    }

    /// <summary>A component that can be switched on and off (OnEnable/OnDisable).</summary>
    public class Behaviour : Component
    {
        internal bool ligado = true;

        public bool enabled
        {
            get => ligado;
            set
            {
                if (ligado == value) return;
                ligado = value;
                Motor.MudouEnabled(this);
            }
        }

    }

    /// <summary>The base of every script: messages by name, Invoke and coroutines.</summary>
    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) => Motor.AgendaInvoke(this, methodName, time, -1f);

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            // Unity refuses a rate that is not above zero.
            if (repeatRate <= 0.00001f) throw new UnityException("Invoke repeat rate has to be larger than 0.00001F");
            Motor.AgendaInvoke(this, methodName, time, repeatRate);
        }

        public void CancelInvoke(string methodName) => Motor.CancelaInvoke(this, methodName);

        public Coroutine StartCoroutine(IEnumerator routine) => Motor.IniciaCorrotina(this, routine);

    }

    public class UnityException : Exception
    {
        public UnityException(string message) : base(message) { }
    }

    /// <summary>An object in a scene (or a prefab asset, which belongs to no scene).</summary>
    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> componentes = new List<Component>();
        [NonSerialized] internal Transform tr;
        /// <summary>Scene of a root object; children use their root's.</summary>
        [NonSerialized] internal DadosCena cenaRaiz;
        internal bool ativo = true;
        internal string etiqueta = "Untagged";


        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, Motor.CenaParaNovos()) { }

        internal GameObject(string name, DadosCena cena)
        {
            nomeProprio = name;
            cenaRaiz = cena;
            tr = new Transform { go = this };
            componentes.Add(tr);
            Motor.Registra(this);
        }

        public Transform transform => tr;
        public GameObject gameObject => this;
        internal DadosCena cena => tr.root.go.cenaRaiz;
        /// <summary>Lives in a loaded scene (or among the kept objects): receives messages.</summary>
        internal bool noMundo => !destruido && cena != null;

        public string tag { get => etiqueta; set => etiqueta = value; }
        public bool CompareTag(string tag) => etiqueta == tag;

        public bool activeSelf => ativo;
        public bool activeInHierarchy => ativo && (tr.pai == null || tr.pai.go.activeInHierarchy);
        [Obsolete("GameObject.active is obsolete. Use GameObject.SetActive(), GameObject.activeSelf or GameObject.activeInHierarchy.")]
        public bool active { get => activeInHierarchy; set => SetActive(value); }

        public void SetActive(bool value)
        {
            if (ativo == value) return;
            bool antes = activeInHierarchy;
            ativo = value;
            Motor.MudouAtivo(this, antes);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            componentes.Add(c);
            Motor.Adicionou(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (var c in componentes) if (!c.destruido && c is T t) return t;
            return default;
        }

        public T[] GetComponents<T>() => componentes.Where(c => !c.destruido).OfType<T>().ToArray();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var lista = new List<T>();
            Motor.Percorre(tr, t => includeInactive || t.go.activeInHierarchy, t => lista.AddRange(t.go.GetComponents<T>()));
            return lista.ToArray();
        }

        /// <summary>
        /// This searches inactive objects too, unlike Unity, whose default call skips components on
        /// inactive GameObjects.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (var t = tr; t != null; t = t.pai)
            {
                var c = t.go.GetComponent<T>();
                if (c != null) return c;
            }
            return default;
        }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            if (!Motor.EnviaMensagem(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>
        /// Only a plain name matches here, so a path such as Parent/Child finds nothing, while
        /// Unity resolves such paths through the hierarchy.
        /// </summary>
        public static GameObject Find(string name) =>
            Motor.ObjetosNoMundo().FirstOrDefault(g => g.activeInHierarchy && g.name == name);

        /// <summary>
        /// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws
        /// a UnityException; CompareTag above likewise skips Unity's check for an undefined tag.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Motor.ObjetosNoMundo().Where(g => g.activeInHierarchy && g.etiqueta == tag).ToArray();

    }
}
