/*
 * Exercises the pairs game through Program: Monta sets up the board, Parejas returns the tiles
 * grouped by matching pair, and Juega or clicks at each tile's screen point play them. The score
 * label, PlayerPrefs and the level are then checked.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ParejasTest : Escena
{
	readonly System.Collections.Generic.List<GameObject[]> parejas;

	public ParejasTest()
	{
		Program.Monta();
		EngineHost.Frame();
		parejas = Program.Parejas();
	}

	[Fact]
	public void LaRondaEntera_SubeNivelSumaPuntosYMuestraElMarcador()
	{
		Assert.Equal(10, parejas.Count);
		Assert.All(parejas, p => Assert.Equal(2, p.Length));
		foreach (GameObject[] p in parejas.Take(9)) Program.Juega(p);
		foreach (GameObject f in parejas[9]) EngineHost.Click(EngineHost.ScreenPoint(f.transform.position));
		// Ten pairs of 10, and the seconds left of 180 when the last pair was made.
		int puntos = 100 + (int)(180 - (Time.timeSinceLevelLoad - EngineHost.frameTime));
		Assert.Contains("Score " + puntos, EngineHost.labels);
		Assert.Equal(puntos, PlayerPrefs.GetInt("puntos"));
		Assert.Equal(1, PlayerPrefs.GetInt("Nivel"));
		Assert.Equal(new[] { "Play", "Exit", "More Games" }, EngineHost.buttons);
		EngineHost.PressButton("Play");
		EngineHost.Run(0.6f);
		Assert.Equal("juegoparejas", EngineHost.level);
	}

	/// <summary>
	/// The third label reads turns and points, as in 1 - 10.
	/// </summary>
	static string Marcador() { return EngineHost.labels[2]; }

	[Fact]
	public void UnFallo_SeVuelveALos15s_OALaSiguienteFichaConUnPuntoMenos()
	{
		Program.Juega(parejas[0]);
		Assert.Equal("1 - 10", Marcador());
		// A mismatched turn counts as a move but costs no point when it is left to turn back.
		Program.Juega(parejas[1][0], parejas[2][0]);
		Assert.Equal("2 - 10", Marcador());
		// Turned back after 1.5 s: the same pair can be played at once.
		Program.Juega(parejas[1]);
		Assert.Equal("3 - 20", Marcador());
		// Clicking a third tile before the turn-back clears the miss at once and costs one point,
		// taking 20 to 19.
		EngineHost.Click(EngineHost.ScreenPoint(parejas[2][0].transform.position));
		EngineHost.Click(EngineHost.ScreenPoint(parejas[3][0].transform.position));
		EngineHost.Click(EngineHost.ScreenPoint(parejas[2][1].transform.position));
		Assert.Equal("4 - 19", Marcador());
	}

	[Fact]
	public void UnaParejaYaHecha_OLaMismaFichaDosVeces_NoCuentan()
	{
		Program.Juega(parejas[0]);
		Program.Juega(parejas[0]);
		// The same tile clicked twice stays as the first of a turn, so parejas[1][1] completes it.
		Program.Juega(parejas[1][0], parejas[1][0]);
		Assert.Equal("1 - 10", Marcador());
		Program.Juega(parejas[1][1]);
		Assert.Equal("2 - 20", Marcador());
	}

	[Fact]
	public void Escape_MuestraElMarcadorYOtroEscapeSale()
	{
		EngineHost.Press(KeyCode.Escape);
		Assert.Contains("Score 0", EngineHost.labels);
		Assert.Null(EngineHost.level);
		EngineHost.Press(KeyCode.Escape);
		Assert.Equal("ActionCheck", EngineHost.level);
	}
}
