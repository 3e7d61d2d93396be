/*
 * Runs a start menu where each button first plays a beep through SoloBeep, then opens an external
 * page, shows the options or shop panel over a darkening overlay, or saves settings and loads
 * another scene. Start restores sound from the "Sonido" pref, by enabling this AudioSource, and
 * music from the "Musica" pref, by muting the "MusicaFondo" object, then mirrors both on the
 * toggles. BtnJugar writes both prefs back before leaving. Update credits 50000 to "puntos" when
 * "CompraPx" is 1, fades the overlay, and maps Escape to closing the open panel or quitting.
 */
using UnityEngine;
using UnityEngine.UI; // for accede UI

public class menuini : MonoBehaviour {
	public GameObject Loading, PanelOpciones, PanelOscuro, PanelTienda;
	public Toggle tSonido, tMusica;
	public AudioClip Beep;
	/// <summary>
	/// cpanelOscuro keeps the overlay colour captured in Start so closing a panel can undo the
	/// fade; colorfinal is the fade target, black at 75% alpha.
	/// </summary>
	private Color cpanelOscuro, colorfinal;

	public void MusicaOnOff () {
		// The toggle means music on, so mute is set to its negation.
		GameObject.Find("MusicaFondo").GetComponent<AudioSource>().mute = !(tMusica.isOn);
		SoloBeep();
	}

	public void SoloBeep () {
		// Sound effects are switched off by disabling this component, so the enabled flag doubles
		// as the sound setting.
		if (GetComponent<AudioSource>().enabled){
			GetComponent<AudioSource>().PlayOneShot(Beep);
		}
	}

	public void BtnFacebook () {
		SoloBeep ();
		Application.OpenURL("https://www.facebook.com/examplegamepage");
	}

	public void BtnYoutube () {
		SoloBeep ();
		Application.OpenURL("https://www.youtube.com/watch?v=EXAMPLEVID0");
	}

	public void BtnJugar () {
		SoloBeep ();
		// When the "MuestraPubli" pref is 1 and an object named "publicidadadmob" exists, its
		// "Menu" component is sent "MuestraCompleto" before the scene changes.
		if (PlayerPrefs.GetInt("MuestraPubli")==1){
			if (GameObject.Find("publicidadadmob")){
				GameObject.Find("publicidadadmob").GetComponent("Menu").SendMessage("MuestraCompleto");
			}
		}
		Loading.SetActive(true);
		// The current state is written back so Start restores it on the next visit, e.g. a muted
		// "MusicaFondo" stores "Musica" as 0.
		if (GetComponent<AudioSource>().enabled){
			PlayerPrefs.SetInt("Sonido",1);
		}else{
			PlayerPrefs.SetInt("Sonido",0);
		}
		if (GameObject.Find("MusicaFondo").GetComponent<AudioSource>().mute){
			PlayerPrefs.SetInt("Musica",0);
		}else{
			PlayerPrefs.SetInt("Musica",1);
		}
		// Flushes the prefs to disk before the scene is left.
		PlayerPrefs.Save();
		Application.LoadLevel("ActionCheck");
	}

	public void BtnChat () {
		SoloBeep ();
		if (PlayerPrefs.GetInt("MuestraPubli")==1){
			if (GameObject.Find("publicidadadmob")){
				GameObject.Find("publicidadadmob").GetComponent("Menu").SendMessage("MuestraCompleto");
			}
		}
		Loading.SetActive(true);
		Application.LoadLevel("chatmain");
	}
	public void BtnConectatres () {
		SoloBeep ();
		if (PlayerPrefs.GetInt("MuestraPubli")==1){
			if (GameObject.Find("publicidadadmob")){
				GameObject.Find("publicidadadmob").GetComponent("Menu").SendMessage("MuestraCompleto");
			}
		}
		Loading.SetActive(true);
		Application.LoadLevel("conectatres");
	}


	public void BtnMasJuegos () {
		SoloBeep ();
		Application.OpenURL("market://search?q=Example+Studio+Apps");
	}

	public void BtnOpciones () {
		SoloBeep ();
		PanelOpciones.SetActive(true);
		PanelOscuro.SetActive(true);
	}

	public void BtnRate () {
		SoloBeep ();
		Application.OpenURL("market://details?id=com.example.xicamanga");
	}

	public void BtnTienda () {
		SoloBeep ();
		PanelTienda.SetActive(true);
		PanelOscuro.SetActive(true);
	}
	public void CierraTienda () {
		SoloBeep ();
		PanelTienda.SetActive(false);
		PanelOscuro.SetActive(false);
		// Restores the colour captured in Start, so the next opening fades again from the original
		// colour instead of from the already darkened one.
		PanelOscuro.GetComponent<Image>().color = cpanelOscuro;
	}
	public void CierraOpciones () {
		SoloBeep ();
		PanelOpciones.SetActive(false);
		PanelOscuro.SetActive(false);
		PanelOscuro.GetComponent<Image>().color = cpanelOscuro;
	}

	// Use this for initialization
	void Start () {
		Loading.SetActive(false);
		PanelOpciones.SetActive(false);
		PanelOscuro.SetActive(false);
		cpanelOscuro = PanelOscuro.GetComponent<Image>().color;
		colorfinal = new Color(0, 0, 0, 0.75f);
		// Any value but 1 disables sound, including a missing key, for which GetInt returns 0;
		// music follows the same rule below.
		if (PlayerPrefs.GetInt("Sonido")==1){
			GetComponent<AudioSource>().enabled = true;
		}else{
			GetComponent<AudioSource>().enabled = false;
		}
		if (PlayerPrefs.GetInt("Musica")==1){
			GameObject.Find("MusicaFondo").GetComponent<AudioSource>().mute = false;
		}else{
			GameObject.Find("MusicaFondo").GetComponent<AudioSource>().mute = true;	
		}
		tSonido.isOn = GetComponent<AudioSource>().enabled;
		tMusica.isOn = !GameObject.Find("MusicaFondo").GetComponent<AudioSource>().mute;
		// "AbreTienda" is a one-shot flag: it is cleared before the shop opens, so the shop opens
		// automatically only on this load.
		if (PlayerPrefs.GetInt("AbreTienda")==1){
			PlayerPrefs.SetInt("AbreTienda",0);
			BtnTienda ();
		}
	}
	
	// Update is called once per frame
	void Update () {
		// The flag is polled every frame and cleared in the same step that adds the points, so
		// each setting of it grants 50000 once, e.g. puntos 1200 becomes 51200.
		if (PlayerPrefs.GetInt("CompraPx")==1){
			int puntossnap;
			puntossnap=PlayerPrefs.GetInt("puntos");
			puntossnap=puntossnap+50000;
			PlayerPrefs.SetInt("CompraPx",0);
			PlayerPrefs.SetInt("puntos",puntossnap);
			GetComponent<AudioSource>().PlayOneShot(Beep);
		}
		if (PanelOscuro.activeSelf){
			// A factor of 5*deltaTime moves the colour about 8% of the remaining distance per
			// frame at 60 fps, so the fade eases toward colorfinal.
			PanelOscuro.GetComponent<Image>().color = Color.Lerp(PanelOscuro.GetComponent<Image>().color,colorfinal,5*Time.deltaTime);
		}
		// Escape closes the options panel first, then the shop, and quits only when neither is
		// open.
		if (Input.GetKeyUp(KeyCode.Escape)){
			if (PanelOpciones.activeSelf){
				CierraOpciones ();
			}else if (PanelTienda.activeSelf){
				CierraTienda();
			}else{
				Application.Quit();
			}
		}
	}
}
