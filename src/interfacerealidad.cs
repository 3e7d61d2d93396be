/*
 * Leaves this scene when the exit button is pressed or Escape is released: it calls ApagaCamara on
 * the "transparente" component of "PlanoFondo", beeps, shows the dark panel and loads scene index
 * 1.
 */
using UnityEngine;

public class interfacerealidad : MonoBehaviour {
public AudioClip Beep;
public GameObject PanelOscuro;

   public void soloBeep()
	{
	   if (GetComponent<AudioSource>().enabled)
	 	GetComponent<AudioSource>().PlayOneShot(Beep);
	}
	
   public void BotonSalir()
	{
		GameObject.Find("PlanoFondo").GetComponent("transparente").SendMessage("ApagaCamara");
	   	soloBeep();
		PanelOscuro.SetActive(true);
	  	Application.LoadLevel(1);
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	if (Input.GetKeyUp(KeyCode.Escape)) {
			BotonSalir();
		}
	}
}
