// The start: the host's part for the first scene. Builds "MainMenu", runs the stand-in's loop and
// clicks the buttons named on the command line (by the MenuBotones or Configuraciones method each calls)
// as a player does, printing what the player would see after start-up and after each click.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Video;

public static class Programa
{
    static MenuPrincipal escena;
    static int registroVisto;

    public static void Main(string[] botones)
    {
        Motor.Escenas["MainMenu"] = () => escena = MenuPrincipal.Construir();
        escena = MenuPrincipal.Construir();
        Motor.Correr(3);
        Mostrar("inicio");
        foreach (string boton in botones)
        {
            if (SceneManager.GetActiveScene().name != "MainMenu" || !escena.botones.TryGetValue(boton, out Button b))
            {
                Console.WriteLine("== " + boton + ": no hay tal botón en la escena");
                continue;
            }
            // A locked (not interactable) or hidden button does not react to the click.
            bool reacciona = Motor.Clic(b);
            Motor.Correr(3);
            Mostrar(boton + (reacciona ? "" : ": el clic no hizo nada"));
        }
        Motor.Terminar();
    }

    static void Mostrar(string momento)
    {
        Console.WriteLine("== " + momento + " (escena " + SceneManager.GetActiveScene().name + ")");
        foreach (string linea in Motor.Registro.Skip(registroVisto).Where(l => l != null && l.Contains("Error de conexión")))
            Console.WriteLine("   " + linea);
        registroVisto = Motor.Registro.Count;
        if (SceneManager.GetActiveScene().name != "MainMenu") return;
        MenuBotones m = escena.menu;
        Console.WriteLine("   tipoMenu: " + m.tipoMenu);
        Console.WriteLine("   botones: " + string.Join(", ", new[] { m.nuevaPartidaBoton, m.continuarBoton, m.opcionesBoton, m.extrasBoton,
            m.donacionesBoton, m.salirdelJuegoBoton, m.noticiasBoton, m.discordBoton, m.volverBoton, m.donarBoton }.Where(b => b.activeSelf).Select(b => b.name)));
        Console.WriteLine("   extras: " + string.Join(" | ", m.hardcoreTxt.text, m.teletransportext.text, m.rapidoTxt.text, escena.datos.persecuText.text, escena.datos.banaVsMomo.text));
        Noticias n = escena.noticias;
        var titulo = (TMPro.TextMeshProUGUI)typeof(Noticias).GetField("uiTituloText", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(n);
        var descripcion = (TMPro.TextMeshProUGUI)typeof(Noticias).GetField("uiDescripcionText", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(n);
        Console.WriteLine("   noticias" + (m.noticias.activeSelf ? " (panel abierto)" : "") + ": " + titulo.text + " / " + descripcion.text);
        Console.WriteLine("   top: " + string.Join(", ", n.username.Zip(n.tiempo, (u, t) => u.text + " " + t.text).Where(t => t.Trim() != "")));
        VideoPlayer video = escena.video.GetComponent<VideoPlayer>();
        Console.WriteLine("   video: " + (video.isPlaying ? video.url : "ninguno"));
        Console.WriteLine("   enlaces abiertos: " + string.Join(", ", Motor.UrlsAbiertas));
    }
}
