/*
 * Moves a platform to and fro along x at a random speed of 1 to 2.5 units per second, reversing
 * when it is 3 units either side of its start.
 */
using UnityEngine;

public class plataformamueve : MonoBehaviour {
	private Vector3 pos_ini;
	private bool inv;
	private float vel=2f;
	
	// Use this for initialization
	void Start () {
		pos_ini = transform.position;
		vel = Random.Range(1f,2.5f);
	}
	
	// Update is called once per frame
	void Update () {
		if (inv==false){
			transform.Translate(new Vector3(vel*Time.deltaTime,0,0));
			if (transform.position.x-pos_ini.x>3f){
				inv=true;
			}
		}else{
			transform.Translate(new Vector3(-vel*Time.deltaTime,0,0));
			if (transform.position.x-pos_ini.x<-3f){
				inv=false;
			}
		}
	}
}
