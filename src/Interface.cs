/*
 * Runs the main dress-up and pet screen: it restores saved care stats and appearance from
 * PlayerPrefs, turns button presses into hair, eye, background, accessory and camera changes, and
 * moves to other scenes. Care stats are held twice, as floats (ComidaF, SuenioF, EstadoFlo) that
 * slowly decay and as int copies that the buttons show and GuardaDatos saves. FixedUpdate polls
 * PlayerPrefs on every physics step, so shop purchases and equipped items show up on the model
 * without any direct call. Every scene change goes through LoadNivel and CargaYa, which save
 * first, lock against repeat presses and play a short run-off animation before loading.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;




public class Interface : MonoBehaviour {

	/// <summary>
	/// Turned on only after the one-second delay in CargaYa; while it is active, LoadNivel ignores
	/// further requests.
	/// </summary>
	public GameObject Loading;
	public GameObject[] PaisajesObj;
	public GameObject CanvasBotones;
	public GameObject panelPelos;
	public GameObject PanelOscuro;
	public Material Ropa;
	public GameObject Falda;
	public GameObject Lazo;
	public GameObject Chaquet;
	public GameObject[] Objetos;
	private bool BotonPeloPulsado = false;
	private bool BotonOjosPulsado = false;
	private bool BotonRopaPulsado = false;
	private bool BotonFondoPulsado = false;
	private Vector3 PeloPos;
	private Vector3 OjosPos;
	private Vector3 RopaPos;
	private Vector3 FondoPos;
	public AudioClip Beep;
	/// <summary>
	/// Both are initialised here but not read by the code below.
	/// </summary>
	Vector2 startTouch = Vector2.zero;
	Vector2 scrollPosition = Vector2.zero;
	public Material Pelo;
	public Texture[] ColorPelo;
	public Material OjoIzq;
	public Texture[] ColorIzq;
	public Material OjoDer;
	public Texture[] ColorDer;
 	/// <summary>
 	/// Index into ColorPelo, restored from the "Pelo" key in Start and set directly by
 	/// CambiaColorPelo.
 	/// </summary>
 	private int PeloIdx =0;
	private int OjosIdx =0;
	/// <summary>
	/// Bit mask read by AsignaObjetos; it is saved by GuardaDatos but not loaded back in Start.
	/// </summary>
	private int RopaIdx =0;
	/// <summary>
	/// Reference camera pose, filled in Start and restored when the hair or background buttons are
	/// pressed.
	/// </summary>
	private Vector3 PosCam;
	private int FondoIdx =0;
	public Material Fondo;
	public Material Suelo;
	public Texture[] FondoTxt;
	public Texture[] SueloTxt;
	public Texture[] AlfaSuelo;
	private bool isDragging = false;
	public GameObject[] Gafas;
	public GameObject[] Sombreros;
	public Texture[] TexturasRopa;
	public GameObject[] Pelucas;
	/// <summary>
	/// Static so other scripts can see it; while true, Update skips touch handling and Escape
	/// closes the shop instead of leaving the scene.
	/// </summary>
	public static bool TiendaVisible = false;
	private int ContadorPubli = 0;
	/// <summary>
	/// Hair style code used by AjustaMelena: 0 short, 1 long, 2 medium, 3 and 4 are two styles that
	/// also hide the bangs.
	/// </summary>
	int TipoPeloCorto = 0;
	public GameObject Espada;
	public GameObject Espada2;
	public GameObject Arco;
	public GameObject Orejas;
	public GameObject Mascara;
	public GameObject MascaraBio;
	public GameObject totoro;

	static public int Suenio;
 int Estado;
 int Comida;
	float ComidaF;
	float SuenioF;
	float EstadoFlo;
	bool BotonesOk;
	public GameObject BotonAds;
	/// <summary>
	/// Scene-exit state: 0 idle, 1 set by CargaYa when a load starts, 2 once Update has turned Xica
	/// and begun moving it.
	/// </summary>
	int Corriendo =0;
	public UnityEngine.UI.Text tPuntos;
	public GameObject[] Flequillos;
	public GameObject TiendaVis;
	public GameObject JuegosVis;
	public GameObject PanelColores;

	/// <summary>
	/// Without saved keys, the first run starts Estado, Suenio and Comida at the fixed defaults
	/// below; the float copies are then seeded from the ints, so fractional decay from the last
	/// session is lost.
	/// </summary>
	void CargaEstados() {
		if (PlayerPrefs.HasKey("Estado")) {
			Estado = PlayerPrefs.GetInt("Estado");
		} else {
			Estado =60;
		}

		EstadoFlo =Estado;
		if (PlayerPrefs.HasKey("Suenio")) {
			Suenio = PlayerPrefs.GetInt("Suenio");
		} else {
			Suenio =61;
		}
		if (PlayerPrefs.HasKey("Comida")) {
			Comida = PlayerPrefs.GetInt("Comida");
		} else {
			Comida =63;
		}
		ComidaF =Comida;
		SuenioF =Suenio;

		// A missing "puntos" key reads as 0.
		int Puntos = PlayerPrefs.GetInt("puntos");
		tPuntos.text = Puntos.ToString();
	}
	/// <summary>
	/// Only the object named "Interface" pushes values, so a copy of this script on another object
	/// stays silent; DontRequireReceiver keeps a button without a SetInfo handler from raising an
	/// error.
	/// </summary>
	public void ActualizaBotones() {
		if (transform.name !="Interface")
			return;
		if (GameObject.Find("BtnEstado") != null)
			GameObject.Find("BtnEstado").GetComponent<controlboton>().SendMessage("SetInfo", Estado, SendMessageOptions.DontRequireReceiver);
		if (GameObject.Find("BtnComida") != null)
			GameObject.Find("BtnComida").GetComponent<controlboton>().SendMessage("SetInfo", Comida, SendMessageOptions.DontRequireReceiver);
		if (GameObject.Find("BtnSuenyo") != null)
			GameObject.Find("BtnSuenyo").GetComponent<controlboton>().SendMessage("SetInfo", Suenio, SendMessageOptions.DontRequireReceiver);
	}
	/// <summary>
	/// One decay tick, called from Update about every ten seconds. The floats lose fixed amounts
	/// and are clamped at 0. The int copies shown on the buttons are refreshed only when they land
	/// on a multiple of 5. For example, Estado starts at 60 and after one tick is 59.5, which
	/// truncates to 59, so nothing is sent; after ten ticks it is exactly 55, so BtnEstado is
	/// updated.
	/// </summary>
	void ActualizaEstados() {
		SuenioF -=0.2f ;
		ComidaF -=0.22f;
		EstadoFlo -=0.5f;

		Debug.Log("Suenio: "+SuenioF.ToString());
		if (SuenioF<0)
			SuenioF =0;
		if (ComidaF<0)
			ComidaF =0;
		if (EstadoFlo<0)
			EstadoFlo =0;
		Comida= (int)ComidaF;
		Suenio= (int)SuenioF;
		Estado= (int)EstadoFlo;
		if (GameObject.Find("BtnSuenyo") != null) {
			if (Comida %5 ==0) 
				GameObject.Find("BtnComida").GetComponent<controlboton>().SendMessage("SetInfo", Comida);
			if (Suenio %5 ==0) 
				GameObject.Find("BtnSuenyo").GetComponent<controlboton>().SendMessage("SetInfo", Suenio);
			if (Estado %5 ==0) 
				GameObject.Find("BtnEstado").GetComponent<controlboton>().SendMessage("SetInfo", Estado);

			int Puntos = PlayerPrefs.GetInt("puntos");
			tPuntos.text = Puntos.ToString();
		}

	}

	/// <summary>
	/// The ad button's visibility follows the "MuestraPubli" flag, where 0 hides it.
	/// </summary>
	void Start () {
		Corriendo =0;
		if (PlayerPrefs.GetInt("MuestraPubli")==0) {
			BotonAds.SetActive(false);
		} else {
			BotonAds.SetActive(true);
		}
		CargaEstados();
		// Only PosCam is overwritten here; the camera itself moves to this pose only when
		// PulsaBotonPelo, PulsaBotonPeloCorto or PulsaBotonPaisaje copies it back.
		PosCam =Camera.main.transform.position;
		Camera.main.fieldOfView = 35.8f;
		PosCam.x = -0.0000000376094f;
		PosCam.y = 0.8f;
		PosCam.z =2.592596f;
		if (PlayerPrefs.HasKey("Pelo")) {
			PeloIdx = PlayerPrefs.GetInt("Pelo");
		}
		if (PlayerPrefs.HasKey("Ojos")) {
			OjosIdx = PlayerPrefs.GetInt("Ojos");
		}
		if (PlayerPrefs.HasKey("TipoPeloCorto")) {
			TipoPeloCorto = PlayerPrefs.GetInt("TipoPeloCorto");
		}

		if (PlayerPrefs.HasKey("Fondo")) {
			FondoIdx = PlayerPrefs.GetInt("Fondo");
		}
		// AjustaMelena and the texture calls rely on the saved indices being in range for Pelucas,
		// ColorPelo, ColorIzq, ColorDer and FondoTxt.
		AjustaMelena();
		Pelo.SetTexture("_MainTex", ColorPelo[PeloIdx]);
		OjoIzq.SetTexture("_MainTex", ColorIzq[OjosIdx]);
		OjoDer.SetTexture("_MainTex", ColorDer[OjosIdx]);
		// Starts with the first outfit; FixedUpdate replaces it with the saved "VestidoActual"
		// outfit on the next physics step when one is owned.
		Ropa.SetTexture("_MainTex", TexturasRopa[0] ); 
		AjustaPaisaje();
		CambiaEspada(false);
	}


	/// <summary>
	/// Despite the name, true shows both bang meshes and false hides them.
	/// </summary>
	public void OcultaFlequillo(bool si) {
		Flequillos[0].SetActive(si);
		Flequillos[1].SetActive(si);
	}

	/// <summary>
	/// Switches wig pieces on and off to form the TipoPeloCorto style. The bangs are shown first,
	/// and only styles 3 and 4 hide them again. Any other value leaves the wigs as they were, with
	/// only the bangs shown.
	/// </summary>
	void AjustaMelena() {
		OcultaFlequillo(true);
		if (TipoPeloCorto==0) { // Corto normal
			for (int i=0 ; i<Pelucas.Length ; i++)
				Pelucas[i].SetActive(false);
			// Short style keeps just the piece at Length-3 visible.
			Pelucas[Pelucas.Length-3].SetActive(true);
			Pelucas[4].SetActive(false);
		}
		else if (TipoPeloCorto==1) { // Largo
			for (int i=0 ; i<Pelucas.Length ; i++)
				Pelucas[i].SetActive(true);
			// Long style is every piece except Length-3, 4 and 5; medium below also drops 0 and 2.
			Pelucas[Pelucas.Length-3].SetActive(false);
			Pelucas[4].SetActive(false);
			Pelucas[5].SetActive(false);
		}
		else if (TipoPeloCorto==2) { // Medio
			for (int i=0 ; i<Pelucas.Length ; i++)
				Pelucas[i].SetActive(true);
			Pelucas[Pelucas.Length-3].SetActive(false);
			Pelucas[0].SetActive(false);
			Pelucas[2].SetActive(false);
			Pelucas[4].SetActive(false);
			Pelucas[5].SetActive(false);
		}
		else if (TipoPeloCorto==3) {
			for (int i=0 ; i<Pelucas.Length ; i++)
				Pelucas[i].SetActive(false);
			Pelucas[4].SetActive(true);
			OcultaFlequillo(false);
		}
		else if (TipoPeloCorto==4) {
			for (int i=0 ; i<Pelucas.Length ; i++)
				Pelucas[i].SetActive(false);
			Pelucas[5].SetActive(true);
			OcultaFlequillo(false);
		}
	}


	public void RateApp() {
		Application.OpenURL("market://details?id=com.syradex.xicamanga");
	}

	void GestionaPubli() {
	}

	/// <summary>
	/// A clear bit shows the object and a set bit hides it. For example, RopaIdx 5 (bits 1 and 4)
	/// hides Objetos[0] and Objetos[2] and shows 1, 3 and 4.
	/// </summary>
	void AsignaObjetos() {
		if ((RopaIdx & 1)  == 0) {
			Objetos[0].SetActive(true);
		} else {
			Objetos[0].SetActive(false);
		}
		if ((RopaIdx & 2)  == 0) {
			Objetos[1].SetActive(true);
		} else {
			Objetos[1].SetActive(false);
		}
		if ((RopaIdx & 4)  == 0) {
			Objetos[2].SetActive(true);
		} else {
			Objetos[2].SetActive(false);
		}
		if ((RopaIdx & 8)  == 0) {
			Objetos[3].SetActive(true);
		} else {
			Objetos[3].SetActive(false);
		}
		if ((RopaIdx & 16)  == 0) {
			Objetos[4].SetActive(true);
		} else {
			Objetos[4].SetActive(false);
		}
	}

	/// <summary>
	/// Writes the int copies of the stats, not the floats, so up to one point of decay per stat is
	/// dropped on save. PlayerPrefs.Save flushes everything to storage before a scene change.
	/// </summary>
	void GuardaDatos() {
		PlayerPrefs.SetInt("Pelo", PeloIdx);
		PlayerPrefs.SetInt("Ojos", OjosIdx);
		PlayerPrefs.SetInt("Ropa", RopaIdx);
		PlayerPrefs.SetInt("Fondo", FondoIdx);
		PlayerPrefs.SetInt("TipoPeloCorto",TipoPeloCorto);
		PlayerPrefs.SetInt("Estado", Estado);
		PlayerPrefs.SetInt("Suenio", Suenio);
		PlayerPrefs.SetInt("Comida", Comida);
		PlayerPrefs.Save();
	}
	void FixedUpdate() {
		// A pending "CompraPx" flag adds 50000 points once; the flag is cleared in the same step
		// so later physics steps do not add again.
		if (PlayerPrefs.GetInt("CompraPx")==1) {
			int Puntos = PlayerPrefs.GetInt("puntos");
			Puntos += 50000;
			PlayerPrefs.SetInt("CompraPx",0);
			PlayerPrefs.SetInt("puntos", Puntos);
			GetComponent<AudioSource>().PlayOneShot(Beep);

		}
		int GafaActual;
		// Owned-item counters above 0 enable the check; the saved choice is 1-based, so 1 to 3
		// maps to Gafas[0..2] and any other value leaves all glasses hidden.
		if (PlayerPrefs.GetInt("Gafas")>0) {
			GafaActual =  PlayerPrefs.GetInt("GafaActual"); 
			for (int i =0 ; i< Gafas.Length ; i++)
				Gafas[i].SetActive(false);
			if (GafaActual > 0 && GafaActual <4) {
				Gafas[GafaActual-1].SetActive(true);
			}
		}
		int SombreroActual ;
		if (PlayerPrefs.GetInt("Sombreros")>0) {
			SombreroActual =  PlayerPrefs.GetInt("SombreroActual"); 
			for (int i =0 ; i< Sombreros.Length ; i++)
				Sombreros[i].SetActive(false);
			// Same 1-based scheme, with 1 to 4 mapped to Sombreros[0..3].
			if (SombreroActual > 0 && SombreroActual <5) {
				Sombreros[SombreroActual-1].SetActive(true);
			}
		}
		// For these items a stored value of 3 means worn; while the key is 0 the object's state is
		// left untouched.
		if (PlayerPrefs.GetInt("Cintapelo")>0) {
			if (PlayerPrefs.GetInt("Cintapelo")==3) {
				Lazo.SetActive(true);
			} else {
				Lazo.SetActive(false);
			}
	    }
		if (PlayerPrefs.GetInt("Falda")>0) {
			// Inverted compared with the others: a value of 3 hides the skirt.
			if (PlayerPrefs.GetInt("Falda")==3) {
				Falda.SetActive(false);
			} else {
				Falda.SetActive(true);
			}
	    }
			

		if (PlayerPrefs.GetInt("Arco")>0) {
			if (PlayerPrefs.GetInt("Arco")==3) {
				Arco.SetActive(true);
			} else {
				Arco.SetActive(false);
			}
		}
		// Unlike the others there is no owned check, so the jacket is hidden whenever the value is
		// not 3.
		if (PlayerPrefs.GetInt("Chaqueta")==3) {
			Chaquet.SetActive(true);
		} else {
			Chaquet.SetActive(false);
		}

		int VestidoActual;
		if (PlayerPrefs.GetInt("Vestidos")>0) {
			VestidoActual =  PlayerPrefs.GetInt("VestidoActual"); 
			// 1-based: 1 to 4 selects TexturasRopa[0..3]; other values keep the current texture.
			if (VestidoActual > 0 && VestidoActual <5) {
				Ropa.SetTexture("_MainTex", TexturasRopa[VestidoActual-1] ); 
			}
		}
		// These four items are also forced off when their key is 0 or missing.
		if (PlayerPrefs.GetInt("Orejas")>0) {
			if (PlayerPrefs.GetInt("Orejas")==3) {
				Orejas.SetActive(true);
			} else {
				Orejas.SetActive(false);
			}
		} else {
			Orejas.SetActive(false);
		}
		if (PlayerPrefs.GetInt("Mascara")>0) {
			if (PlayerPrefs.GetInt("Mascara")==3) {
				Mascara.SetActive(true);
			} else {
				Mascara.SetActive(false);
			}
		} else {
			Mascara.SetActive(false);
		}
		if (PlayerPrefs.GetInt("MascaraBio")>0) {
			if (PlayerPrefs.GetInt("MascaraBio")==3) {
				MascaraBio.SetActive(true);
			} else {
				MascaraBio.SetActive(false);
			}
		} else {
			MascaraBio.SetActive(false);
		}
		if (PlayerPrefs.GetInt("totoro")>0) {
			if (PlayerPrefs.GetInt("totoro")==3) {
				totoro.SetActive(true);
			} else {
				totoro.SetActive(false);
			}
		} else {
			totoro.SetActive(false);
		}
	}


	/// <summary>
	/// Both swords are hidden first, then, if the "Espada" value is 3, exactly one is shown:
	/// Espada2 when enmano is true and Espada otherwise. Poses and animations pass true, and every
	/// other button passes false.
	/// </summary>
	void CambiaEspada(bool enmano) {
		if (PlayerPrefs.GetInt("Espada")>0) {
			Espada2.SetActive(false);
			Espada.SetActive(false);
			if (PlayerPrefs.GetInt("Espada")==3) {
				Espada2.SetActive(enmano);
				Espada.SetActive(!enmano);
			}
		}
	}
	public void SuenaBeep() {
		GetComponent<AudioSource>().PlayOneShot(Beep);
	}

	
	/// <summary>
	/// Every CargaNivel variant follows the same order: tell the object's Menu component to hide
	/// its ads, save the data, request a full-screen ad when "MuestraPubli" is 1, then load through
	/// LoadNivel. CargaNivelMemory saves before hiding, which has the same effect.
	/// </summary>
	public void CargaNivel() {
		GameObject.Find("publicidadadmob").GetComponent("Menu").SendMessage("OcultaTodos");
		GuardaDatos();
		if (PlayerPrefs.GetInt("MuestraPubli")==1) { 
			GameObject.Find("publicidadadmob").GetComponent("Menu").SendMessage("MuestraCompleto");
		}
		LoadNivel("Locomotion");
	}
	public void CargaNivelMemory() {
		GuardaDatos();
		GameObject.Find("publicidadadmob").GetComponent("Menu").SendMessage("OcultaTodos");
		if (PlayerPrefs.GetInt("MuestraPubli")==1) { 
			GameObject.Find("publicidadadmob").GetComponent("Menu").SendMessage("MuestraCompleto");
		}
		LoadNivel("juegoparejas");
	}
	public void CargaNivelDuerme() {
		GameObject.Find("publicidadadmob").GetComponent("Menu").SendMessage("OcultaTodos");
		GuardaDatos();
		if (PlayerPrefs.GetInt("MuestraPubli")==1) { 
			GameObject.Find("publicidadadmob").GetComponent("Menu").SendMessage("MuestraCompleto");
		}
		LoadNivel("habitacion");
	}
	public void CargaNivelCome() {
		GameObject.Find("publicidadadmob").GetComponent("Menu").SendMessage("OcultaTodos");
		GuardaDatos();
		if (PlayerPrefs.GetInt("MuestraPubli")==1) { 
			GameObject.Find("publicidadadmob").GetComponent("Menu").SendMessage("MuestraCompleto");
		}
		LoadNivel("cocina");
	}
	public void CargaNivelRealidad() {
		GameObject.Find("publicidadadmob").GetComponent("Menu").SendMessage("OcultaTodos");
		GuardaDatos();
		if (PlayerPrefs.GetInt("MuestraPubli")==1) { 
			GameObject.Find("publicidadadmob").GetComponent("Menu").SendMessage("MuestraCompleto");
		}
		LoadNivel("realidad");
	}

	public void CargaNivelJump() {
		GameObject.Find("publicidadadmob").GetComponent("Menu").SendMessage("OcultaTodos");
		GuardaDatos();
		if (PlayerPrefs.GetInt("MuestraPubli")==1) { 
			GameObject.Find("publicidadadmob").GetComponent("Menu").SendMessage("MuestraCompleto");
		}
		LoadNivel("Jumpgame");
	}
	public void CargaNivelConecta() {
		GameObject.Find("publicidadadmob").GetComponent("Menu").SendMessage("OcultaTodos");
		GuardaDatos();
		if (PlayerPrefs.GetInt("MuestraPubli")==1) { 
			GameObject.Find("publicidadadmob").GetComponent("Menu").SendMessage("MuestraCompleto");
		}
		LoadNivel("conectatres");
	}


	/// <summary>
	/// The "AbreTienda" flag is written before Salir, whose GuardaDatos call flushes PlayerPrefs,
	/// so the flag is stored before the intro scene loads.
	/// </summary>
	public void PulsaNoAds() {
		GameObject.Find("publicidadadmob").GetComponent("Menu").SendMessage("OcultaTodos");
		PlayerPrefs.SetInt("AbreTienda", 1);
		Salir();
	}
	public void PulsaCompraPx() {
		GameObject.Find("publicidadadmob").GetComponent("Menu").SendMessage("OcultaTodos");
		PlayerPrefs.SetInt("AbreTienda", 1);
		Salir();
	}


	/// <summary>
	/// Backgrounds 11 and 12 are separate scene objects; every other index swaps the background and
	/// floor textures and shows the default landscape. Background music is muted unless "Musica" is
	/// 1.
	/// </summary>
	public void AjustaPaisaje() {
		if (FondoIdx==11)
		{
			PaisajesObj[0].SetActive(false);
			PaisajesObj[1].SetActive(true);
			PaisajesObj[2].SetActive(false);
		}
		else if (FondoIdx==12)
		{
			PaisajesObj[0].SetActive(false);
			PaisajesObj[1].SetActive(false);
			PaisajesObj[2].SetActive(true);
		}
		else
		{
			// Requires FondoIdx to be in range for FondoTxt, SueloTxt and AlfaSuelo alike.
			Fondo.SetTexture("_MainTex", FondoTxt[FondoIdx]);
			Suelo.SetTexture("_MainTex", SueloTxt[FondoIdx]);
			Suelo.SetTexture("_BumpMap", AlfaSuelo[FondoIdx]);
			PaisajesObj[0].SetActive(true);
			PaisajesObj[1].SetActive(false);
			PaisajesObj[2].SetActive(false);
		}
		if (PlayerPrefs.GetInt("Musica")==1) {
			GameObject.Find("MusicaFondo").GetComponent<AudioSource>().mute = false;
		} else {
			GameObject.Find("MusicaFondo").GetComponent<AudioSource>().mute = true;
		}
	}

	public void PulsaBotonPaisaje() {
		CambiaEspada(false);
		BotonPeloPulsado = false;
		BotonRopaPulsado = false;
		BotonOjosPulsado = false;
		BotonFondoPulsado = true;
		Camera.main.transform.position  = PosCam;
		Camera.main.fieldOfView = 35.8f;
		GetComponent<AudioSource>().PlayOneShot(Beep);
		// Cycles through 0 to FondoTxt.Length-1, so 11 and 12 can only be reached if FondoTxt has
		// at least 12 and 13 entries.
		FondoIdx++;
		if (FondoIdx>(FondoTxt.Length-1))
			FondoIdx =0;
		AjustaPaisaje();
	}

	public void PulsaJuegos() {
		GetComponent<AudioSource>().PlayOneShot(Beep);
		// The requested visibility is the opposite of the current state; activeSelf is read again
		// afterwards to choose between hiding ads and showing the banner.
		JuegosVis.GetComponent<CPanel>().Muestra(!JuegosVis.activeSelf);
	    if (JuegosVis.activeSelf)
		{
			GameObject.Find("publicidadadmob").GetComponent("Menu").SendMessage("OcultaTodos");
		}
		else
		{
			GameObject.Find("publicidadadmob").GetComponent("Menu").SendMessage("MuestraBanner");
		}
	}
		
	public void PulsaBotonTienda(bool activa) {
		GetComponent<AudioSource>().PlayOneShot(Beep);
		TiendaVis.GetComponent<CPanel>().Muestra(activa);
		TiendaVisible = activa;
		// The static tienda1.Oculta is kept as the opposite of TiendaVisible, and points are
		// refreshed only when the shop opens.
		tienda1.Oculta = !activa;
		if (activa)
			GetComponent<tienda1>().RefrescaPuntos();
		PanelOscuro.SetActive(activa);
		CambiaEspada(false);

		if (TiendaVisible)
		{
			GameObject.Find("publicidadadmob").GetComponent("Menu").SendMessage("OcultaTodos");
		}
		else
		{
			GameObject.Find("publicidadadmob").GetComponent("Menu").SendMessage("MuestraBanner");
		}
	}

	public void PulsaBotonGestos() {
		CambiaEspada(false);
		GetComponent<AudioSource>().PlayOneShot(Beep);
		GameObject.Find("unitychan").GetComponent("FaceUpdate").SendMessage("Siguiente");
	}

	public void PulsaBotonOjos() {
		// Narrows the field of view and sets BotonOjosPulsado so that Update raises the camera
		// toward eye height.
		Camera.main.fieldOfView = 13.8f;
		CambiaEspada(false);
		BotonOjosPulsado = true;
		BotonPeloPulsado = false;
		BotonRopaPulsado = false;
		BotonFondoPulsado = false;
		GetComponent<AudioSource>().PlayOneShot(Beep);
		OjosIdx++;
		// Wraps using ColorIzq's length, so ColorDer needs at least as many entries.
		if (OjosIdx > (ColorIzq.Length-1)  )
			OjosIdx = 0;
		OjoIzq.SetTexture("_MainTex", ColorIzq[OjosIdx]);
		OjoDer.SetTexture("_MainTex", ColorDer[OjosIdx]);
		GestionaPubli();
	}
	public void PulsaBotonHabla() {
		
		CambiaEspada(false);
		Camera.main.fieldOfView = 13.8f;
		BotonOjosPulsado = true;
		GetComponent<AudioSource>().PlayOneShot(Beep);
	}

	public void PulsaBotonPelo() {

		CambiaEspada(false);
		Camera.main.transform.position  = PosCam;
		Camera.main.fieldOfView = 35.8f;
		BotonPeloPulsado = true;
		BotonRopaPulsado = false;
		BotonOjosPulsado = false;
		BotonFondoPulsado = false;
		GetComponent<AudioSource>().PlayOneShot(Beep);
		PanelColores.SetActive(true);
		panelPelos.SetActive(false);
	}

	public void CambiaColorPelo(int cual) {
		CambiaEspada(false);
		GetComponent<AudioSource>().PlayOneShot(Beep);
		PeloIdx=cual;
		Pelo.SetTexture("_MainTex", ColorPelo[PeloIdx]);
		GameObject.Find("unitychan").GetComponent("IdleChanger").SendMessage("PonFeliz");
	}

	/// <summary>
	/// Sets TipoPeloCorto to 0 and opens the style panel.
	/// </summary>
	public void PulsaBotonPeloCorto() {
		Camera.main.transform.position  = PosCam;
		Camera.main.fieldOfView = 35.8f;
		TipoPeloCorto =0; // Corto normal
		GetComponent<AudioSource>().PlayOneShot(Beep);
		panelPelos.SetActive(true);
		PanelColores.SetActive(false);
		CambiaEspada(false);
	}
	/// <summary>
	/// Each style button applies the style at once and saves only the "TipoPeloCorto" key.
	/// </summary>
	public void BtnPeloElfo() {
		GetComponent<AudioSource>().PlayOneShot(Beep);
		TipoPeloCorto =4;
		AjustaMelena();
		PlayerPrefs.SetInt("TipoPeloCorto",TipoPeloCorto);
	}
	public void BtnPeloCasco() {
		GetComponent<AudioSource>().PlayOneShot(Beep);
		TipoPeloCorto =3;
		AjustaMelena();
		PlayerPrefs.SetInt("TipoPeloCorto",TipoPeloCorto);
	}
	public void BtnPeloCorto() {
		GetComponent<AudioSource>().PlayOneShot(Beep);
		TipoPeloCorto =0;
		AjustaMelena();
		PlayerPrefs.SetInt("TipoPeloCorto",TipoPeloCorto);
	}
	public void BtnPeloMedio() {
		GetComponent<AudioSource>().PlayOneShot(Beep);
		TipoPeloCorto =2;
		AjustaMelena();
		PlayerPrefs.SetInt("TipoPeloCorto",TipoPeloCorto);
	}
	public void BtnPeloLargo() {
		GetComponent<AudioSource>().PlayOneShot(Beep);
		TipoPeloCorto =1;
		AjustaMelena();
		PlayerPrefs.SetInt("TipoPeloCorto",TipoPeloCorto);
	}

	public void PulsaBotonPoses() {
		CambiaEspada(true);
		GetComponent<AudioSource>().PlayOneShot(Beep);
		GameObject.Find("unitychan").GetComponent("IdleChanger").SendMessage("SiguientePose");
	}

	public void PulsaBotonAnima() {
				CambiaEspada(true);
		GetComponent<AudioSource>().PlayOneShot(Beep);
		GameObject.Find("unitychan").GetComponent("IdleChanger").SendMessage("SiguienteAnimacion");
	}

	public void Salir() {
		GuardaDatos();
		LoadNivel("intro");
	}

	/// <summary>
	/// Loading is only activated after the one-second wait in CargaYa; Corriendo, set at once,
	/// blocks presses made during the wait.
	/// </summary>
	public void LoadNivel(string nivel) {
		if (Loading.activeSelf || Corriendo>0)
			return;
		GetComponent<AudioSource>().PlayOneShot(Beep);
		StartCoroutine(CargaYa(nivel));
	}

	/// <summary>
	/// Corriendo is set before the wait so Update can start the exit animation during this second.
	/// </summary>
	IEnumerator CargaYa(string nivel) {
		Corriendo =1;
		yield return new WaitForSeconds(1.0f);
		Loading.SetActive(true);
		// Loads the scene by its name.
		Application.LoadLevel( nivel );		
	}

	public GameObject Xica;
	float TActuando =0;
	/// <summary>
	/// Escape is handled first and ends the frame. Without the shop it may request a full-screen ad
	/// and then leaves through Salir; with the shop open it only closes the shop.
	/// </summary>
	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape) ) {
			if (!TiendaVisible) {
				if (PlayerPrefs.GetInt("MuestraPubli")==1) { 
					GameObject.Find("publicidadadmob").GetComponent("Menu").SendMessage("MuestraCompleto");
				}
				Salir();	
			} else {
				PulsaBotonTienda(false) ;
			}
		return ;
		}

		if (TiendaVisible)
			return;
		// Runs once per load: Xica turns 90 degrees, then moves forward 2 units per second until
		// the scene changes.
		if ((Corriendo ==1) && (Xica!=null)) {
			Xica.transform.Rotate(0,-90,0);
			Corriendo =2;
			GameObject.Find("unitychan").GetComponent("IdleChanger").SendMessage("Corre");
		}
		if (Corriendo==2) {
			Xica.transform.Translate(0,0,2.0f*Time.deltaTime);
		}

		if (Input.GetMouseButton(0)) {
			RaycastHit hit;
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			bool isCollider = Physics.Raycast(ray,out hit,50);
			if (isCollider) {
				string Nombre = hit.transform.gameObject.name;
				if (Nombre =="totoro") {

						// Impulse scaled by Time.deltaTime, so the push per frame depends on frame
						// rate.
						hit.transform.gameObject.GetComponent<Rigidbody>().AddForce(new Vector3(0, 100*Time.deltaTime, 0), ForceMode.Impulse);
				} 
				// While the character is held down, hearts drift toward the touch point and
				// EstadoFlo rises about 2 per second up to 100, while food drops 0.2 per second.
				// For example, holding for 3 seconds adds about 6 to Estado.
				if (Nombre =="Character1_Reference") {
					GameObject.Find("PartCorazones").transform.position = Vector3.Lerp(GameObject.Find("PartCorazones").transform.position, hit.point, 1*Time.deltaTime);
					EstadoFlo += 2.0f*Time.deltaTime;
					GameObject.Find("PartCorazones").GetComponent<ParticleSystem>().enableEmission = true;
					if (EstadoFlo>100)
						EstadoFlo =100;
					Estado = (int)EstadoFlo;
					ComidaF -= 0.2f*Time.deltaTime;
					if (ComidaF<0)
						ComidaF =0;
					Comida = (int)ComidaF;
				}
			}
		}
		if (Input.GetMouseButtonUp(0)) {
			// Emission still on means the character was being stroked, so the sword is reset and
			// the buttons then show the new values.
			if (GameObject.Find("PartCorazones").GetComponent<ParticleSystem>().enableEmission) 
				CambiaEspada(false);
			GameObject.Find("PartCorazones").GetComponent<ParticleSystem>().enableEmission = false;
			ActualizaBotones();
		}

		// On the first frame, the buttons are refreshed and the stats are reloaded from
		// PlayerPrefs.
		if (BotonesOk ==false)
		{
			ActualizaBotones();
			CargaEstados();
			BotonesOk =true;
		}
		if ( (TActuando >0) && ((Time.time - TActuando)>2 ) )
			TActuando =0;
		
		// Triggers a decay tick during each whole second that is a multiple of 10, after the first
		// 5 seconds. TActuando blocks repeats within that second and is cleared after 2 seconds.
		// For example, a tick at 10.0 sets TActuando, and frames up to 11.0 are skipped; it is
		// cleared around 12, and the next tick comes at 20.
		if (  ( (Mathf.FloorToInt(Time.timeSinceLevelLoad) %10) == 0 ) && (Time.timeSinceLevelLoad>5) && (transform.name =="Interface") && (TActuando==0) ) {
			Debug.Log(transform.name);
			TActuando = Time.time;
			ActualizaEstados();
		}


		// The button canvas stays hidden while the takeHiResShot flag is set and is re-enabled
		// once it clears.
		if (ScreenCapture.takeHiResShot) {
			CanvasBotones.SetActive(false);
		} else {
			CanvasBotones.SetActive(true);
		}
		if (BotonOjosPulsado) {
		 Vector3 Ojos = Camera.main.transform.position;
			Ojos.y =1.33f;
		 // Eases the camera height toward 1.33 at a rate of 8 times deltaTime per frame. Vector3
		 // == compares within a small tolerance, so the flag clears once the camera is close
		 // enough.
		 Camera.main.transform.position  = Vector3.Lerp(Camera.main.transform.position, Ojos, 8*Time.deltaTime);  	
			if (Ojos == Camera.main.transform.position)
			{
				BotonOjosPulsado = false;
			}
		}


		if (Input.GetMouseButtonUp(0)) {
			BotonPeloPulsado = false;
			BotonRopaPulsado = false;
		}
	}

}
