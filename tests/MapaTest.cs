/*
 * Checks the map interface: MuestraPubli shows a full ad only when the MuestraPubli key is 1, and
 * Escape loads ActionCheck only while the Rule object is hidden.
 */
using UnityEngine;
using Xunit;

public class MapaTest : Escena
{
	[Fact]
	public void EscapeEnElMapa_VuelveAActionCheck_SalvoConLasReglas_YLaPubliSoloSiToca()
	{
		minterface mapa = Crea<minterface>("Interface");
		Menu publi = Objeto("publicidadadmob", typeof(Menu)).GetComponent<Menu>();
		mapa.Rule.SetActive(false);
		mapa.MuestraPubli();
		Assert.Empty(publi.shown);
		PlayerPrefs.SetInt("MuestraPubli", 1);
		mapa.MuestraPubli();
		Assert.Equal(new[] { "MuestraCompleto" }, publi.shown);

		mapa.Rule.SetActive(true);
		EngineHost.Press(KeyCode.Escape);
		Assert.Null(EngineHost.level);
		mapa.Rule.SetActive(false);
		EngineHost.Press(KeyCode.Escape);
		Assert.Equal("ActionCheck", EngineHost.level);
		Assert.True(mapa.PanelOscuro.activeSelf);
	}
}
