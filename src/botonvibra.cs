/*
 * Pulses its own transform by scaling it up until x exceeds Cantidad, then down until x drops
 * below 1, repeating forever.
 */
using UnityEngine;

public class botonvibra : MonoBehaviour {

	public Transform Btn;
	Vector3 tamini;
	bool hincha=true;
	public float Cantidad=1.1f;
	// Use this for initialization
	void Start () 
	{
		Btn=transform;
		tamini=Btn.localScale;
	}
	
	// Update is called once per frame
	void Update () 
	{
		Vector3 aux=Btn.localScale;
		if (hincha)
		{
			// The rate is 3.6/(Cantidad*20) per second; for example, Cantidad 1.1 gives about 16%
			// per second.
			float esc=1+3.6f/(Cantidad*20)*Time.deltaTime;
			aux*=esc;	
			if (aux.x>Cantidad)
				hincha=false;
		}
		else
		{
			float esc=1-3.6f/(Cantidad*20)*Time.deltaTime;
			aux*=esc;	
			if (aux.x<1)
				hincha=true;
			
		}
		Btn.localScale=aux;
		
	}
}
