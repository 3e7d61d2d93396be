using UnityEngine;

/// <summary>
/// Xica in the zombie fight: keeps the points the zombies give, and a tap hits every live zombie
/// within 1.5 units for 25 damage.
/// </summary>
public class chanentrena : MonoBehaviour {

	public void RecibePuntos (int puntos) {
		PlayerPrefs.SetInt("puntos", PlayerPrefs.GetInt("puntos")+puntos);
		PlayerPrefs.Save();
	}

	void Update () {
		if (Input.GetMouseButtonDown(0)) {
			foreach (MueveZombie z in FindObjectsOfType<MueveZombie>()) {
				if ((z.transform.position - transform.position).magnitude < 1.5f)
					z.TakeDamage(25);
			}
		}
	}
}
