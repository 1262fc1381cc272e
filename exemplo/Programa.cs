/*
 * Drives the game from text. After the host is reset, the scenes are registered, scene 0 is
 * started and one frame is run. Each line is then split into words for Executa, where the first
 * word picks a command and any other first word is tapped as a key. Mensagem and Valor reach
 * scripts through reflection by object and type name, so a command can call methods and read
 * fields. A failing line only prints a message, and the host is shut down when the loop ends.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host example: builds scene 0 and runs it, one command a line from standard input (see
/// README.md). The end of input quits the game.
/// </summary>
public static class Programa
{
    public static void Main()
    {
        EngineHost.AoLogar = Console.WriteLine;
        EngineHost.Reinicia();
        Cenas.Registra();
        EngineHost.Inicia(0);
        EngineHost.Frame();
        string linha;
        // PediuSair is tested before ReadLine, so once the game asks to quit no further line is
        // read.
        while (!EngineHost.PediuSair && (linha = Console.ReadLine()) != null)
        {
            if (linha.Trim().Length == 0) continue;
            try
            {
                // RemoveEmptyEntries makes a run of spaces count as one; only the space character
                // separates words.
                Executa(linha.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries));
            }
            catch (Exception e)
            {
                // Any failure is printed here and the next line is read. Failures include a
                // missing word (index out of range), a number or key name that doesn't parse, or a
                // reflection error.
                Console.WriteLine("Comando inválido (" + linha.Trim() + "): " + e.Message);
            }
        }
        EngineHost.Encerra();
    }

    /// <summary>
    /// Invariant culture makes "0.5" mean half a second whatever the machine's locale.
    /// </summary>
    static float Segundos(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    static void Executa(string[] p)
    {
        switch (p[0])
        {
            case "espera":
                EngineHost.Roda(Segundos(p[1]));
                break;
            case "segura":
                // Key names match case-insensitively, so "space" gives Space; a number is also
                // accepted, as the key's code.
                var k = Enum.Parse<KeyCode>(p[1], true);
                EngineHost.Pressiona(k);
                EngineHost.Roda(Segundos(p[2]));
                EngineHost.Solta(k);
                // One more frame after the release gives scripts a frame in which the key reads as
                // just released.
                EngineHost.Frame();
                break;
            case "msg":
                // Words after the method name are joined back with single spaces into one
                // argument; with none, the message is sent without one.
                Mensagem(p[1], p[2], p.Length > 3 ? string.Join(" ", p.Skip(3)) : null);
                EngineHost.Frame();
                break;
            case "mostra":
                Mostra();
                break;
            case "valor":
                string caminho = string.Join(" ", p.Skip(1));
                Console.WriteLine(caminho + " = " + Valor(caminho));
                break;
            default:
                EngineHost.Tecla(Enum.Parse<KeyCode>(p[0], true));
                break;
        }
    }

    /// <summary>SendMessage, as a UI button would, with the argument in the receiver's type.</summary>
    static void Mensagem(string objeto, string metodo, string arg)
    {
        var go = GameObject.Find(objeto) ?? throw new ArgumentException("não há objeto ativo " + objeto);
        object valor = null;
        if (arg != null)
        {
            var m = go.GetComponents<MonoBehaviour>()
                .Select(c => c.GetType().GetMethod(metodo, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                .FirstOrDefault(x => x != null && x.GetParameters().Length == 1);
            // The first MonoBehaviour with a one-parameter method of that name sets the argument's
            // type. With no such method the argument stays a string. For example, a method taking
            // float turns "2.5" into 2.5f.
            var tipo = m?.GetParameters()[0].ParameterType ?? typeof(string);
            valor = Convert.ChangeType(arg, tipo, CultureInfo.InvariantCulture);
        }
        go.SendMessage(metodo, valor);
    }

    static void Mostra()
    {
        foreach (var t in UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t.enabled))
            Console.WriteLine("[" + t.name + "] " + t.text);
        foreach (var d in UnityEngine.Object.FindObjectsOfType<Leguar.DotMatrix.DotMatrix>())
            Console.WriteLine("[" + d.name + "] " + d.TextoMostrado);
        Console.WriteLine("Cena: " + SceneManager.GetActiveScene().name);
    }

    /// <summary>"Tipo.campo" (static) or "Objeto/Componente.campo".</summary>
    public static object Valor(string caminho)
    {
        // The last dot splits owner from member. "Onibus/CYVEVIAControlesBus.temCobrador" gives
        // object Onibus, component CYVEVIAControlesBus and member temCobrador. A path with no dot
        // makes Substring throw, which Main reports.
        int ponto = caminho.LastIndexOf('.');
        string dono = caminho.Substring(0, ponto), membro = caminho.Substring(ponto + 1);
        object alvo = null;
        Type tipo;
        if (dono.Contains('/'))
        {
            int barra = dono.LastIndexOf('/');
            var go = GameObject.Find(dono.Substring(0, barra)) ?? throw new ArgumentException("não há objeto ativo " + dono.Substring(0, barra));
            string nomeComp = dono.Substring(barra + 1);
            // Components match by short type name, and the first match wins.
            alvo = go.GetComponents<Component>().FirstOrDefault(c => c.GetType().Name == nomeComp)
                   ?? throw new ArgumentException(nomeComp + " não está em " + go.name);
            tipo = alvo.GetType();
        }
        else
        {
            // A static owner is looked up first as a full type name in MEPCONTROL's assembly, then
            // by simple name in GameObject's assembly, so "Time.time" resolves.
            tipo = typeof(MEPCONTROL).Assembly.GetType(dono) ?? typeof(GameObject).Assembly.GetTypes().FirstOrDefault(t => t.Name == dono)
                   ?? throw new ArgumentException("tipo desconhecido " + dono);
        }
        const BindingFlags f = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance | BindingFlags.FlattenHierarchy;
        // Fields are tried before properties. With a static owner alvo stays null, so naming an
        // instance member throws when it is read.
        var campo = tipo.GetField(membro, f);
        if (campo != null) return Texto(campo.GetValue(alvo));
        var prop = tipo.GetProperty(membro, f) ?? throw new ArgumentException(membro + " não existe em " + tipo.Name);
        return Texto(prop.GetValue(alvo));
    }

    /// <summary>
    /// Any collection except a string prints as its items in brackets, such as [a, b].
    /// </summary>
    static object Texto(object v) => v is System.Collections.IEnumerable e && !(v is string)
        ? "[" + string.Join(", ", e.Cast<object>()) + "]" : v;
}
