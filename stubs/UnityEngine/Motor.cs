// Stand-in for the Unity engine (UnityEngine): the engine's inner workings (object registry,
// messages, Instantiate/Destroy, Invoke, coroutines, the frame loop). Written for this project's
// scripts from Unity's documented behaviour; not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>One loaded scene (or the kept objects of DontDestroyOnLoad).</summary>
    internal class DadosCena
    {
        public string nome;
        public int indice = -1;
        public bool carregada;
    }

    internal static class Motor
    {
        internal static readonly List<GameObject> objetos = new List<GameObject>();
        static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
        internal static readonly List<Renderer> renderers = new List<Renderer>();
        static readonly List<Component> pendentesStart = new List<Component>();
        static readonly List<(Object obj, float quando)> pendentesDestruir = new List<(Object, float)>();
        static readonly List<Invocacao> invocacoes = new List<Invocacao>();
        static readonly List<Coroutine> corrotinas = new List<Coroutine>();
        static readonly Dictionary<(Type, string), MethodInfo[]> cacheMetodos = new Dictionary<(Type, string), MethodInfo[]>();

        internal static DadosCena cenaAtiva;
        internal static readonly List<DadosCena> cenasCarregadas = new List<DadosCena>();
        internal static readonly DadosCena cenaMantidos = new DadosCena { nome = "DontDestroyOnLoad", carregada = true };
        internal static bool construindoCena;
        static float acumuladorFixo;
        static int rodadaFixa;

        class Invocacao
        {
            public MonoBehaviour dono;
            public string metodo;
            public float quando, intervalo;
        }

        internal static void Zera()
        {
            objetos.Clear(); scripts.Clear(); renderers.Clear(); pendentesStart.Clear();
            pendentesDestruir.Clear(); invocacoes.Clear(); corrotinas.Clear();
            cenasCarregadas.Clear(); cenaAtiva = null; construindoCena = false;
            acumuladorFixo = 0; rodadaFixa = 0;
            Physics.Zera();
        }

        internal static DadosCena CenaParaNovos() => cenaAtiva;

        internal static void Registra(GameObject g) => objetos.Add(g);

        internal static IEnumerable<GameObject> ObjetosNoMundo() => objetos.Where(g => g.noMundo).ToList();

        internal static IEnumerable<Object> Procura(Type tipo)
        {
            var lista = new List<Object>();
            foreach (var g in objetos)
            {
                if (!g.noMundo || !g.activeInHierarchy) continue;
                if (tipo.IsInstanceOfType(g)) { lista.Add(g); continue; }
                foreach (var c in g.componentes) if (!c.destruido && tipo.IsInstanceOfType(c)) lista.Add(c);
            }
            return lista;
        }

        internal static void Percorre(Transform t, Func<Transform, bool> entra, Action<Transform> acao)
        {
            if (t.destruido || !entra(t)) return;
            acao(t);
            foreach (var f in t.filhos.ToList()) Percorre(f, entra, acao);
        }

        static IEnumerable<Component> ComponentesDaHierarquia(GameObject g)
        {
            var lista = new List<Component>();
            Percorre(g.tr, t => true, t => lista.AddRange(t.go.componentes));
            return lista;
        }

        // ---------------- messages ----------------

        static MethodInfo[] Metodos(Type tipo, string nome)
        {
            if (cacheMetodos.TryGetValue((tipo, nome), out var ms)) return ms;
            var lista = new List<MethodInfo>();
            for (var t = tipo; t != null && t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == nome && m.GetParameters().Length <= 1 && !m.IsGenericMethod) lista.Add(m);
                if (lista.Count > 0) break;
            }
            ms = lista.ToArray();
            cacheMetodos[(tipo, nome)] = ms;
            return ms;
        }

        /// <summary>Calls a message on one component; an exception is logged and the frame goes on.</summary>
        internal static bool Chama(Component c, string nome, object arg = null, bool comArg = false)
        {
            var ms = Metodos(c.GetType(), nome);
            if (ms.Length == 0) return false;
            MethodInfo m = ms.FirstOrDefault(x => x.GetParameters().Length == (comArg ? 1 : 0)) ?? ms[0];
            try
            {
                object ret = m.Invoke(c, m.GetParameters().Length == 1 ? new[] { arg } : null);
                if (ret is IEnumerator e && c is MonoBehaviour mb) IniciaCorrotina(mb, e);
            }
            catch (TargetInvocationException ex)
            {
                Debug.LogException(ex.InnerException ?? ex);
            }
            catch (ArgumentException ex)
            {
                Debug.LogError("Failed to call function " + nome + " of class " + c.GetType().Name + ": " + ex.Message);
            }
            return true;
        }

        internal static bool EnviaMensagem(GameObject g, string nome, object valor)
        {
            if (!g.noMundo || !g.activeInHierarchy) return false;
            bool achou = false;
            foreach (var c in g.componentes.ToList())
                if (c is MonoBehaviour && !c.destruido) achou |= Chama(c, nome, valor, valor != null);
            return achou;
        }

        // ---------------- life cycle ----------------

        internal static void Adicionou(Component c)
        {
            if (c is MonoBehaviour mb) scripts.Add(mb);
            if (c is Renderer r) renderers.Add(r);
            if (c is Collider col) Physics.colisores.Add(col);
            if (c is Rigidbody rb) Physics.corpos.Add(rb);
            if (!construindoCena && c.go.noMundo && c.go.activeInHierarchy) Acorda(c);
        }

        static void Acorda(Component c)
        {
            if (c.destruido) return;
            if (!c.acordou)
            {
                c.acordou = true;
                if (c is MonoBehaviour) Chama(c, "Awake");
            }
            if (c.destruido || !c.go.activeInHierarchy) return;
            if (c is Behaviour b && b.ligado && !c.habilitadoChamado)
            {
                c.habilitadoChamado = true;
                if (c is MonoBehaviour)
                {
                    Chama(c, "OnEnable");
                    if (!c.iniciou) pendentesStart.Add(c);
                }
            }
        }

        static void Desliga(Component c)
        {
            if (!c.habilitadoChamado) return;
            c.habilitadoChamado = false;
            if (c is MonoBehaviour) Chama(c, "OnDisable");
        }

        /// <summary>Wakes and enables everything in a hierarchy that has just become active.</summary>
        internal static void AtivaHierarquia(GameObject g)
        {
            Percorre(g.tr, t => t.go.activeInHierarchy, t =>
            {
                foreach (var c in t.go.componentes.ToList()) Acorda(c);
            });
        }

        static void DesativaHierarquia(GameObject g)
        {
            var lista = new List<Component>();
            Percorre(g.tr, t => t.go.ativo, t => lista.AddRange(t.go.componentes));
            foreach (var c in lista)
            {
                Desliga(c);
                if (c is MonoBehaviour mb) ParaCorrotinas(mb);
            }
        }

        internal static void MudouAtivo(GameObject g, bool antes)
        {
            if (!g.noMundo || construindoCena) return;
            bool depois = g.activeInHierarchy;
            if (!antes && depois) AtivaHierarquia(g);
            else if (antes && !depois) DesativaHierarquia(g);
        }

        internal static void MudouPai(GameObject g, bool antes, bool noMundoAntes)
        {
            if (construindoCena) return;
            bool depois = g.noMundo && g.activeInHierarchy;
            if (!(noMundoAntes && antes) && depois) AtivaHierarquia(g);
            else if (noMundoAntes && antes && !depois) DesativaHierarquia(g);
        }

        internal static void MudouEnabled(Behaviour b)
        {
            if (b.go == null || !b.go.noMundo || !b.go.activeInHierarchy || !b.acordou || construindoCena) return;
            if (b.ligado) Acorda(b);
            else Desliga(b);
        }

        static void ProcessaStarts()
        {
            while (pendentesStart.Count > 0)
            {
                var lista = pendentesStart.ToList();
                pendentesStart.Clear();
                foreach (var c in lista)
                {
                    if (c.destruido || c.iniciou || !c.go.noMundo || !c.go.activeInHierarchy || !((Behaviour)c).ligado) continue;
                    c.iniciou = true;
                    Chama(c, "Start");
                }
            }
        }

        static void ChamaEmTodos(string nome)
        {
            foreach (var mb in scripts.ToList())
            {
                if (mb.destruido || !mb.iniciou || !mb.ligado || !mb.go.noMundo || !mb.go.activeInHierarchy) continue;
                if (Metodos(mb.GetType(), nome).Length > 0) Chama(mb, nome);
            }
        }

        internal static void ChamaEmTodosOsScripts(string nome) => ChamaEmTodos(nome);

        // ---------------- Instantiate ----------------

        internal static Object Instancia(Object original, Vector3? pos, Quaternion? rot, Transform pai)
        {
            if (original is null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject go = original as GameObject ?? (original as Component)?.go;
            if (go == null)
            {
                var copia = original.CopiaAsset();
                copia.name = original.name + "(Clone)";
                return copia;
            }
            var mapa = new Dictionary<object, object>();
            var raiz = ClonaObjeto(go, mapa);
            raiz.nomeProprio = go.name + "(Clone)";
            raiz.cenaRaiz = pai != null ? null : cenaAtiva;
            foreach (var par in mapa.ToList())
                if (par.Key is Component orig) CopiaCampos(orig, par.Value, mapa);
            if (pai != null) { raiz.tr.pai = pai; pai.filhos.Add(raiz.tr); }
            if (pos.HasValue) raiz.tr.position = pos.Value;
            if (rot.HasValue) raiz.tr.rotation = rot.Value;
            foreach (var c in ComponentesDaHierarquia(raiz))
            {
                if (c is MonoBehaviour mb) scripts.Add(mb);
                if (c is Renderer r) renderers.Add(r);
                if (c is Collider col) Physics.colisores.Add(col);
                if (c is Rigidbody rb) Physics.corpos.Add(rb);
            }
            if (raiz.noMundo && raiz.activeInHierarchy && !construindoCena) AtivaHierarquia(raiz);
            return original is Component oc ? (Object)mapa[oc] : raiz;
        }

        static GameObject ClonaObjeto(GameObject g, Dictionary<object, object> mapa)
        {
            var novo = new GameObject(g.name, (DadosCena)null) { ativo = g.ativo, etiqueta = g.etiqueta };
            mapa[g] = novo;
            mapa[g.tr] = novo.tr;
            novo.tr.posLocal = g.tr.posLocal;
            novo.tr.rotLocal = g.tr.rotLocal;
            foreach (var c in g.componentes)
            {
                if (c is Transform || c.destruido) continue;
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                nc.go = novo;
                novo.componentes.Add(nc);
                mapa[c] = nc;
            }
            foreach (var f in g.tr.filhos)
            {
                if (f.destruido) continue;
                var nf = ClonaObjeto(f.go, mapa);
                nf.tr.pai = novo.tr;
                novo.tr.filhos.Add(nf.tr);
            }
            return novo;
        }

        static bool Serializado(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsNotSerialized) return false;
            if (f.DeclaringType.Namespace != null && f.DeclaringType.Namespace.StartsWith("UnityEngine")) return true;
            return f.IsPublic || f.GetCustomAttribute<SerializeField>() != null;
        }

        static void CopiaCampos(object origem, object destino, Dictionary<object, object> mapa)
        {
            for (var t = origem.GetType(); t != null && t != typeof(Object); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!Serializado(f)) continue;
                    f.SetValue(destino, Remapeia(f.GetValue(origem), mapa, 0));
                }
            }
        }

        static object Remapeia(object v, Dictionary<object, object> mapa, int nivel)
        {
            if (v == null || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum) return v;
            if (v is Object o) return mapa.TryGetValue(o, out var m) ? m : v;
            if (v is Array a)
            {
                var na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) na.SetValue(Remapeia(a.GetValue(i), mapa, nivel + 1), i);
                return na;
            }
            if (v is IList lista && v.GetType().IsGenericType)
            {
                var nl = (IList)Activator.CreateInstance(v.GetType());
                foreach (var x in lista) nl.Add(Remapeia(x, mapa, nivel + 1));
                return nl;
            }
            var tipo = v.GetType();
            // Plain serializable objects are copied only eight levels deep, and deeper ones stay
            // shared with the original; Unity's serializer goes down ten levels.
            if (!tipo.IsValueType && tipo.IsSerializable && nivel < 8 && tipo.GetConstructor(Type.EmptyTypes) != null)
            {
                var novo = Activator.CreateInstance(tipo);
                foreach (var f in tipo.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (!f.IsNotSerialized && !f.IsInitOnly) f.SetValue(novo, Remapeia(f.GetValue(v), mapa, nivel + 1));
                return novo;
            }
            return v;
        }

        // ---------------- Destroy ----------------

        internal static void AgendaDestruicao(Object obj, float t) => pendentesDestruir.Add((obj, Time.time + t));

        internal static void DestroiAgora(Object obj)
        {
            if (obj.destruido) return;
            if (obj is GameObject g) DestroiObjeto(g);
            else if (obj is Transform) Debug.LogError("Can't destroy Transform component of '" + obj.name + "'.");
            else if (obj is Component c) DestroiComponente(c);
            else obj.destruido = true;
        }

        static void DestroiObjeto(GameObject g)
        {
            if (g.destruido) return;
            bool vivo = g.noMundo && g.activeInHierarchy;
            var lista = ComponentesDaHierarquia(g).ToList();
            if (g.noMundo)
            {
                if (vivo) DesativaHierarquia(g);
                foreach (var c in lista)
                    if (c.acordou && c is MonoBehaviour && !c.destruido) Chama(c, "OnDestroy");
            }
            if (g.tr.pai != null) g.tr.pai.filhos.Remove(g.tr);
            Percorre(g.tr, t => true, t =>
            {
                t.go.destruido = true;
                objetos.Remove(t.go);
            });
            foreach (var c in lista) Esquece(c);
        }

        static void DestroiComponente(Component c)
        {
            if (c.go.noMundo && c.go.activeInHierarchy) Desliga(c);
            if (c.go.noMundo && c.acordou && c is MonoBehaviour) Chama(c, "OnDestroy");
            c.go.componentes.Remove(c);
            Esquece(c);
        }

        static void Esquece(Component c)
        {
            c.destruido = true;
            if (c is MonoBehaviour mb) { scripts.Remove(mb); ParaCorrotinas(mb); invocacoes.RemoveAll(i => i.dono == mb); }
            if (c is Renderer r) renderers.Remove(r);
            if (c is Collider col) Physics.Esquece(col);
            if (c is Rigidbody rb) Physics.corpos.Remove(rb);
        }

        static void ProcessaDestruicoes()
        {
            for (int volta = 0; volta < 10 && pendentesDestruir.Count > 0; volta++)
            {
                var agora = pendentesDestruir.Where(p => p.quando <= Time.time + 1e-5f).ToList();
                if (agora.Count == 0) break;
                pendentesDestruir.RemoveAll(p => agora.Contains(p));
                foreach (var p in agora) DestroiAgora(p.obj);
            }
        }

        internal static void NaoDestruirAoCarregar(Object alvo)
        {
            GameObject g = alvo as GameObject ?? (alvo as Component)?.go;
            if (g == null) return;
            // Only root objects are kept, as in Unity.
            if (g.tr.pai != null) { Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects."); return; }
            g.cenaRaiz = cenaMantidos;
        }

        // ---------------- Invoke ----------------

        internal static void AgendaInvoke(MonoBehaviour mb, string metodo, float tempo, float intervalo) =>
            invocacoes.Add(new Invocacao { dono = mb, metodo = metodo, quando = Time.time + tempo, intervalo = intervalo });

        internal static void CancelaInvoke(MonoBehaviour mb, string metodo) =>
            invocacoes.RemoveAll(i => i.dono == mb && i.metodo == metodo);

        internal static bool EstaInvocando(MonoBehaviour mb, string metodo) =>
            invocacoes.Any(i => i.dono == mb && i.metodo == metodo);

        static void ProcessaInvocacoes()
        {
            foreach (var i in invocacoes.Where(x => x.quando <= Time.time + 1e-5f).OrderBy(x => x.quando).ToList())
            {
                if (!invocacoes.Contains(i)) continue;
                if (i.intervalo > 0) i.quando += i.intervalo;
                else invocacoes.Remove(i);
                if (i.dono.destruido) { invocacoes.Remove(i); continue; }
                if (!Chama(i.dono, i.metodo))
                    Debug.LogError("Trying to Invoke method: " + i.dono.GetType().Name + "." + i.metodo + " couldn't be called.");
            }
        }

        // ---------------- coroutines ----------------

        internal static Coroutine IniciaCorrotina(MonoBehaviour mb, IEnumerator rotina)
        {
            if (rotina == null) throw new NullReferenceException("routine is null");
            if (!mb.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { dono = mb };
            c.pilha.Push(rotina);
            corrotinas.Add(c);
            Avanca(c);
            return c;
        }

        internal static void ParaCorrotina(Coroutine c)
        {
            if (c == null) return;
            c.terminou = true;
            corrotinas.Remove(c);
        }

        internal static void ParaCorrotinas(MonoBehaviour mb)
        {
            foreach (var c in corrotinas.Where(x => x.dono == mb).ToList()) ParaCorrotina(c);
        }

        static void Avanca(Coroutine c)
        {
            c.espera = null;
            c.esperaFixa = false;
            c.esperaFrame = -1;
            while (!c.terminou)
            {
                var topo = c.pilha.Peek();
                bool seguiu;
                try { seguiu = topo.MoveNext(); }
                catch (Exception ex)
                {
                    Debug.LogException(ex);
                    ParaCorrotina(c);
                    return;
                }
                if (!seguiu)
                {
                    c.pilha.Pop();
                    if (c.pilha.Count == 0) { ParaCorrotina(c); return; }
                    continue;
                }
                object atual = topo.Current;
                if (atual is IEnumerator sub) { c.pilha.Push(sub); continue; }
                if (atual is WaitForFixedUpdate) { c.esperaFixa = true; c.esperaRodada = rodadaFixa; return; }
                if (atual is WaitForSeconds w) { c.espera = w; c.ate = Time.time + w.segundos; return; }
                if (atual is Coroutine || atual is AsyncOperation) { c.espera = atual; return; }
                c.esperaFrame = Time.frameCount;
                return;
            }
        }

        static bool Pronta(Coroutine c)
        {
            if (c.esperaFixa) return false;
            switch (c.espera)
            {
                case WaitForSeconds _: return Time.time + 1e-5f >= c.ate;
                case Coroutine outra: return outra.terminou;
                case AsyncOperation op: return op.isDone;
                default: return Time.frameCount > c.esperaFrame;
            }
        }

        static void ProcessaCorrotinas()
        {
            foreach (var c in corrotinas.ToList())
                if (!c.terminou && !c.dono.destruido && Pronta(c)) Avanca(c);
        }

        static void ProcessaEsperasFixas()
        {
            foreach (var c in corrotinas.ToList())
                if (!c.terminou && c.esperaFixa && c.esperaRodada < rodadaFixa) Avanca(c);
        }

        // ---------------- the frame ----------------

        internal static void Frame(float dt)
        {
            Time.unscaledDeltaTime = dt;
            Time.realtimeSinceStartup += dt;
            ProcessaStarts();
            acumuladorFixo += dt * Time.timeScale;
            // Every fixed step the accumulated time owes is run, and deltaTime is never capped.
            // Unity limits a frame's time to Time.maximumDeltaTime, so one long frame here runs
            // more FixedUpdate calls than Unity would.
            while (Time.timeScale > 0 && acumuladorFixo >= Time.fixedDeltaTime - 1e-6f)
            {
                acumuladorFixo -= Time.fixedDeltaTime;
                Time.fixedTime += Time.fixedDeltaTime;
                Time.emFixo = true;
                ProcessaStarts();
                ChamaEmTodos("FixedUpdate");
                Physics.Passo(Time.fixedDeltaTime);
                rodadaFixa++;
                ProcessaEsperasFixas();
                Time.emFixo = false;
            }
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.frameCount++;
            ProcessaStarts();
            ChamaEmTodos("Update");
            ProcessaInvocacoes();
            ProcessaCorrotinas();
            ChamaEmTodos("LateUpdate");
            Visibilidade();
            ProcessaDestruicoes();
            SceneManager.ProcessaPedidos();
            Input.FimDoFrame();
        }

        /// <summary>
        /// Plain visibility: a renderer is seen while within the main camera's far clip distance
        /// (no frustum); its object gets OnBecameVisible/OnBecameInvisible when that changes.
        /// </summary>
        static void Visibilidade()
        {
            var cam = Camera.main;
            if (cam == null) return;
            Vector3 pc = cam.transform.position;
            foreach (var r in renderers.ToList())
            {
                if (r.destruido || !r.go.noMundo) continue;
                bool visto = r.go.activeInHierarchy && Vector3.Distance(r.transform.position, pc) <= cam.farClipPlane;
                if (visto == r.visivel) continue;
                r.visivel = visto;
                EnviaMensagem(r.go, visto ? "OnBecameVisible" : "OnBecameInvisible", null);
            }
        }

        // ---------------- scenes ----------------

        internal static void DescarregaCena(DadosCena cena)
        {
            foreach (var g in objetos.Where(x => !x.destruido && x.tr.pai == null && x.cenaRaiz == cena).ToList())
                DestroiObjeto(g);
            cena.carregada = false;
            cenasCarregadas.Remove(cena);
            if (cenaAtiva == cena) cenaAtiva = cenasCarregadas.FirstOrDefault();
        }

        internal static DadosCena ConstroiCena(int indice, string nome, Action construtor, bool ativa)
        {
            var cena = new DadosCena { nome = nome, indice = indice, carregada = true };
            cenasCarregadas.Add(cena);
            var anterior = cenaAtiva;
            cenaAtiva = cena;
            construindoCena = true;
            try { construtor(); }
            finally { construindoCena = false; }
            if (!ativa) cenaAtiva = anterior ?? cena;
            // Awake and OnEnable in the order the scene's objects were made
            foreach (var g in objetos.Where(x => !x.destruido && x.cena == cena).ToList())
                if (g.activeInHierarchy) foreach (var c in g.componentes.ToList()) Acorda(c);
            return cena;
        }
    }

    public class Coroutine : YieldInstruction
    {
        internal MonoBehaviour dono;
        internal readonly Stack<IEnumerator> pilha = new Stack<IEnumerator>();
        internal object espera;
        internal bool esperaFixa, terminou;
        internal int esperaRodada, esperaFrame = -1;
        internal float ate;
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float segundos;
        public WaitForSeconds(float seconds) { segundos = seconds; }
    }

    public sealed class WaitForFixedUpdate : YieldInstruction { }
}
