using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The shop of the pet room. Oculta is true while the shop is closed.
/// </summary>
public class tienda1 : MonoBehaviour {
	public static bool Oculta = true;
	public Text Puntos;

	public void RefrescaPuntos () {
		Puntos.text = PlayerPrefs.GetInt("puntos").ToString();
	}
}
