using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts a fresh engine with its own PlayerPrefs folder, a seeded Random and the
/// example's scenes registered.
/// </summary>
public abstract class Base : IDisposable
{
    protected readonly string pasta = Path.Combine(Path.GetTempPath(), "testes-bus-" + Guid.NewGuid().ToString("N"));

    protected Base()
    {
        Directory.CreateDirectory(pasta);
        EngineHost.Reinicia(pasta);
        EngineHost.PassoFrame = 0.02f;
        EngineHost.AoLogar = null;
        UnityEngine.Random.InitState(7);
        Cenas.Registra();
    }

    /// <summary>Starts a scene and runs its first frame (Start).</summary>
    protected static void Abre(int cena)
    {
        EngineHost.Inicia(cena);
        EngineHost.Frame();
    }

    protected static T Acha<T>(string objeto) where T : Component => GameObject.Find(objeto).GetComponent<T>();

    public virtual void Dispose()
    {
        EngineHost.Reinicia(pasta);
        try { Directory.Delete(pasta, true); } catch (IOException) { }
    }
}
