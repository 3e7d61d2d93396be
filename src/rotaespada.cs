using UnityEngine;

public class rotaespada : MonoBehaviour {
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// Spins around the local z axis at 40 degrees per second, independent of frame rate.
		transform.Rotate(new Vector3(0,0,Time.deltaTime*40));
	}
}
