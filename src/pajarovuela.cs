using UnityEngine;

/// <summary>
/// A bird that flies left at a random 2.5–3.5 units/s and is destroyed 1 s after passing x=-7.
/// </summary>
public class pajarovuela : MonoBehaviour {
	private float vel;

	// Use this for initialization
	void Start () {
		vel = Random.Range(2.5f,3.5f);
	}
	
	// Update is called once per frame
	void Update () {
		transform.Translate(-vel*Time.deltaTime,0,0);
		if (transform.position.x<-7f){
			Destroy(gameObject,1f);
		}
	}
}
