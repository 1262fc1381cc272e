// Stand-in for the Unity engine (UnityEngine, UnityEngine.Rendering): plain rendering types. Nothing
// is drawn; the values the scripts read back are kept.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine.Rendering
{
    /// <summary>
    /// Nothing is drawn; materials keep only floats and keywords, screenshots are blank, particles
    /// keep positions set by Emit and SetParticles, and screen and system values are fixed or
    /// stored as set.
    /// </summary>
    public enum AmbientMode { Skybox = 0, Trilight = 1, Flat = 3, Custom = 4 }
}

namespace UnityEngine
{
    public enum RenderingPath { UsePlayerSettings = -1, VertexLit = 0, Forward = 1, DeferredLighting = 2, DeferredShading = 3 }
    public enum LightShadows { None, Hard, Soft }
    public enum LightType { Spot, Directional, Point, Area }

    public class Camera : Behaviour
    {
        public float farClipPlane = 1000f;
        public RenderingPath renderingPath = RenderingPath.UsePlayerSettings;
        public bool allowMSAA = true;

        /// <summary>The first enabled camera on an active object tagged MainCamera.</summary>
        public static Camera main =>
            Motor.objetos.Where(g => g.noMundo && g.activeInHierarchy && g.CompareTag("MainCamera"))
                .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
    }

    public class Light : Behaviour
    {
        public Color color = Color.white;
        public float intensity = 1f, range = 10f;
        public LightShadows shadows = LightShadows.None;
        public LightType type = LightType.Point;
    }

    public class Shader : Object
    {
        /// <summary>
        /// Any name gives a new shader here, even one that does not exist, whereas Unity returns
        /// null for a shader it cannot find.
        /// </summary>
        public static Shader Find(string name) => new Shader { nomeProprio = name };
    }

    public class Texture : Object
    {
        public int width = 1, height = 1;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }


    /// <summary>Floats and keywords by property name; colours and textures are taken and not kept
    /// (nothing reads them back).</summary>
    public class Material : Object
    {
        Dictionary<string, float> numeros = new Dictionary<string, float>();
        HashSet<string> palavras = new HashSet<string>();
        public Shader shader;

        public Material(Shader shader) { this.shader = shader; nomeProprio = shader?.name; }
        public Material(Material source)
        {
            nomeProprio = source.name;
            shader = source.shader;
            CopiaDe(source);
        }

        void CopiaDe(Material s)
        {
            numeros = new Dictionary<string, float>(s.numeros);
            palavras = new HashSet<string>(s.palavras);
        }

        internal override Object CopiaAsset()
        {
            var m = (Material)base.CopiaAsset();
            m.CopiaDe(this);
            return m;
        }

        public void SetColor(string name, Color value) { }
        public void SetTexture(string name, Texture value) { }
        public void SetFloat(string name, float value) => numeros[name] = value;
        public float GetFloat(string name) => numeros.TryGetValue(name, out var f) ? f : 0f;
        public void EnableKeyword(string keyword) => palavras.Add(keyword);
        public void DisableKeyword(string keyword) => palavras.Remove(keyword);
        public bool IsKeywordEnabled(string keyword) => palavras.Contains(keyword);
    }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public int[] triangles = new int[0];
        public void Clear() { vertices = new Vector3[0]; triangles = new int[0]; }
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
        public Mesh mesh { get => sharedMesh ?? (sharedMesh = new Mesh()); set => sharedMesh = value; }
    }

    /// <summary>Reading material gives this renderer its own copy of its shared material.</summary>
    public class Renderer : Component
    {
        public bool enabled = true;
        internal Material[] compartilhados = new Material[1];
        [NonSerialized] internal bool instanciado, visivel, estatico;

        public Material sharedMaterial
        {
            get => compartilhados.Length > 0 ? compartilhados[0] : null;
            set { if (compartilhados.Length == 0) compartilhados = new Material[1]; compartilhados[0] = value; instanciado = false; }
        }

        public Material material
        {
            get
            {
                if (!instanciado && sharedMaterial != null)
                {
                    compartilhados[0] = new Material(compartilhados[0]) { name = compartilhados[0].name + " (Instance)" };
                    instanciado = true;
                }
                return sharedMaterial;
            }
            set { sharedMaterial = value; instanciado = true; }
        }



        public bool isPartOfStaticBatch => estatico;
    }

    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }

    public class Terrain : Behaviour
    {
    }

    public static class RenderSettings
    {
        public static Material skybox;
        public static Rendering.AmbientMode ambientMode;
        public static Color ambientSkyColor, ambientEquatorColor, ambientGroundColor;

        internal static void Zera()
        {
            skybox = null; ambientMode = Rendering.AmbientMode.Skybox;
            ambientSkyColor = ambientEquatorColor = ambientGroundColor = Color.gray;
        }
    }

    public static class QualitySettings
    {
        public static float shadowDistance = 150f;
    }

    public static class DynamicGI
    {
        public static void UpdateEnvironment() { }
    }

    public struct Resolution
    {
        public int width, height;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
        public static Resolution currentResolution => new Resolution { width = 1920, height = 1080 };

        /// <summary>
        /// The fullscreen flag is ignored; only the width and height are kept.
        /// </summary>
        public static void SetResolution(int w, int h, bool full)
        {
            width = w;
            height = h;
        }

        internal static void Zera()
        {
            width = 1920; height = 1080; sleepTimeout = SleepTimeout.SystemSetting;
        }
    }

    public static class SystemInfo
    {
        /// <summary>
        /// This is the memory the .NET runtime reports as available to its collector, in megabytes,
        /// not necessarily the machine's installed memory as Unity reports.
        /// </summary>
        public static int systemMemorySize => (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024));
        /// <summary>The plain renderer has no video memory.</summary>
        public static int graphicsMemorySize => 0;
    }

    /// <summary>Writes a blank (black) PNG of the screen's size.</summary>
    public static class ScreenCapture
    {
        /// <summary>
        /// The file is written at once during this call, whereas Unity takes the capture at the end
        /// of the frame.
        /// </summary>
        public static void CaptureScreenshot(string filename, int superSize = 1)
        {
            int w = Screen.width * Math.Max(1, superSize), h = Screen.height * Math.Max(1, superSize);
            using var arquivo = File.Create(filename);
            arquivo.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            var ihdr = new byte[13];
            Inteiro(ihdr, 0, w);
            Inteiro(ihdr, 4, h);
            ihdr[8] = 8; ihdr[9] = 2;
            Bloco(arquivo, "IHDR", ihdr);
            var dados = new MemoryStream();
            using (var z = new ZLibStream(dados, CompressionLevel.Fastest, true))
            {
                var linha = new byte[1 + w * 3];
                for (int y = 0; y < h; y++) z.Write(linha);
            }
            Bloco(arquivo, "IDAT", dados.ToArray());
            Bloco(arquivo, "IEND", new byte[0]);
        }

        static void Inteiro(byte[] b, int i, int v)
        {
            b[i] = (byte)(v >> 24); b[i + 1] = (byte)(v >> 16); b[i + 2] = (byte)(v >> 8); b[i + 3] = (byte)v;
        }

        static void Bloco(Stream s, string tipo, byte[] dados)
        {
            var cab = new byte[4];
            Inteiro(cab, 0, dados.Length);
            s.Write(cab);
            var corpo = new byte[4 + dados.Length];
            for (int i = 0; i < 4; i++) corpo[i] = (byte)tipo[i];
            Array.Copy(dados, 0, corpo, 4, dados.Length);
            s.Write(corpo);
            uint crc = 0xFFFFFFFF;
            foreach (byte b in corpo)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            Inteiro(cab, 0, (int)~crc);
            s.Write(cab);
        }
    }

    /// <summary>Marks the renderers under the root as statically batched.</summary>
    public static class StaticBatchingUtility
    {
        public static void Combine(GameObject staticBatchRoot)
        {
            foreach (var r in staticBatchRoot.GetComponentsInChildren<Renderer>()) r.estatico = true;
        }
    }

    public enum ParticleSystemSimulationSpace { Local, World, Custom }

    /// <summary>Plain particles: positions only; emitted at the system's position.</summary>
    public class ParticleSystem : Component
    {
        public struct Particle
        {
            public Vector3 position;

        }

        public ParticleSystemSimulationSpace simulationSpace = ParticleSystemSimulationSpace.Local;
        public int maxParticles = 1000;
        /// <summary>
        /// Particles are never moved, aged or removed over time here; only Emit and SetParticles
        /// change this list, unlike Unity's simulation.
        /// </summary>
        [NonSerialized] internal readonly List<Particle> particulas = new List<Particle>();
        [NonSerialized] bool pausado;

        public bool isPlaying => !pausado;
        public bool isPaused => pausado;

        public void Play() { pausado = false; }
        public void Pause() { pausado = true; }

        public void Emit(int count)
        {
            for (int i = 0; i < count && particulas.Count < maxParticles; i++)
                particulas.Add(new Particle { position = simulationSpace == ParticleSystemSimulationSpace.World ? transform.position : Vector3.zero });
        }

        public int GetParticles(Particle[] particles)
        {
            int n = Math.Min(particles.Length, particulas.Count);
            for (int i = 0; i < n; i++) particles[i] = particulas[i];
            return n;
        }

        public void SetParticles(Particle[] particles, int size)
        {
            particulas.Clear();
            for (int i = 0; i < size && i < particles.Length; i++) particulas.Add(particles[i]);
        }
    }

    public static class Gizmos
    {
        public static Color color;
        public static void DrawCube(Vector3 center, Vector3 size) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }
}
