using UnityEngine;
using Xunit;

/// <summary>House jobs, on the shared objects of Casa.</summary>
public class CasaPruebas : Prueba
{
    [Fact]
    public void J10_la_linterna_y_un_solo_objeto_en_la_mano()
    {
        Casa casa = Casa.Construir();
        Motor.Correr(0.5f);
        Assert.Equal("", casa.agarre.textMeshPro.text);
        GameObject mesa = casa.Delante("linterna", casa.agarre.linternaMesa);
        Motor.Frame();
        Assert.Contains("agarrar la linterna", casa.agarre.textMeshPro.text);
        Motor.Clic();
        Assert.True(casa.agarre.linterna.activeSelf && casa.agarre.linternaHud.activeSelf);
        Assert.True(mesa == null);
        GameObject guitarra = casa.Delante("guitarra");
        Motor.Clic();
        Assert.Equal("guitarra", casa.agarre.itemSlot);
        Assert.True(guitarra == null && casa.agarre.guitarraObj.activeSelf);
        GameObject botella = casa.Delante("botella");
        Motor.Clic();
        Assert.Equal("guitarra", casa.agarre.itemSlot);
        Assert.True(botella != null);
    }
}
