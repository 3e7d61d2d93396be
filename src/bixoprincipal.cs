/*
 * Drives one pet object. It builds the pet's looks from stored or random DNA, loads its need stats
 * and lets them decay, and reacts to touches with animations, sounds, a jump and head turns; it
 * also opens a chest lid. Several scenes reuse it, and the GameObject name decides what runs: stat
 * decay, button updates and petting only happen on the object named "criatura". Float copies of
 * the stats collect per-frame changes and are truncated into the int copies that are saved to
 * PlayerPrefs and sent to the buttons. Start captures the rest pose, DNA and stats that everything
 * else relies on, and Enfermo, Suenio and DiasVida are static, so every instance shares them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;


public class bixoprincipal : MonoBehaviour 
{
	public int NumBixos=1;

	/// <summary>
	/// Width after DNA scaling; FijaAdn sets it, and a mouse release restores it.
	/// </summary>
	Vector3 EscalaAct;
	/// <summary>
	/// World position at Start; a jump ends by snapping back here.
	/// </summary>
	Vector3 PosInicial;
	/// <summary>
	/// Local rotation at Start; a mouse release restores it after head tracking, except on
	/// "criaturarealidad".
	/// </summary>
	Quaternion Cabeza;	
	public Renderer MatPiel;
	public Text Info;	
	int Bixoactual;
	int Piel;
	public AudioClip Beep;
	public AudioClip RuidoToca;
	public Mesh[] Aspectos;
	public Texture[] Pieles;
	public GameObject Loading;
	/// <summary>
	/// Jump phase: 0 idle, 1 rising, 2 falling.
	/// </summary>
	int Saltando=0;

	/// <summary>
	/// Float mood that petting raises and decay lowers; Estado is its truncated value.
	/// </summary>
	float EstadoFlo;

	public AudioClip RuidoSalta;
	public AudioClip RuidoAterriza;
	public AudioClip RuidoMastica;
	public AudioClip Ronron;
	public AudioClip Ruidocierra;
	public AudioClip Ruidoabre;
	public AudioClip Miau;

	bool Durmiendo=false;
	/// <summary>
	/// Sickness from 0 to 100, where 100 is fully sick: it blocks jumping, stops petting from
	/// raising mood and shows textEnfermo.
	/// </summary>
	static public int Enfermo=0;
	static public int Suenio=0;
	int Estado=0;
	int Comida=0;
	int Suciedad=0;
	/// <summary>
	/// Float versions of the needs, where 100 is best; truncating them gives Comida, Suenio and
	/// Suciedad.
	/// </summary>
	float ComidaF,SuenioF,SuciedadF;
	static public int DiasVida;
	public Texture textSucio,textLimpio,textEnfermo;
	int Girando=0;
	int ContaGiros=2;
	Quaternion giroInicial;
	public Text InfoSuenio;
	public Text DiasVidaInfo;
	public SkinnedMeshRenderer Meshgato;
	//animaciones
	public Animator anim;
	//Adn
	class MiAdn
	{
		/// <summary>
		/// Default looks; AsignaClases, and then LeeAdn where DNA is stored, overwrite them before use.
		/// </summary>
		public Color ColorOjo=new Color(0,0,1);
		public Color ColorPiel=new Color(0.5f,0.5f,1.0f);
		public int SepOjos=1;
		public int TamOjo=95;
		public int Aspecto=100;
		public int Forma=0;
		public int Piel=0;	
		public int Boca=0;
		public string Nombre;
	}
	MiAdn AdnOrig=new MiAdn();
	/// <summary>
	/// Start sizes this array by NumBixos but fills only slot 0, and Bixoactual stays 0, so every
	/// DNA read here uses that slot.
	/// </summary>
	MiAdn[] ADN;
	
	//Tapa del baul
	public GameObject Tapa;
	/// <summary>
	/// Closed lid rotation, restored when the chest is clicked while open.
	/// </summary>
	Quaternion TapaRot;
	bool AbriendoBaul=false;

	/// <summary>
	/// Action cooldown in seconds, counted down in Update; ActuaGato does nothing while it is above
	/// 0, and decay waits for it to reach 0.
	/// </summary>
	float TActuando=0;

	/// <summary>
	/// Makes the touch sound play once per press; a mouse release resets it.
	/// </summary>
	bool Sonando=false;
	/// <summary>
	/// Purr cooldown; purring sets it to 3 seconds.
	/// </summary>
	float Ronroneando=0;
	/// <summary>
	/// False until the first Update, which pushes stats to the buttons and reloads them once.
	/// </summary>
	bool BotonesOk=false;
	
	public void RecibeMagia()
	{		
		// Fills every need and mood to 100 but leaves Enfermo unchanged.
		SuenioF=SuciedadF=ComidaF=EstadoFlo=100;
		Estado=Comida=Suenio=Suciedad=100;
		ActualizaBotones();
	}

	public void AbreBocaCome()
	{
		LimpiaPosturas();
		anim.CrossFade("Tumbadito",0.2f);
	}

	public void AnimaSalta()
	{
		LimpiaPosturas();
		anim.CrossFade("A_jump_idle", 0.1f);	
	}

	public void Mastica()
	{
		anim.CrossFade("A_eat",0.05f);
		// The AudioSource is shared, so this pitch stays for later one-shots until the meow path
		// sets a new pitch.
		GetComponent<AudioSource>().pitch=1.5f;
		GetComponent<AudioSource>().PlayOneShot(RuidoMastica);
	}
	void ActuaGato()
	{
		// A new action is ignored until the previous one's 2-second cooldown runs out.
		if (TActuando>0)
			return;
		TActuando=2;
		LimpiaPosturas();
		// The integer Range excludes its upper bound, so tt is 0 to 6; case 6 sets the Trepa flag
		// instead of crossfading.
		int tt= UnityEngine.Random.Range(0,7);
		switch(tt)
		{
		case 0: anim.CrossFade("A_Salta",0.2f);
			break;
		case 1: anim.CrossFade("A_punch_M",0.2f);
			break;
		case 2: anim.CrossFade("Tumbadito",0.2f);

			break;
		case 3: anim.CrossFade("D_chodai",0.2f);
			break;
		case 4: anim.CrossFade("A_play",0.2f);
			break;
		case 5: anim.CrossFade("A_hang",0.2f);
			break;
		case 6: anim.SetBool("Trepa", true);
			break;
		}
	}

	void LeeAdn()
	{
		string s=PlayerPrefs.GetString("ColorOjo");
		Debug.Log(s+" ojo...  ");
		// Stored values replace the random ones from AsignaClases, which stay when no DNA is
		// stored; a missing int key reads as 0, and TamOjo comes from the key "TamOjos".
		if (!PlayerPrefs.HasKey("ColorOjo")) return;
		ADN[Bixoactual].ColorOjo=ParseColor(PlayerPrefs.GetString("ColorOjo"));
		ADN[Bixoactual].ColorPiel=ParseColor(PlayerPrefs.GetString("ColorPiel"));
		ADN[Bixoactual].SepOjos=PlayerPrefs.GetInt("SepOjos");
		ADN[Bixoactual].TamOjo=PlayerPrefs.GetInt("TamOjos");
		ADN[Bixoactual].Aspecto=PlayerPrefs.GetInt("Aspecto");
		ADN[Bixoactual].Forma=PlayerPrefs.GetInt("Forma");
		ADN[Bixoactual].Piel=PlayerPrefs.GetInt("Piel");
		ADN[Bixoactual].Boca=PlayerPrefs.GetInt("Boca");
		ADN[Bixoactual].Nombre=PlayerPrefs.GetString("Nombre");
	}
	void AsignaClases(int n)
	{
		// Random looks, used where LeeAdn finds no stored string; the int ranges exclude their
		// upper bound, so Forma is 0 to 2 and Piel is 0 to 4.
		ADN[n].ColorOjo=new Color(UnityEngine.Random.Range(0.1f,1.0f),UnityEngine.Random.Range(0.1f,1.0f),UnityEngine.Random.Range(0.1f,1.0f));
		ADN[n].ColorPiel=new Color(UnityEngine.Random.Range(0.6f,1.0f),UnityEngine.Random.Range(0.5f,1.0f),UnityEngine.Random.Range(0.6f,1.0f));
		ADN[n].SepOjos=UnityEngine.Random.Range(-10,55);
		ADN[n].TamOjo=UnityEngine.Random.Range(85,110);
		ADN[n].Aspecto=UnityEngine.Random.Range(85,115);
		ADN[n].Forma=UnityEngine.Random.Range(0,3);
		ADN[n].Piel=UnityEngine.Random.Range(0,5);	
		ADN[n].Boca=UnityEngine.Random.Range(0,4);
	}

	//FUNCIONES
	
	public void Salta()
	{
		if (transform.name=="criaturacocina")
			return;		
		if (Enfermo==100) 
		{
			return;
		}
		Saltando=1;
		GetComponent<AudioSource>().PlayOneShot(RuidoSalta);
	}

	void ActualizaBotones()
	{
		if (transform.name!="criatura")
			return;
		// Only the main pet updates the four stat buttons, which receive SetInfo with the current
		// int value.
		GameObject.Find ("BtnEstado").GetComponent("controlboton").SendMessage("SetInfo", Estado,SendMessageOptions.DontRequireReceiver);
		GameObject.Find ("BtnComida").GetComponent("controlboton").SendMessage("SetInfo",Comida,SendMessageOptions.DontRequireReceiver);
		GameObject.Find ("BtnBanyo").GetComponent("controlboton").SendMessage("SetInfo",Suciedad,SendMessageOptions.DontRequireReceiver);
		GameObject.Find ("BtnSuenyo").GetComponent("controlboton").SendMessage("SetInfo",Suenio,SendMessageOptions.DontRequireReceiver);
	}

	void ActualizaEstados()
	{
		if (transform.name!="criatura")
			return;
		// Rates are per second but apply only while Update calls this, which is during one second
		// in every ten; for example, food drops about 0.2 per window.
		SuenioF-=0.05f*Time.deltaTime;
		SuciedadF-=(0.1f*Time.deltaTime);
		ComidaF-=0.2f*Time.deltaTime;
		EstadoFlo-=(0.05f*Time.deltaTime);
		if (SuenioF<0) SuenioF=0;		
		if (SuciedadF<0) SuciedadF=0;		
		if (ComidaF<0) ComidaF=0;			
		if (EstadoFlo<0) EstadoFlo=0;
		Comida=(int)ComidaF;Suenio=(int)SuenioF;Suciedad=(int)SuciedadF;Estado=(int)EstadoFlo;
		// A button is refreshed only when its value is a multiple of 10, 0 included, which limits
		// the messages sent.
		if (Comida%10==0)
			GameObject.Find ("BtnComida").GetComponent("controlboton").SendMessage("SetInfo",Comida,SendMessageOptions.DontRequireReceiver);
		if (Suciedad%10==0)
			GameObject.Find ("BtnBanyo").GetComponent("controlboton").SendMessage("SetInfo", Suciedad,SendMessageOptions.DontRequireReceiver);
		if (Suenio%10==0)
			GameObject.Find ("BtnSuenyo").GetComponent("controlboton").SendMessage("SetInfo",Suenio,SendMessageOptions.DontRequireReceiver);
		PonSucio();
	} 

	void PonSucio()
	{
		if (Enfermo==100) 
		{		
			// Material slot 1 holds the condition overlay, and sickness takes priority over dirt.
			Meshgato.materials[1].mainTexture=textEnfermo;
			return;
		}

		// Low Suciedad means dirty, because 100 is a fresh bath.
		if (Suciedad<30)
		{
			if (Meshgato.materials[1].mainTexture!=textSucio)
				Meshgato.materials[1].mainTexture=textSucio;
		}
		else
		{
			if (Meshgato.materials[1].mainTexture!=textLimpio)
				Meshgato.materials[1].mainTexture=textLimpio;
		}	
	}
	public void RecibeMedicina()
	{
		// Two doses cure full sickness: 100 becomes 50, then 0.
		Enfermo-=50;
		if (Enfermo<0) Enfermo=0;
		PlayerPrefs.SetInt("Enfermo",Enfermo);
		PonSucio();
		GetComponent<AudioSource>().PlayOneShot(RuidoSalta);
	}
	public void BanioTotal()
	{
		
		PlayerPrefs.SetInt("Suciedad",100);
		Suciedad=100;
		SuciedadF=100;		
		// Each bath adds 1 sickness, plus 1 for each DNA trait outside its band; for example,
		// SepOjos 50, TamOjo 95 and Aspecto 110 add 3 in total.
		Enfermo+=1;
		if (ADN[Bixoactual].SepOjos>45 || ADN[Bixoactual].SepOjos<-5)  Enfermo+=1;
		if (ADN[Bixoactual].TamOjo>100 || ADN[Bixoactual].TamOjo<90) Enfermo+=1;
		if (ADN[Bixoactual].Aspecto>100 || ADN[Bixoactual].Aspecto<87) Enfermo+=1;
		if (Enfermo>100) Enfermo=100;
		PlayerPrefs.SetInt("Enfermo",Enfermo);
		// Reaching full sickness also drops mood to 10.
		if (Enfermo==100)
		{ 
			EstadoFlo=10;
			Estado=10;
		}
		PonSucio();

		Debug.Log("Lavado total");
		PlayerPrefs.Save();
	}
	void CargaEstados()
	{
		// Missing keys get default starting values; afterwards the float copies are rebuilt from
		// the loaded ints.
		if(PlayerPrefs.HasKey("Estado"))
			Estado=PlayerPrefs.GetInt("Estado");
		else Estado=60;	
		EstadoFlo=Estado;
		if(PlayerPrefs.HasKey("Suenio"))
			Suenio=PlayerPrefs.GetInt("Suenio");
		else Suenio=61;
		if(PlayerPrefs.HasKey("Suciedad"))
			Suciedad=PlayerPrefs.GetInt("Suciedad");
		else Suciedad=62;
		if(PlayerPrefs.HasKey("Comida"))
			Comida=PlayerPrefs.GetInt("Comida");
		else Comida=63;
		if(PlayerPrefs.HasKey("Enfermo"))
			Enfermo=PlayerPrefs.GetInt("Enfermo");
		else Enfermo=0;
		ComidaF=Comida;SuenioF=Suenio;SuciedadF=Suciedad;
		PonSucio();
	}
	
	void Start () 
	{
		Girando=0;
		if (Tapa)
			TapaRot=Tapa.transform.localRotation;
		Cabeza=transform.localRotation;
		PosInicial=transform.position;
		giroInicial=transform.rotation;
		Bixoactual=0;
		// The order matters: DNA must be filled before FijaAdn applies it, and LimpiaPosturas must
		// run before the sleep flag is set, because it clears Duerme.
		ADN=new MiAdn[NumBixos];
		EscalaAct=transform.localScale;
		ADN[0]=new MiAdn();
		AsignaClases(0);
		LeeAdn();
		FijaAdn(0);
		Durmiendo=false;
		LimpiaPosturas();
		if (gameObject.name=="criaturahabita")
		{
			Durmiendo=true;
			anim.SetBool("Duerme", true);	
		}
		CargaEstados();

		//Vida ,en dias
		System.DateTime epochStart = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
   		double timestamp = (System.DateTime.UtcNow - epochStart).TotalSeconds;
		// PlayerPrefs returns 0 for a missing "Nacimiento", which gives a huge age that the range
		// check below resets.
		int Nacimiento = PlayerPrefs.GetInt("Nacimiento");
		// Whole days since birth; for example, 3.5 days of seconds floors to 3.
		DiasVida= Mathf.FloorToInt((float)(timestamp-Nacimiento)/(24*60*60) );
		if(DiasVida<0 || DiasVida>1000)
		{
			DiasVida=0;
			PlayerPrefs.SetInt("DiasVida",0);
			PlayerPrefs.SetInt("Nacimiento",(int)timestamp);
		}
		if (DiasVidaInfo)
			DiasVidaInfo.text=""+DiasVida;

		//Baja de estados
		int DiasVidaUltimoEntrada=0;
		if(PlayerPrefs.HasKey("DiasVida"))		    		
			DiasVidaUltimoEntrada=PlayerPrefs.GetInt("DiasVida");
		if (DiasVidaUltimoEntrada>0 || DiasVidaUltimoEntrada<100)
		{		
			// The checks run in order, so a larger gap overwrites the values of a smaller one; for
			// example, a 2-day gap ends with the second set.
			if (DiasVida-DiasVidaUltimoEntrada>=1)
			{
				SuciedadF=20f;
				EstadoFlo=70f;
				ComidaF=50f;	
			}

			if (DiasVida-DiasVidaUltimoEntrada>=2)
			{
				SuciedadF=20f;
				EstadoFlo=50f;
				ComidaF=20f;
				SuenioF=30f;
			}
			
			if (DiasVida-DiasVidaUltimoEntrada>=3)
			{
				SuciedadF=10f;
				EstadoFlo=10f;
				ComidaF=20f;
				SuenioF=10f;
			}
			// The stats are stored with the drop, so the first Update's reload keeps it.
			if (DiasVida-DiasVidaUltimoEntrada>=1)
			{
				Estado=(int)EstadoFlo;Comida=(int)ComidaF;Suenio=(int)SuenioF;Suciedad=(int)SuciedadF;
				PlayerPrefs.SetInt("Estado",Estado);PlayerPrefs.SetInt("Suenio",Suenio);PlayerPrefs.SetInt("Suciedad",Suciedad);PlayerPrefs.SetInt("Comida",Comida);
			}
		}
		// Stores today's day count, so the next launch measures the gap from now.
		PlayerPrefs.SetInt("DiasVida",DiasVida);
		
	}

	//COLOR POR SCRIPT
	void FijaAdn(int c)
	{
		transform.localScale=EscalaAct;
		// Forma and Piel index Aspectos and Pieles, so they must be below those array lengths.
		Meshgato.sharedMesh=Aspectos[ADN[c].Forma];	
		Meshgato.material.mainTexture=Pieles[ADN[c].Piel];
		Meshgato.material.color=ADN[c].ColorPiel;
		// Aspecto is a percentage of the current width; for example, width 20 with Aspecto 110
		// becomes 22. EscalaAct then takes the result, so each call scales from the last one.
		float aspe=(ADN[c].Aspecto/100.0f)*transform.localScale.x;
		transform.localScale=new Vector3(aspe,transform.localScale.y,transform.localScale.z);
		EscalaAct=transform.localScale;
	}

	void Update() 
	{
		if (AbriendoBaul)
		{
			// The lid rotates backward at 30 degrees per second while its Euler x is 0 or above
			// 300, so it stops after about 60 degrees.
			if (Tapa.transform.eulerAngles.x>300 || Tapa.transform.eulerAngles.x==0 ) 
			{
				Tapa.transform.Rotate(new Vector3(-30*Time.deltaTime,0,0),Space.Self);
			}
			else
			{
				AbriendoBaul=false;				
			}
		}

		if (!BotonesOk)
		{
		
			ActualizaBotones();
			CargaEstados();
			BotonesOk=true;
		}
		if (TActuando>0)
		{
			TActuando-=Time.deltaTime;
			if (TActuando<0) 
			{
				TActuando=0;
				Debug.Log("YA ");
			}
		}
		if (Ronroneando>0)
		{
			Ronroneando-=Time.deltaTime;
			if (Ronroneando<0) 
				Ronroneando=0;
		}

		// This holds for every frame in the second after each tenth second (10, 20 and so on),
		// after the first 5 seconds, on the main pet only, and only while no action runs; the meow
		// has a 1-in-20 chance per frame.
		if (Mathf.FloorToInt(Time.timeSinceLevelLoad)%10==0 && Time.timeSinceLevelLoad>5 && transform.name=="criatura" && TActuando==0)
		 	{
		 		ActualizaEstados();
		 		if (UnityEngine.Random.Range(0,20)==5)
		 		{
		 			GetComponent<AudioSource>().pitch=UnityEngine.Random.Range(0.9f,1.1f);
		 			GetComponent<AudioSource>().PlayOneShot(Miau);
		 			ActuaGato();
		 		}
		 	}
		if (Saltando==1)
		{
			Vector3 pos=transform.position;pos.y+=10*Time.deltaTime;transform.position=pos;
			// The pet rises at 10 units per second to just above 6.46, then falls until it passes
			// the start height and snaps to it.
			if (pos.y>6.46)
				Saltando=2;
		}	
		if (Saltando==2)
		{
			if (transform.position.y>PosInicial.y)
			{
				Vector3 pos=transform.position;pos.y-=10*Time.deltaTime;transform.position=pos;
				if (transform.position.y<PosInicial.y)
				{
					transform.position=PosInicial;	
					Saltando=0;
					GetComponent<AudioSource>().PlayOneShot(RuidoAterriza);
				}
			}
		}
  		if (Durmiendo)
		{
			// Sleep refills at 0.2 per second up to 100; this needs InfoSuenio on sleeping
			// objects.
			SuenioF+=0.2f*Time.deltaTime;
			if (SuenioF>100) SuenioF=100;
			Suenio=(int)(SuenioF);
			InfoSuenio.text=""+Suenio;
		}
		else //Movimiento cabeza
		{
			if (transform.name=="criaturabanio")
				return;
			if (transform.name=="criaturacocina")
				return;

			if (Input.GetMouseButton(0))
			{		
				RaycastHit hit;					
				Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);			
				var selected=Physics.Raycast(ray,out hit, 50);	
				if (selected)
				{		
					// The ints are refreshed before any save or button update below.
					Comida=(int)ComidaF;
					Suenio=(int)SuenioF;
					Suciedad=(int)SuciedadF;
					string obj=hit.transform.gameObject.name;
					Debug.Log (obj);

					if (obj=="criatura")
					{
						if (anim.GetBool("Panza") && Ronroneando==0)
						{
							GetComponent<AudioSource>().PlayOneShot(Ronron);
							Ronroneando=3;
						}
						// A 1-in-300 chance per frame of rolling onto its belly holds actions for
						// 3 seconds; while on its belly, touching makes it purr instead of acting.
						if (UnityEngine.Random.Range(0,300) ==8 && !anim.GetBool("Panza"))							
						{
							anim.SetBool("Panza",true);
							TActuando=3;
						}
						else if (!anim.GetBool("Panza"))
							ActuaGato();

						if (Enfermo<100)
						{
							EstadoFlo+=2f*Time.deltaTime;
							GameObject.Find("Particulas").GetComponent<ParticleSystem>().enableEmission=true;
						}
						if (EstadoFlo>100) EstadoFlo=100;	
						Estado=(int)(EstadoFlo);
						SuciedadF-=1.1f*Time.deltaTime;
						if (SuciedadF<0) SuciedadF=0;	
						// Saving on even values limits writes. At exactly 90 the pet jumps, and
						// mood moves to 91 so the same value does not trigger another jump.
						if (Estado%2==0 && GameObject.Find("BtnEstado"))
						{				
							PlayerPrefs.SetInt("Estado",Estado);
							ActualizaBotones();
							if (Estado==90 && Enfermo<100)
							{	
								Saltando=1;
								Estado=91;
								EstadoFlo=91;
							}
						}
						if (!Sonando)
						{
							GetComponent<AudioSource>().PlayOneShot(RuidoToca);
							Sonando=true;
						}
					}
					else
					{	
						Vector3 tmp=Input.mousePosition;
						// Drags in the top fifth of the screen are ignored; elsewhere the screen
						// point is mirrored around the center, scaled and turned into a target the
						// head looks at.
						if (tmp.y>(4*Screen.height/5))
							return;
						tmp.z=Camera.main.transform.position.z;
						tmp.x=-tmp.x+Screen.width/2;
						tmp.y=Screen.height/2-tmp.y;
						Vector3 pos=-Camera.main.WorldToViewportPoint(tmp/20.0f);			
					    transform.LookAt(pos);
					}					
				}
			}
			if (Input.GetMouseButtonUp(0))
			{
				RaycastHit hit;					
				Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);			
				var selected=Physics.Raycast(ray,out hit, 50);	
				if (selected)
				{		
					string obj=hit.transform.gameObject.name;
					if (obj=="Baul")
					{
						// A Euler x above 300 starts opening; any other angle puts the lid back at
						// its stored rotation.
						if (Tapa.transform.eulerAngles.x>300)
						{
							if (!AbriendoBaul)
								GetComponent<AudioSource>().PlayOneShot(Ruidoabre);

							AbriendoBaul=true;
						}
						else
						{
							Tapa.transform.localRotation=TapaRot;
							GetComponent<AudioSource>().PlayOneShot(Ruidocierra);
							AbriendoBaul=false;
						}
					}
				}
				// Releasing the mouse restores pose, width and animator flags and stops the
				// particles.
				if (transform.name!="criaturarealidad")
					transform.localRotation=Cabeza;
				transform.localScale=EscalaAct;
				Sonando=false;
				LimpiaPosturas();
				GameObject p=GameObject.Find("Particulas");
				if (p)
					p.GetComponent<ParticleSystem>().enableEmission=false;
			}
		}
	}

	Color ParseColor(string col)
	{
			var start= col.IndexOf("(");
			// The substring starts after "(" and its length comes from the ")" index; the parts
			// are split on commas.
			var final = col.IndexOf(")") - start - 1;
			if(final <1) final=0;
			var resultado = col.Substring(start+1, final);
			var valores=resultado.Split (","[0]);

			var r=1.0f;
			var g=1.0f;
			var b=1.0f;
			var a=1.0f;
			try
			{		
				// A part that fails to parse becomes 0; with fewer than four parts, the index
				// error is caught and the remaining channels stay 1.
				float.TryParse(valores[0],out r);
				float.TryParse(valores[1],out g);
				float.TryParse(valores[2],out b);
				float.TryParse(valores[3],out a);
			}
			catch(System.Exception)
			{
			}
			Color c=new Color(r,g,b,a);

			return c;
			
	}
	
	public void GrabaEnNube()
	{
		// This writes the stats to PlayerPrefs without calling Save, then starts the upload.
		PlayerPrefs.SetInt("Estado",Estado);
		PlayerPrefs.SetInt("Suenio",Suenio);
		PlayerPrefs.SetInt("Suciedad",Suciedad);
		PlayerPrefs.SetInt("Comida",Comida);
		PlayerPrefs.SetInt("Enfermo",Enfermo);
		SubN();
	}
	void SubN()
	{
		StartCoroutine(SubeNube());
	}
	IEnumerator SubeNube()
	{
		// Sends the device identifier, escaped DNA strings, stats and other stored keys as a GET
		// query, then logs the response text.
		string URL="http://pet-backend.example/apis/criatura.php?accion=grabajugador&cliente=";
		URL+=SystemInfo.deviceUniqueIdentifier+"&nombre="+WWW.EscapeURL(PlayerPrefs.GetString("Nombre"))+"&nacimiento="+PlayerPrefs.GetInt("Nacimiento");
		URL+="&colorojo="+WWW.EscapeURL(PlayerPrefs.GetString("ColorOjo"))+"&colorpiel="+WWW.EscapeURL(PlayerPrefs.GetString("ColorPiel"));
		URL+="&sepojos="+PlayerPrefs.GetInt("SepOjos").ToString()+"&tamojos="+PlayerPrefs.GetInt("TamOjos").ToString();
		URL+="&aspecto="+PlayerPrefs.GetInt("Aspecto").ToString()+"&forma="+PlayerPrefs.GetInt("Forma").ToString();
		URL+="&piel="+PlayerPrefs.GetInt("Piel").ToString()+"&boca="+PlayerPrefs.GetInt("Boca").ToString();
		URL+="&estado="+Estado.ToString()+"&suenio="+Suenio.ToString()+"&suciedad="+Suciedad.ToString()+"&comida="+Comida.ToString();
		URL+="&monedas="+PlayerPrefs.GetInt("Monedas").ToString()+"&fondo="+PlayerPrefs.GetInt("Fondo").ToString();
		URL+="&fondoactual="+PlayerPrefs.GetInt("FondoActual").ToString()+"&props="+PlayerPrefs.GetInt("Props").ToString();
		URL+="&propactual="+PlayerPrefs.GetInt("PropActual").ToString()+"&facebookid="+PlayerPrefs.GetString("FaceBookId");
		Debug.Log(URL);
   		WWW miweb = new WWW(URL);
    	yield return miweb;
    	Debug.Log("Resultado de la consulta web: "+miweb.text);
		yield return new WaitForSeconds(0.5f);
		 StopCoroutine(SubeNube()); 
	}

	void LimpiaPosturas()
	{
		 // Clears every posture flag so a leftover one does not override the next animation.
		 anim.SetBool("Anda",false);
		 anim.SetBool("Sentado",false);
		 anim.SetBool("Salta",false);
		 anim.SetBool("Cae",false);
		 anim.SetBool("Juega",false);
		 anim.SetBool("Trota",false);
 		 anim.SetBool("Come",false);
		 anim.SetBool("DePie",false);
		 anim.SetBool("LLora",false);
		 anim.SetBool("Duerme", false);
		 anim.SetBool("Punch", false);
		 anim.SetBool("Suplica", false);		 
		 anim.SetBool("Trepa", false);	
		 anim.SetBool("Panza", false);	
		 anim.SetBool("Tumbadito", false);			 			 	 
		 anim.SetBool("Habla", false);
	}	
}
