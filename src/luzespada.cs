using UnityEngine;

public class luzespada : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// A new random intensity between 4 and 5.8 each frame makes the flicker.
		GetComponent<Light>().intensity= Random.Range(4.0f,5.8f);
	}
}
