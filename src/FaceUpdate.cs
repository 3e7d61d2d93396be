using UnityEngine;

/// <summary>
/// Face and body states of Xica on its Animator. Siguiente steps through the face states set in the
/// scene and Reposo goes back to the first; the other messages play the state of their own name.
/// </summary>
public class FaceUpdate : MonoBehaviour {
	public string[] Caras;
	int CaraIdx = 0;

	void Pon (string estado) {
		GetComponent<Animator>().CrossFade(estado, 0.1f);
	}

	public void Siguiente () {
		CaraIdx++;
		if (CaraIdx > Caras.Length-1)
			CaraIdx = 0;
		Pon(Caras[CaraIdx]);
	}

	public void Reposo () {
		CaraIdx = 0;
		Pon(Caras[0]);
	}

	public void Escucha () { Pon("Escucha"); }
	public void AbreBocaCome () { Pon("AbreBocaCome"); }
	public void Mastica () { Pon("Mastica"); }
	public void Salta () { Pon("Salta"); }
}
