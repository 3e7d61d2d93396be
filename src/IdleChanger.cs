using UnityEngine;

/// <summary>
/// Poses and animations of Xica on its Animator: each Siguiente* steps through its list set in the
/// scene; PonFeliz and Corre play the state of their own name.
/// </summary>
public class IdleChanger : MonoBehaviour {
	public string[] Poses;
	public string[] Animaciones;
	int PoseIdx = 0;
	int AnimaIdx = 0;

	int Siguiente (string[] lista, int idx) {
		idx++;
		if (idx > lista.Length-1)
			idx = 0;
		GetComponent<Animator>().CrossFade(lista[idx], 0.2f);
		return idx;
	}

	public void SiguientePose () { PoseIdx = Siguiente(Poses, PoseIdx); }
	public void SiguienteAnimacion () { AnimaIdx = Siguiente(Animaciones, AnimaIdx); }
	public void PonFeliz () { GetComponent<Animator>().CrossFade("PonFeliz", 0.2f); }
	public void Corre () { GetComponent<Animator>().CrossFade("Corre", 0.2f); }
}
