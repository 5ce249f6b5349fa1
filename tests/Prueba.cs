using System;
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in keeps one scene and one clock: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the host anew with its own data folder and no content server.</summary>
public abstract class Prueba : IDisposable
{
    protected readonly string datos = Path.Combine(Path.GetTempPath(), "pruebas-" + Guid.NewGuid().ToString("N"));
    protected static readonly string contenido = "file://" + Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../stubs/contenido"));

    protected Prueba()
    {
        Directory.CreateDirectory(datos);
        Motor.Reiniciar(datos);
        Motor.BaseWeb = null;
    }

    public void Dispose()
    {
        Directory.Delete(datos, true);
        Assert.Empty(Motor.Errores);
    }

    protected static GameObject Objeto(string nombre = "objeto", bool activo = true, string tag = "Untagged")
    {
        var g = new GameObject(nombre) { tag = tag };
        g.SetActive(activo);
        return g;
    }

    protected static T Nuevo<T>(string nombre = null) where T : Component, new() => Objeto(nombre ?? typeof(T).Name).AddComponent<T>();

    protected static TextMeshProUGUI Texto() => Nuevo<TextMeshProUGUI>();

    protected static FadeInOut Fundido() => Nuevo<Image>().gameObject.AddComponent<FadeInOut>();

    /// <summary>The next start: PlayerPrefs written, the host restarted with the same data folder.</summary>
    protected static void Reabrir()
    {
        Assert.Empty(Motor.Errores);
        Motor.Terminar();
        Motor.Reiniciar();
    }

    /// <summary>A box collider of the given size at a place.</summary>
    protected static BoxCollider Caja(Vector3 lugar, Vector3 tamano, string tag = "Untagged", bool trigger = false)
    {
        BoxCollider c = Objeto("caja", true, tag).AddComponent<BoxCollider>();
        c.transform.position = lugar;
        c.size = tamano;
        c.isTrigger = trigger;
        return c;
    }
}
