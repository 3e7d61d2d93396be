using UnityEngine;

/// <summary>
/// A panel of the pet room (shop, games) that shows or hides itself.
/// </summary>
public class CPanel : MonoBehaviour {
	public void Muestra (bool si) {
		gameObject.SetActive(si);
	}
}
