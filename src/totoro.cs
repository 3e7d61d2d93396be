using UnityEngine;

public class totoro : MonoBehaviour {
	public AudioClip golpe;
	private Vector3 pos;
	private Quaternion rot;
	
	/// <summary>
	/// Plays golpe on every collision.
	/// </summary>
	void OnCollisionEnter (Collision hit) {
		GetComponent<AudioSource >().PlayOneShot(golpe);
	}
	
	// Use this for initialization
	void Start () {
		pos = transform.position;
		rot = transform.rotation;
	}
	
	// Update is called once per frame
	void Update () {
		// Falling below y=-1 puts the object back at its starting position and rotation.
		if (transform.position.y<-1f){
			transform.position=pos;
			transform.rotation=rot;
		}
	}
}
