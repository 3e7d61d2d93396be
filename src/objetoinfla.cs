/*
 * Makes a food item the player can feed to a character. Its stock is kept in PlayerPrefs under the
 * object's own name and shown in Info. While the item sits near world x=0 it pulses, and a tap
 * that raycasts onto it feeds the character when the shared interfacecocina.Comida is below 100.
 * Feeding sends "AjustaComida" to the "Interface" object, sends mouth messages to "chicacocina",
 * takes one from stock, and flies the item away in two phases before it resets to its start.
 */
using UnityEngine;
using UnityEngine.UI;

public class objetoinfla : MonoBehaviour {
	private bool InvEscala;
	private Vector3 Origen;
	public Text Info;
	/// <summary>
	/// Mueve is 0 when idle, 1 in the first flight phase and 2 in the faster second phase.
	/// </summary>
	private int Mueve;
	private Vector3 Posini;
	public AudioClip Lanza, NoJambre;
	private string Nombre;
	private int Stock;

	// Use this for initialization
	void Start () {
		Origen = transform.localScale;
		Posini = transform.localPosition;
		Mueve=0;
		Nombre=name;
		// On first run the item starts with a stock of 1, stored at once.
		if (!PlayerPrefs.HasKey(Nombre)){
			Stock=1;
			PlayerPrefs.SetInt(Nombre,1);
		}else{
			Stock=PlayerPrefs.GetInt(Nombre);
		}
		if (Stock<0){
			Stock=0;
		}
		Info.text = Stock.ToString();
	}

	public void beepNoHambre () {
		if (GetComponent<AudioSource>().enabled){
			GetComponent<AudioSource>().PlayOneShot(NoJambre);
		}
	}

	// Update is called once per frame
	void Update () {
		// During even whole seconds after the first five, stock is reread every frame, which picks
		// up changes written under the same key elsewhere.
		if (Mathf.FloorToInt(Time.timeSinceLevelLoad)%2==0){
			if (Time.timeSinceLevelLoad > 5){
				if (PlayerPrefs.HasKey(Nombre)){
					Stock=PlayerPrefs.GetInt(Nombre);
					Info.text = Stock.ToString();
				}
			}
		}
		// Only an item within 0.2 of x=0 reacts; any other item snaps back to its original scale.
		if (transform.position.x>-0.2f){
			if (transform.position.x<0.2){
				if (Stock>0){
					Infla ();
				}
				// Pressing opens the mouth when Comida is below 100; releasing runs Detecta.
				if (Input.GetMouseButtonDown(0)){
					print("Comida=sss=="+interfacecocina.Comida.ToString());
					if (interfacecocina.Comida<100){
						GameObject.Find("chicacocina").GetComponent<FaceUpdate>().SendMessage("AbreBocaCome");
					}
				}
				if (Input.GetMouseButtonUp(0)){
					Detecta ();
				}
			}else{
				transform.localScale = Origen;
			}
		}else{
			transform.localScale = Origen;
		}
		if (Mueve==1){
			transform.Translate(new Vector3(0,2*Time.deltaTime,-5*Time.deltaTime));
			// Phase 1 ends once world z passes 2 and triggers chewing; phase 2 ends past z 10,
			// returns the item to Posini and shows its label again.
			if (transform.position.z>2f){
				Mueve=2;
				GameObject.Find("chicacocina").GetComponent<FaceUpdate>().SendMessage("Mastica");
			}
		}
		if (Mueve==2){
			transform.Translate(new Vector3(0,4*Time.deltaTime,-15*Time.deltaTime));
			if (transform.position.z>10f){
				transform.localPosition=Posini;
				Mueve=0;
				GetComponentInChildren<Canvas>().enabled=true;
			}
		}
	}

	void Detecta () {
		RaycastHit hit;
		
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		bool tocado;
		
		tocado = Physics.Raycast(ray, out hit, 50f);
		if (tocado){
			string cual = hit.transform.gameObject.name;
			print(cual);
			if (Stock>0){
				// Only a hit on an object with this item's own name counts, so taps on other items
				// are ignored here.
				if (cual==Nombre){
					// At 100 or more the item is kept: Comida is shown and a refusal sound and
					// jump play instead.
					if (interfacecocina.Comida>=100){
						GameObject.Find("Interface").GetComponent<interfacecocina>().SendMessage("MuestraComida",interfacecocina.Comida);
						beepNoHambre ();
						GameObject.Find("chicacocina").GetComponent<FaceUpdate>().SendMessage("Salta");
					}else{
						GameObject.Find("Interface").GetComponent<interfacecocina>().SendMessage("AjustaComida",Nombre);
						print("Comida=pulsado sobre cosa=="+interfacecocina.Comida.ToString());
						Mueve=1;
						GetComponent<AudioSource>().PlayOneShot(Lanza);
						GetComponentInChildren<Canvas>().enabled=false;
						GameObject.Find("chicacocina").GetComponent<FaceUpdate>().SendMessage("AbreBocaCome");
						Inventario(1);
					}
				}
			}
		}
	}

	/// <summary>
	/// Subtracts cantidad and saves immediately, so the reduced stock survives a quit during the flight.
	/// </summary>
	void Inventario (int cantidad) {
		Stock = Stock-cantidad;
		Info.text = Stock.ToString();
		PlayerPrefs.SetInt(Nombre,Stock);
		PlayerPrefs.Save();
	}
	
	void Infla () {
		Vector3 posi;
		posi=transform.localScale;
		// The y scale grows at 1.5 per second until it is 0.5 above the original, then shrinks
		// until 0.5 below, so one full swing of 1.0 takes about 0.67 s.
		if (InvEscala==false){
			posi.y=posi.y+1.5f*Time.deltaTime;
			if (posi.y-Origen.y>0.5f){
				InvEscala=true;
			}
		}else{
			posi.y=posi.y-1.5f*Time.deltaTime;
			if (Origen.y-posi.y>0.5f){
				InvEscala=false;
			}
		}
		transform.localScale=posi;
	}
}
