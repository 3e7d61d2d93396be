/*
 * Runs a kitchen shop screen whose coin balance is the "puntos" value in PlayerPrefs. Each Compra
 * method asks AjustaMonedas to charge a fixed price and, if it succeeds, adds one to that item's
 * own saved count. AjustaComida adds food to the static Comida and state points to "Estado",
 * capping both at 100, then refreshes the label through MuestraComida. Comida is read from
 * PlayerPrefs in Start and written back in BotonSalir.
 */
using UnityEngine;
using UnityEngine.UI;

public class interfacecocina : MonoBehaviour {
public AudioClip Beep;
public AudioClip CompraFail,CompraOk,CerrarMenu,Comida100;
public GameObject PanelOscuro;
public Text MonedasInfo,ComidaInfo;
/// <summary>
/// Static, so it is shared by every instance and by other scripts, and it is the value AjustaComida
/// and MuestraComida read.
/// </summary>
public static int Comida;
public Text Loading;

   public void cerrarmenuBeep()
	{
	   if (GetComponent<AudioSource>().enabled)
	 	GetComponent<AudioSource>().PlayOneShot(CerrarMenu);
	}
	
   public void soloBeep()
	{
	   if (GetComponent<AudioSource>().enabled)
	 	GetComponent<AudioSource>().PlayOneShot(Beep);
	}
	
   public void BeepFail()
	{
	   if (GetComponent<AudioSource>().enabled)
	 	GetComponent<AudioSource>().PlayOneShot(CompraFail);
	}
	
   public void BeepCash()
	{
	   if (GetComponent<AudioSource>().enabled)
	 	GetComponent<AudioSource>().PlayOneShot(CompraOk);
	}
	
   public void BotonSalir()
	{
		// Comida is stored before LoadLevel so food gained in this scene is kept when scene index
		// 1 replaces it.
		PlayerPrefs.SetInt("Comida",Comida);
		PlayerPrefs.Save();
	   	soloBeep();
		PanelOscuro.SetActive(true);
		Loading.enabled = true;
	  	Application.LoadLevel(1);
	}
	
   public void BeepComida100()
	{
	   if (GetComponent<AudioSource>().enabled)
	 	GetComponent<AudioSource>().PlayOneShot(Comida100);
	}
	// Use this for initialization
	void Start () {
		Loading.enabled = false;
		
		// Defaults to 1, so the music plays unless "Musica" was saved as 0.
		int d = 1;
		if (PlayerPrefs.HasKey("Musica"))
		{
			d = PlayerPrefs.GetInt("Musica");
		}
		if (d==0)
		GameObject.Find("Musica").GetComponent<AudioSource>().mute=true;
		else
		GameObject.Find("Musica").GetComponent<AudioSource>().mute=false;
		
		MonedasInfo.text = PlayerPrefs.GetInt("puntos").ToString();
		Comida = PlayerPrefs.GetInt("Comida");
		ComidaInfo.text = Comida.ToString();
	}
	
	public void MuestraComida(int com)
	{
		ComidaInfo.text = com.ToString();
		// Tests the static Comida rather than com. The enabled check makes the vibration and the
		// sound start only once when 100 is reached, and any lower value switches it off again.
		if (Comida == 100)
		{
			if (ComidaInfo.gameObject.GetComponent<botonvibra>().enabled==false)
			{
				ComidaInfo.gameObject.GetComponent<botonvibra>().enabled=true;
				BeepComida100();
			}
		}
		else
		{
			ComidaInfo.gameObject.GetComponent<botonvibra>().enabled=false;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyUp(KeyCode.Escape)) {
			BotonSalir();
		}
	}
	
	
	public void CompraLeche()
	{
		// A result of zero or more means AjustaMonedas has already taken the coins and played the
		// purchase sound, and the Save here also stores that new balance. A negative result means
		// nothing was charged.
		if (AjustaMonedas(100)>=0)
		{
			int cantidad = PlayerPrefs.GetInt("Leche");
			cantidad++;
			PlayerPrefs.SetInt("Leche",cantidad);
			PlayerPrefs.Save();
		}
		else
		{
			Debug.Log("No hay monedas");
			BeepFail();
		}
	}
	
	public void CompraGalletas()
	{
		if (AjustaMonedas(250)>=0)
		{
			int cantidad = PlayerPrefs.GetInt("Galletas");
			cantidad++;
			PlayerPrefs.SetInt("Galletas",cantidad);
			PlayerPrefs.Save();
		}
		else
		{
			Debug.Log("No hay monedas");
			BeepFail();
		}
	}
	
	public void CompraCrema()
	{
		if (AjustaMonedas(300)>=0)
		{
			int cantidad = PlayerPrefs.GetInt("Crema");
			cantidad++;
			PlayerPrefs.SetInt("Crema",cantidad);
			PlayerPrefs.Save();
		}
		else
		{
			Debug.Log("No hay monedas");
			BeepFail();
		}
	}
	
	public void CompraDonuts()
	{
		if (AjustaMonedas(300)>=0)
		{
			int cantidad = PlayerPrefs.GetInt("Donuts");
			cantidad++;
			PlayerPrefs.SetInt("Donuts",cantidad);
			PlayerPrefs.Save();
		}
		else
		{
			Debug.Log("No hay monedas");
			BeepFail();
		}
	}
	
	public void CompraCake()
	{
		if (AjustaMonedas(350)>=0)
		{
			int cantidad = PlayerPrefs.GetInt("Cake");
			cantidad++;
			PlayerPrefs.SetInt("Cake",cantidad);
			PlayerPrefs.Save();
		}
		else
		{
			Debug.Log("No hay monedas");
			BeepFail();
		}
	}
	public void CompraBurguer()
	{
		if (AjustaMonedas(500)>=0)
		{
			int cantidad = PlayerPrefs.GetInt("Burguer");
			cantidad++;
			PlayerPrefs.SetInt("Burguer",cantidad);
			PlayerPrefs.Save();
		}
		else
		{
			Debug.Log("No hay monedas");
			BeepFail();
		}
	}
	
	public void CompraSandw()
	{
		if (AjustaMonedas(450)>=0)
		{
			int cantidad = PlayerPrefs.GetInt("Sandwich");
			cantidad++;
			PlayerPrefs.SetInt("Sandwich",cantidad);
			PlayerPrefs.Save();
		}
		else
		{
			Debug.Log("No hay monedas");
			BeepFail();
		}
	}

	/// <summary>
	/// A negative stored balance counts as 0. Example: 300 coins and a price of 250 leave 50, which
	/// is saved and shown; 120 coins give -130, which changes nothing and tells the caller the
	/// purchase fails.
	/// </summary>
	int AjustaMonedas(int comp)
	{
		int mon = PlayerPrefs.GetInt("puntos");
		if (mon < 0)
		{
			mon = 0;
		}
		mon-=comp;
		if (mon >= 0)
		{
			PlayerPrefs.SetInt("puntos",mon);
			MonedasInfo.text = mon.ToString();
			BeepCash();
			return mon;
		}
		else
		{
			return mon;
		}
	}
	
	public void AjustaComida(string Nombre)
	{
		// A name that matches no case keeps 10 food and 0 state, the same as "Leche".
		int com=10,res=0;
		
		if (Nombre == "Leche")
		{
			com = 10;
		}
		
		if (Nombre == "Galletas")
		{
			com = 20;
		}
		
		if (Nombre == "Crema")
		{
			com = 30;
			res = 2;
		}
		
		if (Nombre == "Sandwich")
		{
			com = 35;
			res = 2;
		}
		
		if (Nombre == "Burguer")
		{
			com = 50;
			res = 5;
		}
		
		if (Nombre == "Donuts")
		{
			com = 25;
			res = 7;
		}
		
		if (Nombre == "Cake")
		{
			com = 35;
			res = 8;
		}
		
		int estado = PlayerPrefs.GetInt("Estado");
		if (estado < 0)
		{
			estado = 0;
		}
		// Example: "Burguer" with Estado 98 and Comida 70 gives 103, capped to 100, and 120, also
		// capped to 100.
		estado+=res;
		if (estado > 100)
			estado = 100;
			
		PlayerPrefs.SetInt("Estado",estado);

		Comida+=com;
		if (Comida > 100)
			Comida = 100;
		
		MuestraComida(Comida);
		
		Debug.Log("Nombre:...."+Nombre+" , cantidad:...."+Comida);
		
	}
	
}
