/*
 * Returns from a map screen to the "ActionCheck" scene when Escape is pressed while Mapa is active
 * and Rule is not, showing PanelOscuro first.
 */
using UnityEngine;
using UnityEngine.UI;

public class minterface : MonoBehaviour {
	public GameObject Mapa, Rule, PanelOscuro;
	public float tiempo;

	void Start () {
		tiempo = Time.time;
	}

	public void MuestraPubli () {
		if (PlayerPrefs.GetInt("MuestraPubli")==1){
			if (GameObject.Find("publicidadadmob")){
				GameObject.Find("publicidadadmob").GetComponent("Menu").SendMessage("MuestraCompleto");
			}
		}
	}

	public void Retorno () {
		PanelOscuro.SetActive(true);
		Application.LoadLevel("ActionCheck");
	}

	// Update is called once per frame
	void Update () {
		if (tiempo>-1){
			if (Time.time-tiempo>4f){
				// Setting tiempo below -1 marks the four-second timer as spent, so it fires only
				// once.
				tiempo=-10f;
				print("Publi");
			}
		}
		if (Input.GetKeyDown(KeyCode.Escape)){
			if (Mapa.activeSelf){
				if (!Rule.activeSelf){
					print("sale");
					Retorno();
				}
			}
		}
	}
}
