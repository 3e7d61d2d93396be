/*
 * Empty component: its collision, start and update callbacks do nothing.
 */
using UnityEngine;

public class bocacollider : MonoBehaviour {

	void OnCollisionEnter(Collision hit)
	{
	}
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
