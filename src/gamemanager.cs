using UnityEngine;
using System.Collections;

/// <summary>
/// Runs one round of the pair game: 20 tiles named Ficha1 to Ficha20 forming ten pairs, plus score,
/// level and the cat's reactions.
/// </summary>
public class gamemanager : MonoBehaviour {

	private RaycastHit hitInfo;
	private bool hit;
	private GameObject Ficha1,Ficha2;
	private int Cuenta;
	private bool Fallo;
	private float Tiempo;
	
	public AudioClip SPulsa,SError,SPareja,SGanada;
	private int Aciertos;
	public GUISkin Marcador;
	private int Puntos;
	float TiempoEspera=1.5f;
	private int Level=1;
	public Texture MarcadorTxt;
	public Animator anim;
	private float TAnim;
	public GameObject Gato,Fundido;
	public Color ColorFunde;
	private int PuntosPartida;
	public Material[] CaraFicha;
	private int Tiradas;
	private float scrfactor= 1f;
	private bool Saliendo;
	
    //funcion para resolver el problema si se genera el mismo numero de veces dos números del array
	private void Shuffle(Material[] deck)
    {
        for (int i = 0; i < deck.Length; i++) // go through the whole deck
        {
            Material temp = deck[i]; // select the currently selected card
            int randomIndex = Random.Range(0, deck.Length); // randomize the index
            deck[i] = deck[randomIndex]; // move the randomly selected card into the currently selected card position in the deck
            deck[randomIndex] = temp; // move the currently selected card into the randomly selected slot
        }
    }
	
	//funcion que coloca las imagenes en las Fichas
	private void GeneraFichas()
	{
		// Odd tiles take CaraFicha[0..9] from one shuffle, even tiles the first ten of a second
		// shuffle, so CaraFicha needs at least 10 entries.
		int i=0, num=0;
		
        //desordenamos las imagenes
		Shuffle(CaraFicha);
		
        //Bucle para colocar los materiales de las imagenes en las Fichas que usaremos en la parte de abajo del objeto
		for (int c=1; c<20; c+=2)
		{
			string f = "Ficha"+c.ToString();
            GameObject.Find(f).transform.GetChild(0).GetComponent<Renderer>().material=CaraFicha[num];
			num++;
		}
		
        //desordenamos las imagenes pues colocamos 10 x 2 = 20 imagenes para tener por duplicado cada ficha, usamos solo 20 fichas pues no
        //podemos colocar todas las imagenes debido al espacio del tablero
		Shuffle(CaraFicha);
        
        //Bucle para colocar los materiales de las imagenes en las Fichas que usaremos en la parte de arriba del objeto
		num=0;
		for (int c=2; c<21; c+=2)
		{
			string f = "Ficha"+c.ToString();
            GameObject.Find(f).transform.FindChild("Plane").GetComponent<Renderer>().material=CaraFicha[num];
			num++;
		}		
	}

	void Start () {
		Rect r = new Rect(0,0,Screen.width,Screen.height);
		Fundido.GetComponent<GUITexture>().pixelInset=r;
		if (PlayerPrefs.HasKey("puntos"))
		{
			Puntos = 212345678;
		}
		else
		{
			Puntos = 212345678;
		}
		
		if (PlayerPrefs.HasKey("Nivel"))
		{
			Level = PlayerPrefs.GetInt("Nivel");
		}
		else
		{
			Level = 1;
		}
		// Layout is drawn for a 320-pixel reference width scaled to 75% of the screen, e.g. 640 px
		// wide gives 480 / 320 = 1.5.
		float g =Screen.width*0.75f;
		scrfactor = g/320;		
		TAnim=1.5f;
		PuntosPartida=0;
		Tiradas=0;
		GeneraFichas();
		anim.CrossFade("WAIT04", 0f);
		// Music plays only when "Musica" is stored as 1; a missing key reads as 0 and mutes it.
		if(PlayerPrefs.GetInt("Musica") == 1)		
		{
			GameObject.Find("MusicaFondo").GetComponent<AudioSource>().mute = false;
		}
		else
		{
			GameObject.Find("MusicaFondo").GetComponent<AudioSource>().mute = true;
		}
	}

	private void LimpiaPosturas()
	{
		anim.SetBool ("Rest", false);
		anim.SetBool ("Jump", false);
	}
	
    //funcion para cargar nuevamente el juego
	IEnumerator Recarga()
	{
        //Esperamos 0.5 segundos para Recargar el juego
		yield return new WaitForSeconds(0.5f);
        
        //terminamos el bucle de la corrutina
		StopCoroutine(Recarga());
		
        //Cargamos el juego nuevamente
        Application.LoadLevel("juegoparejas");	
	}
	
	/// <summary>
	/// Leaving reuses the end-of-round state: OnGUI shows the score menu and Update fades out and
	/// moves the cat.
	/// </summary>
	public void Salir()
	{
        //Variable para saber que está saliendo al menu
		Saliendo=true;
        
        //Aumentamos el Tiempo de Animación (Animacion del Gato en movimiento y luz)
		TAnim=5;
        
        //funcion para desaparecer las fichas y mostrar el fondo en 3d
		AnimaFichasFinal();
        
		Debug.Log("Saliendo...");
	}
	
	void OnGUI() {

        //escala los botones para todas las versiones de android
        Marcador.label.fontSize = (int)(35 * scrfactor);
        Marcador.label.normal.textColor = new Color(0, 0, 0);
        GUI.skin = Marcador;

        // Ten pairs or leaving switch to the end screen; each label is drawn twice, black offset
        // by 2 then yellow, for a shadow.
        if (Aciertos == 10 || Saliendo)
        {
            GUI.skin.label.fontSize = (int)(80 * scrfactor);
            GUI.skin.label.normal.textColor = new Color(0, 0, 0);
            GUI.Label(new Rect(2 * scrfactor, 2 * scrfactor + Screen.height / 4, Screen.width, 80 * scrfactor), "Score " + PuntosPartida);
            GUI.skin.label.normal.textColor = new Color(1, 1, 0);
            GUI.Label(new Rect(2 * scrfactor, Screen.height / 4, Screen.width, 60 * scrfactor), "Score " + PuntosPartida);
            GUI.skin.button.fontSize = (int)(35 * scrfactor);
            if (GUI.Button(new Rect(Screen.width / 4, 90 * scrfactor + (Screen.height / 3), Screen.width / 2, 50 * scrfactor), "Play"))
            {
                StartCoroutine(Recarga());
            }

            if (GUI.Button(new Rect(Screen.width / 4, 150 * scrfactor + (Screen.height / 3), Screen.width / 2, 50 * scrfactor), "Exit"))
            {
                Application.LoadLevel("ActionCheck");
            }
            if (GUI.Button(new Rect(Screen.width/4, Screen.height-120*scrfactor, Screen.width/2, 50*scrfactor), "More Games"))
            {
                Application.OpenURL("market://search?q=Sample+Studio+App%C2%B4s");
            }
        }
        else
        {
            GUI.Label(new Rect(10 * scrfactor, 2 * scrfactor, 150 * scrfactor, 60 * scrfactor), "Level " + Level);
            GUI.skin.label.normal.textColor = new Color(1, 1, 0);
            GUI.Label(new Rect(8 * scrfactor, 0, 150 * scrfactor, 60 * scrfactor), "Level " + Level);

            GUI.DrawTexture(new Rect(150 * scrfactor, 2 * scrfactor, 150 * scrfactor, 60 * scrfactor), MarcadorTxt);
            string v = Tiradas + " - " + PuntosPartida;
            GUI.skin.label.normal.textColor = new Color(0, 0, 0);
            GUI.Label(new Rect(150 * scrfactor, 2 * scrfactor, 150 * scrfactor, 60 * scrfactor), v);
            GUI.skin.label.normal.textColor = new Color(1, 1, 0);
            GUI.Label(new Rect(148 * scrfactor, 0, 150 * scrfactor, 60 * scrfactor), v);
            //convertimos el tiempo en un entero para poder enviarlo por el GUI
            int i = (int)Time.timeSinceLevelLoad;

            GUI.skin.label.normal.textColor = new Color(0, 0, 0);
            GUI.Label(new Rect(300 * scrfactor, 2 * scrfactor, 100 * scrfactor, 60 * scrfactor), i.ToString());
            GUI.skin.label.normal.textColor = new Color(1, 1, 0);
            GUI.Label(new Rect(298 * scrfactor, 0, 100 * scrfactor, 60 * scrfactor), i.ToString());
        }
		
	}
	
	//funcion que lanza el mensaje de desaparecer y poner el fondo 3D
	private void AnimaFichasFinal()
	{
			for (int c=1; c<21; c++)
			{
				string f = "Ficha"+c.ToString();
				GameObject Fi = GameObject.Find(f);
				if (Fi)
				{
					Fi.SendMessage("Finaliza",SendMessageOptions.DontRequireReceiver);
				}
			}	
	}
	
        //Funcion para capturar los click encima de cada Ficha
	void Update () {
		
		//si el juego termina o lo abandonas se colocará en negro el juego poco a poco
		if (Aciertos == 10 || Saliendo)
		{
			
			Fundido.GetComponent<GUITexture>().color = Color.Lerp(Fundido.GetComponent<GUITexture>().color,ColorFunde,1.2f*Time.deltaTime);
			Gato.transform.position = Vector3.Lerp(Gato.transform.position,new Vector3(0,0,-4.7f),3*Time.deltaTime);			
		}
		
        //Sirve para colocar las animaciones del gato
		if (TAnim > 0)
		{
			TAnim-=0.5f*Time.deltaTime;
			if (TAnim < 0)
			{
				TAnim =0;
				LimpiaPosturas();
			}
		}
		
        //buscamos si se pulsa la tecla escape para salir de la aplicacion con GetKeyUp(escape)
		if (Input.GetKeyUp(KeyCode.Escape)) {
			// First Escape starts leaving; a second Escape while leaving goes straight to
			// ActionCheck.
			if (Saliendo==true)
				Application.LoadLevel ("ActionCheck");
			else
				Salir();
		}
		
        //Si se falla la pareja del par de imagenes
        //Se le manda el mensaje de girar a las dos fichas seleccionadas
		if (Fallo == true && Time.time-Tiempo>TiempoEspera)
		{
			Ficha1.SendMessage("Gira");
			Ficha2.SendMessage("Gira");
			Fallo = false;
			Cuenta = 0;
		}
		
		
        //guardamos si se ha hecho click en algunn punto
		hit = false;
		if( Input.GetMouseButtonDown ( 0 )){
			Vector3 v3 ;
        
            //guardamos la posicion del mouse con imput.mouu=sePosition sobre la pantalla
			v3 = Input.mousePosition;
			
            //lanzamos un rayo desde camara.main=la camara principal a esa posicion, pero al ser en pantalla,
            //damos las coordenadas del mouse en pantalla al pasarlo al rayo
        
            Ray ray = Camera.main.ScreenPointToRay ( v3 );
            //lanzamos el rayo y cogemos el primer objeto que devuelve
	        hit = Physics.Raycast ( ray,out hitInfo , 20f); 
		}
		
        //Si hemos hecho clic y ha devuelto el objeto con el que chocamos con el rayo
		if (hit) 
		{
            //si no es el fondo
			if(hitInfo.transform.gameObject.name == "Fondo")
			{
				hit=false;
				return;
			}

			// A hit on a child named Plane flips nothing; it only sets Cuenta to 1, or, with a
			// miss pending, turns the pair back at once for one point, never going below 0.
			if(hitInfo.transform.gameObject.name == "Plane")
			{
				//cogemos ficha 
				Cuenta=1;
				if (Fallo==true)
				{
					Ficha1.SendMessage("Gira");
					Ficha2.SendMessage("Gira");
					Fallo = false;
					Debug.Log ("Fallo");
					Cuenta = 0;
					PuntosPartida-=1;
					if (PuntosPartida < 0)
					PuntosPartida = 0;
				}
			}
			else
			{
				
				// The tile already picked this turn, or one already paired, is not picked again.
				if ((Cuenta == 1 && hitInfo.transform.gameObject == Ficha1) || hitInfo.transform.GetComponent<ficha>().Bloqueada)
					return;
				// Cuenta counts hits in the current turn; only the first two send Gira.
				if (Cuenta<2)
					hitInfo.transform.gameObject.SendMessage("Gira");
				Cuenta++;
				if (Cuenta == 1)
				{
					// Choosing a new tile before the wait ends also turns the old pair back, with
					// the same one-point penalty.
					if (Fallo==true)
					{
						Ficha1.SendMessage("Gira");
						Ficha2.SendMessage("Gira");
						Fallo = false;
						Debug.Log ("Fallo");
						PuntosPartida-=1;
						if (PuntosPartida < 0)
						PuntosPartida = 0;
					}	
					//guardamos ficha 1
					Ficha1 = hitInfo.transform.gameObject;
					Ficha2 = null;
					GetComponent<AudioSource>().PlayOneShot(SPulsa); //sonido boton
				}
				
				if (Cuenta == 2)
				{
					Ficha2 = hitInfo.transform.gameObject;
					//guardamos la textura
					Material t1 = Ficha1.transform.FindChild("Plane").GetComponent<Renderer>().material;
					Material t2 = Ficha2.transform.FindChild("Plane").GetComponent<Renderer>().material;
					
					Tiradas++;
					
					//Si la texturas son iguales se envia el mensaje de bloqueo de la ficha y se suma un acierto mas
					if(t1.mainTexture == t2.mainTexture)
					{
						
						Debug.Log ("Pareja");
						Ficha1.SendMessage("Bloquea");
						Ficha2.SendMessage("Bloquea");
						Cuenta = 0;
						Aciertos+=1;
						PuntosPartida+=10;
						LimpiaPosturas();
						// Integer Range(0, 3) yields 0, 1 or 2; 0 leaves the cat without a
						// reaction.
						switch(Random.Range(0,3))
						{
							case 1:
								anim.CrossFade("Jump", 0.0f);
							break;
							
							case 2:
								anim.SetBool ("Rest", true);
							break;
						}
						TAnim=1f;
						
						//si llegamos a los 10 acieros, se envia el mensaje para limpiar las posturas del gato
						
						if (Aciertos>9)
						{
							LimpiaPosturas();
							GetComponent<AudioSource>().PlayOneShot(SGanada);
							
							//Aumentamos el Nivel
							int c = PlayerPrefs.GetInt("Nivel");
							c++;
							PlayerPrefs.SetInt("Nivel",c);
							
							//Realizamos los puntos por el Tiempo
							float aux = 180-Time.timeSinceLevelLoad;
							
							//Si nos pasamos de tiempo, sacamos igualmente siempre positivo, al menos 0 los puntos
							if (aux < 0)
							aux = 0;
							
							//sumamos los puntos de la partida
							PuntosPartida+=(int)aux;
							
							//recuperamos los puntos y sumamos a la cuenta general de puntos
							c = PlayerPrefs.GetInt("puntos");
							c+=PuntosPartida;
							Puntos = c;
							
							//guardamos todo en el PlayerPrefs
							PlayerPrefs.SetInt("puntos",c);
							PlayerPrefs.Save();
							
							//colocamos la animacion donde el gato juega
							anim.SetBool ("Juega", true);
							TAnim=5;
							AnimaFichasFinal();
						}
						else
						{
							GetComponent<AudioSource>().PlayOneShot(SPareja);
						}
					}
					else
					{
						//si no son pareja, se marca el fallo y se emkpieza a contar el tiempo en Time.
						Debug.Log ("No Pareja");
						// Cuenta resets so the next click starts a new pair, while Fallo keeps
						// Ficha1 and Ficha2 to turn back.
						Cuenta = 0;
						Fallo = true;
						Tiempo=Time.time;
						GetComponent<AudioSource>().PlayOneShot(SError);
						LimpiaPosturas();
						anim.CrossFade("DAMAGED00", 0.0f);
						TAnim=0.5f;
					}
				}
			}
		}
	}

}
