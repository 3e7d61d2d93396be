/*
 * Pushes the ball away from any object named "Pie": a trigger contact applies an impulse of 8 and
 * a solid collision an impulse of 40.
 */
using UnityEngine;

public class pelota : MonoBehaviour {
	void OnTriggerEnter (Collider other) {
		print(other.gameObject.name);
		if (other.gameObject.name == "Pie"){
			Transform blanco = other.gameObject.transform;
			Vector3 toOther = (blanco.position - transform.position);
			// Negating Pie-minus-ball points from Pie to the ball.
			toOther = -toOther.normalized*8;
			transform.GetComponent<Rigidbody>().AddForce(toOther, ForceMode.Impulse);
		}
	}

	void OnCollisionEnter (Collision other) {
		print(other.gameObject.name);
		if (other.gameObject.name == "Pie"){
			Transform blanco = other.gameObject.transform;
			Vector3 toOther = (blanco.position - transform.position);
			toOther = -toOther.normalized*40;
			transform.GetComponent<Rigidbody>().AddForce(toOther, ForceMode.Impulse);
		}
	}

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
