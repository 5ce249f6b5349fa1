using UnityEngine;
using Xunit;

/// <summary>Main menu jobs, on the scene the start builds.</summary>
public class MenuPruebas : Prueba
{
    [Fact]
    public void J3_Hardcore_voltea_la_bandera_su_texto_y_lo_guardado()
    {
        MenuPrincipal escena = MenuPrincipal.Construir();
        Motor.Correr(0.1f);
        escena.menu.Hardcore();
        Assert.Equal(1, escena.menu.hardcore);
        Assert.Equal("MODO EXTREMO: ACTIVADO", escena.menu.hardcoreTxt.text);
        Motor.Terminar();
        Motor.Reiniciar();
        Assert.Equal(1, PlayerPrefs.GetInt("hardcore"));
        escena = MenuPrincipal.Construir();
        Motor.Correr(0.1f);
        escena.menu.Hardcore();
        Assert.Equal("MODO EXTREMO: DESACTIVADO", escena.menu.hardcoreTxt.text);
        Assert.Equal(0, PlayerPrefs.GetInt("hardcore"));
    }
}
