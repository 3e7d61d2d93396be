/*
 * Runs a chat client that sends HTTP GET requests to a PHP endpoint from WWW coroutines and draws
 * everything through immediate-mode OnGUI. Start and pause changes register the device as a
 * client. Update then polls each time 8 s have passed since TEnvia: the first poll loads all
 * messages into objeto, and later polls ask only for messages after the cursor
 * UltimaFecha/UltimoMsgID, which both OnGUI and CargaP advance. The client list in objetocli is
 * reloaded on every fifth poll. Destino switches between the public room and a one-to-one
 * conversation and filters both panels; Oculta hides the whole GUI.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class cuerpochat : MonoBehaviour
{
    public Canvas Botones;
    public AudioClip Beep;
    public AudioClip BeepRx;
    public GUISkin SkinPrin;
    public GUISkin SkinNick;
    public GameObject PanelCarga; 

    public GUIStyle Estilo;
    public Texture2D Fondomenu;
    public Texture2D Fondomenunicks;
    public Texture2D cabecera;
    public Texture2D fondoicon;
    
    private bool Oculta;
    private int Mispuntos;
    private int PuntosAntes;

    private string sError;
    private int idioma;
    private float scrfactor = 1.0f;
    private Vector2 scrollPosition = Vector2.zero;
    private Vector2 scrollPositionNicks = Vector2.zero;
    private Vector2 startTouch = Vector2.zero;
    private bool isDragging = false;
    private int contalin = 1;
    private int contalincli = 1;
    private string nombre;
    public string Mensaje;
    private float posultimomsg = 0;
    private bool ajustandopos = false;
	public  Texture2D[] Emoticonos;
	public  Texture2D[] imagenes;

    public  Texture2D IconoManda;
    private int OnLine = 1;
    private JSONObject objeto;
    private JSONObject objetocli;
    private string UltimaFecha;
    private string UltimoMsgID;
    private float latitud;
    private float longitud;

    private string Destino = string.Empty;
    private string Solicitante = string.Empty;

    public GameObject PanelPrivado;
    public UnityEngine.UI.Text NickPrivado;
    private bool PrimeraVez = true;
    private int Lengua;
    private int contacli;
    private float TEnvia;
    private float TSalir;

    /// <summary>
    /// Reports the device as offline (0) when the app is paused and online (1) when it resumes,
    /// through the same client-registration request.
    /// </summary>
    void  OnApplicationPause(bool pauseStatus) 
    {
        if(pauseStatus) 
        {
            OnLine = 0;
            SubeCliente();
           
        }
        else 
        {
            OnLine = 1;
            SubeCliente();
            
        }
    }


    /// <summary>
    /// ToLocalTime treats the unspecified-kind epoch value as UTC, so the result is the timestamp
    /// in the device's local time zone.
    /// </summary>
    public static System.DateTime UnixTimeStampToDateTime(double unixTimeStamp)
    {
        // Unix timestamp is seconds past epoch
        System.DateTime dtDateTime = new System.DateTime(1970, 1, 1, 0, 0, 0, 0);
        dtDateTime = dtDateTime.AddSeconds(unixTimeStamp).ToLocalTime();
        return dtDateTime;
    }

    /// <summary>
    /// Plays the send beep at once; the upload itself finishes later in SubeNube.
    /// </summary>
    private void SubeMensaje()
    {
        GetComponent<AudioSource>().PlayOneShot(Beep);
        StartCoroutine(SubeNube());
    }
    private IEnumerator SubeNube()
    {
        

       
         // Seconds since the Unix epoch in UTC, truncated to int, sent as the message's fecha.
         System.DateTime epochStart = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
        System.TimeSpan cur_time = System.DateTime.UtcNow - epochStart;
        int timestamp = (int)cur_time.TotalSeconds;
        string URL= "http://chat-server.example/apis/apichat.php?accion=insertamsg";
        string name = WWW.EscapeURL(nombre);
        string msg  = WWW.EscapeURL(Mensaje);
        // The destino parameter is added only in a private conversation; public messages go
        // without it.
        if (Destino == string.Empty)
            URL = URL+ "&nombre=" + name + "&mensaje=" + msg + "&idtel=" + SystemInfo.deviceUniqueIdentifier + "&fecha=" + timestamp.ToString();
        else
            URL = URL+ "&nombre=" + name + "&mensaje=" + msg + "&idtel=" + SystemInfo.deviceUniqueIdentifier + "&fecha=" + timestamp.ToString()+"&destino="+Destino;
        URL = URL+ "&lang="+Lengua.ToString();
        Debug.Log(URL);
        WWW miweb = new WWW(URL);
        yield return miweb;
    
        Debug.Log("Resultado de la consulta web: "+miweb.text);
        // The text box is cleared only after the server has answered. CargaPendientes then fetches
        // everything after the cursor, including the message just sent.
        Mensaje = string.Empty;
        
        CargaPendientes();

        StopCoroutine(SubeNube());
    }

    private void CargaClientes()
    {
        StartCoroutine(ICargaCli());
    }
    /// <summary>
    /// Replaces the client list. contalincli sets how many rows the nick panel in OnGUI iterates.
    /// </summary>
    private IEnumerator ICargaCli()
    {
        string URL = "http://chat-server.example/apis/apichat.php?accion=recuperaclientes";
        URL = URL + "&lang=" + Lengua.ToString();
        WWW miweb = new WWW(URL);
        yield return miweb; 
        string tx = miweb.text;
        objetocli = new JSONObject(tx, -2, false, false);
        contalincli = objetocli.Count;
        yield return new WaitForSeconds(0.1f);
        StopCoroutine(ICargaCli());
    }
    private void CargaDatos()
    {
        StartCoroutine(BajaNube());
    }
    /// <summary>
    /// Full reload: replaces objeto with every message the server returns for the current room,
    /// rather than appending.
    /// </summary>
    private IEnumerator BajaNube()
    {
        string URL ="http://chat-server.example/apis/apichat.php?accion=recuperamsg&destino="+Destino ;
        if (Destino == string.Empty)
             URL = "http://chat-server.example/apis/apichat.php?accion=recuperamsg" ;
        URL = URL + "&lang=" + Lengua.ToString();
        WWW miweb = new WWW(URL);
        yield return miweb;
    
        Debug.Log("Resultado de la consulta web: "+miweb.text);
        
        
        
        string tx = miweb.text;
        objeto = new JSONObject(tx, -2, false, false);

        
        // contalin is the row count OnGUI draws. Setting ajustandopos after the short wait makes
        // Update scroll toward the newest message.
        contalin = objeto.Count;
        Debug.Log("Numero de registros: "+contalin.ToString());


        yield return new WaitForSeconds(0.2f);
        ajustandopos=true;
      

        StopCoroutine(BajaNube());
    }

    private void CargaPendientes()
    {
        StartCoroutine(CargaP());
    }
    /// <summary>
    /// Incremental load: asks for messages after the cursor and appends them to objeto. The append
    /// assumes objeto was already created by BajaNube.
    /// </summary>
    private IEnumerator CargaP()
    {
        // A load that has moved the cursor meanwhile already holds what this one brings.
        string desde = UltimoMsgID;
        string URL  = "http://chat-server.example/apis/apichat.php?accion=recuperamsg&fecha=" + UltimaFecha + "&ultid="+UltimoMsgID+ "&destino=" + Destino;
        if (Destino == string.Empty)
             URL = "http://chat-server.example/apis/apichat.php?accion=recuperamsg&fecha=" + UltimaFecha + "&ultid="+UltimoMsgID;
        URL = URL + "&lang=" + Lengua.ToString();
        Debug.Log(URL);
        WWW miweb = new WWW(URL);
        yield return miweb;
        string tx = miweb.text;
        JSONObject j = new JSONObject(tx, -2, false, false);
        int cuan = j.Count;
        Debug.Log("Resultado de la consulta web: "+miweb.text +", ultimo id: "+UltimoMsgID+", cuantos: "+cuan.ToString());
        // Example: two overlapping loads both start with UltimoMsgID "40"; the first appends and
        // moves the cursor to its last ID, so the second finds desde still "40" but UltimoMsgID
        // changed and drops its copy.
        if (cuan > 0 && desde == UltimoMsgID)
        {
            GetComponent<AudioSource>().PlayOneShot(BeepRx);
            for (int n = 0; n < cuan; n++)
            {
                objeto.Add(j[n]);
            }
            // OnGUI moves the cursor too, but not while the chat is hidden.
            UltimaFecha = j[cuan - 1]["fecha"].str;
            UltimoMsgID = j[cuan - 1]["ID"].str;
            Debug.Log("Pendientes cargados_"+cuan.ToString());
            // Grows the drawn row count to include the appended messages and requests an
            // auto-scroll.
            contalin = objeto.Count;
            ajustandopos = true;
        }
        yield return new WaitForSeconds(0.1f);
        StopCoroutine(CargaP());
    }





    /// <summary>
    /// Walks a parsed JSON value depth first through objects and arrays. Leaf types are matched but
    /// nothing is done with them.
    /// </summary>
    void accessData(JSONObject obj)
    {
        switch (obj.type)
        {

            case JSONObject.Type.OBJECT:
                for (int i = 0; i < obj.list.Count; i++)
                {
                    accessData(obj.list[i]);
                }
                break;
            case JSONObject.Type.ARRAY:
                foreach (JSONObject o in obj.list)
                {
                    accessData(o);
                }
                break;
            case JSONObject.Type.STRING: 
                break;
            case JSONObject.Type.NUMBER: 
                break;
            case JSONObject.Type.BOOL: 
                break;
            case JSONObject.Type.NULL:
                break;
        }
    }

	/// <summary>
	/// Toggling Oculta shows or hides the entire OnGUI chat, since OnGUI returns at once while it
	/// is set.
	/// </summary>
	public	void MuestraTienda()
	{
		GetComponent<AudioSource>().PlayOneShot(Beep);
        
        Oculta   = !Oculta;
	}

    private void SubeCliente()
    {
        StartCoroutine(ISubeCli());
    }
    /// <summary>
    /// Registers or refreshes this device on the server with nick, online flag, position and system
    /// language. Lengua is re-read here, so later requests use the current system language.
    /// </summary>
    private IEnumerator ISubeCli()
    {
        Lengua = (int)Application.systemLanguage;
       
        System.DateTime epochStart = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
        System.TimeSpan cur_time = System.DateTime.UtcNow - epochStart;
        int timestamp = (int)cur_time.TotalSeconds;
        string URL = "http://chat-server.example/apis/apichat.php?accion=insertacliente";
        URL     = URL + "&lang=" + Lengua.ToString();
        string name = WWW.EscapeURL(nombre);
        string msg = WWW.EscapeURL(Mensaje);
        // latitud and longitud are set to 0 in Start and not changed in this class.
        URL = URL + "&nombre=" + name + "&idtel=" + SystemInfo.deviceUniqueIdentifier + "&fecha=" + timestamp.ToString()+"&online="+OnLine.ToString()+"&lat="+latitud.ToString()+"&lon="+longitud.ToString();

        Debug.Log(URL);
        WWW miweb = new WWW(URL);
        yield return miweb;
        Debug.Log("Resultado de la consulta web: " + miweb.text);

       

        StopCoroutine(ISubeCli());
    }
	private void Compra(int cual)
	{


	}
    private void Fijar(int pp)
    {
       
    }

    /// <summary>
    /// Accepting makes the requester's device ID the conversation target. From then on, OnGUI shows
    /// only messages exchanged with that device and only that nick.
    /// </summary>
    public void AceptaPrivado()
    {
        Destino = Solicitante;
        PanelPrivado.SetActive(false);
        Oculta = false;
    }
    /// <summary>
    /// Declining returns to the public room and forgets the requester, so a later request can open
    /// the panel again.
    /// </summary>
    public void NoAceptaPrivado()
    {
        Destino = string.Empty;
        Solicitante = string.Empty;
        PanelPrivado.SetActive(false);
        Oculta = false;
    }

    void Start()
    {
        Lengua = (int)Application.systemLanguage;

        Debug.Log("Lenguaje: " + Lengua.ToString());
        OnLine=1;
        
        PanelCarga.SetActive(true);
        PanelPrivado.SetActive(false);
        // Backdating TEnvia by 5 s makes the first 8 s poll, which also hides the loading panel,
        // fire about 3 s after start.
        TEnvia = Time.time-5;
        
      
        // Keeps coroutines and polling running while the app is in the background.
        Application.runInBackground = true;
        float dpi = Screen.dpi;
        if (dpi != 0)
        {
            // Example: 288 dpi gives 2, and anything below 144 dpi, including an unknown 0, falls
            // back to 1. OnGUI later recomputes scrfactor from screen height.
            scrfactor = 2 * dpi / 288;
          
        }

        if (dpi < 144)
            scrfactor = 1f;

        
        if (PlayerPrefs.HasKey("puntos"))
        {
            Mispuntos = PlayerPrefs.GetInt("puntos");
        }
        else
        {
            // First run seeds 1200 points and saves them; OnGUI re-reads this key each frame.
            Mispuntos = 1200;
            PlayerPrefs.SetInt("puntos", Mispuntos);
        }
        if (PlayerPrefs.HasKey("nombre"))
        {
            nombre = PlayerPrefs.GetString("nombre");
        }
        else
        {
            nombre = "guess";
        }

        if (Mispuntos < 0)
            Mispuntos = 0;
       
        
        // Registers as online right away; Oculta keeps the chat hidden until the first poll hides
        // the loading panel.
        SubeCliente();
        Oculta = true;
        latitud = 0;
        longitud = 0;

    }
    
    /// <summary>
    /// Hides the chat, reports offline, then loads the intro scene after a 1 s wait in ISale.
    /// </summary>
    private void Sale()
    {
        Oculta = true;
        OnLine = 0;
        TEnvia = Time.time;
        SubeCliente();
        StartCoroutine(ISale());
    }
    private IEnumerator ISale()
    {
        yield return new WaitForSeconds(1f);
        Application.LoadLevel("intro");
    }
    // Update is called once per frame
    void Update()
    {
        // Escape does not leave at once: it shows the loading panel and schedules Sale 1 s later
        // through TSalir. Resetting TEnvia also holds off the next poll.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            
            TSalir = Time.time;
            TEnvia = Time.time;
            PanelCarga.SetActive(true);
            Oculta = true;
        }
        if (TSalir > 0)
        {
            if (Time.time - TSalir > 1f)
            {
                TSalir = 0;
                Sale();
            }
        }
        // Each poll runs once 8 s have passed since TEnvia; dragging and Escape reset TEnvia and
        // so delay it.
        if ((Time.time-TEnvia)>8f)
        {
            TEnvia = Time.time;
            if (PanelCarga.activeSelf)
            {
                PanelCarga.SetActive(false);
                Oculta = false;
            }
            // contacli counts polls; on the fifth one it wraps to 0 and the client list is
            // reloaded, so about every 40 s.
            contacli++;
            if (contacli == 5)
            {
                contacli = 0;
                CargaClientes();

            }
            if (PrimeraVez)
            {
                
                CargaDatos();
                CargaClientes();
                PrimeraVez = false;
                
                // The banner is requested only when the MuestraPubli preference is 1 and an object
                // named publicidadadmob exists; the call goes by message name through SendMessage.
                if ((PlayerPrefs.GetInt("MuestraPubli") == 1) && (GameObject.Find("publicidadadmob")))
                {
                    GameObject.Find("publicidadadmob").GetComponent("Menu").SendMessage("MuestraBanner");
                }
            }
            else
            {
                CargaPendientes();
            }
           

        }
        // posultimomsg, set by OnGUI, is how far the end of the last drawn message lies below the
        // scroll top. While it exceeds 334*scrfactor the view eases down by that distance.
        // ajustandopos is cleared here only when the value lands in the 334–335 band; a drag also
        // clears it.
        if (ajustandopos)
            if ((posultimomsg > (334f*scrfactor)))
            {
                scrollPosition.y = Mathf.Lerp(scrollPosition.y, scrollPosition.y+posultimomsg, 2.0f * Time.deltaTime);
                if (posultimomsg <= (335f*scrfactor)) ajustandopos = false;
            }
                

        // Drag scrolling applies only over the left three quarters of the screen, where the
        // message panel is.
        float Panel1Width = (3 * Screen.width / 4);
        if (Input.GetMouseButtonDown(0)) startTouch = Input.mousePosition;
        else if (Input.GetMouseButtonUp(0)) isDragging = false;
        else if (Input.GetMouseButton(0))
        {

            if (!isDragging)
            {
                // A vertical move of more than 10 px turns a press into a drag. The drag cancels
                // auto-scroll and delays the next poll.
                if (Mathf.Abs(startTouch.y - Input.mousePosition.y) > 10)
                {
                    isDragging = true;
                    ajustandopos = false;
                    TEnvia = Time.time;
                }
            }
            else if (Input.mousePosition.x < Panel1Width)
            {
                // Screen y grows upward while scroll y grows downward, so moving the finger up
                // scrolls further down the list. The start point is reset each frame to make the
                // delta incremental.
                scrollPosition.y -= startTouch.y - Input.mousePosition.y;
                startTouch = Input.mousePosition;
            }

        }
    }

   

    void OnGUI()
    {
       
		// While hidden, nothing is drawn and the cursor is not advanced here.
		if (Oculta) return;

        float h = (Screen.height *0.85f);
        float FactorUnd = 1;
       
        // The layout is designed for a 480-unit height: 85% of the screen height divided by 480.
        // Example: a 1280 px screen gives h = 1088 and scrfactor ≈ 2.27.
        scrfactor = h / 480;
        float desplaza = 0;

        GUI.skin = SkinPrin;
        Mispuntos = PlayerPrefs.GetInt("puntos");

        GUI.skin.button.fontSize = (int)(20 * FactorUnd * scrfactor);
        GUI.skin.toggle.fontSize = (int)(12 * FactorUnd * scrfactor);
        GUI.skin.label.fontSize = (int)(12 * FactorUnd * scrfactor);

        GUI.skin.horizontalScrollbar.fixedWidth = 0 * FactorUnd * scrfactor;
        GUI.skin.horizontalScrollbar.fixedHeight = (int)(14 * FactorUnd * scrfactor);
        GUI.skin.horizontalScrollbarThumb.fixedHeight = (int)(12 * FactorUnd * scrfactor);
        GUI.skin.horizontalScrollbarThumb.fixedWidth = (int)(20 * FactorUnd * scrfactor);

        GUI.skin.verticalScrollbar.fixedWidth = (int)(14 * FactorUnd * scrfactor);

        GUI.skin.verticalScrollbarThumb.fixedWidth = (int)(12 * FactorUnd * scrfactor);
      
        // The message panel takes 3/4 of the width and the nick panel the rest. Both are
        // 400*scrfactor tall.
        float v1w = (3 * Screen.width / 4);
        float v2w = Screen.width-v1w;
        float otro_tam = 400 * scrfactor;

       
        int num_items = contalin;
        // Returns before any Begin call, so no group is left open.
        if (num_items == 0) return;



        GUI.BeginGroup(new Rect(0f , desplaza, v1w, otro_tam));

      
        GUI.DrawTexture(new Rect(0, 0, v1w, otro_tam), Fondomenu);


        // The scroll content height is an estimate of 50*scrfactor per message, not the measured
        // heights.
        scrollPosition = GUI.BeginScrollView(new Rect(0, 64 * scrfactor, v1w, otro_tam - 80 * scrfactor), scrollPosition, new Rect(0, 0, v1w - 15 * scrfactor, 50 * num_items*scrfactor));
        GUI.skin.label.fontSize = (int)(12 * FactorUnd * scrfactor);
      
        GUI.skin.label.fixedWidth = 0 * FactorUnd * scrfactor;
        GUI.skin.label.fixedHeight = 0 * FactorUnd * scrfactor;
        
        // Keeps the cursor on the last loaded message, so the next CargaP asks only for newer
        // ones.
        if (objeto)
        {
            if (num_items > 0)
            {
                UltimaFecha = objeto[num_items - 1]["fecha"].str;
                UltimoMsgID = objeto[num_items - 1]["ID"].str;
            }
        }
        // Messages are laid out and drawn only during Repaint events.
        if (Event.current.type == EventType.Repaint)
        {
            for (int n = 0; n < num_items; n++)
            {
                GUI.skin.label.normal.textColor  = new Color(0f, 0f, 0f);
                GUI.skin.label.fontSize = (int)(13 * FactorUnd * scrfactor);
                GUI.skin.label.fontStyle = FontStyle.Normal;
                Estilo = GUI.skin.GetStyle("label");
                string texto="...";
                // Early exits close the scroll view and group first, keeping GUI Begin/End calls
                // balanced.
                if (!objeto)
                {
                    GUI.EndScrollView();
                    GUI.EndGroup();
                    return;
                }
               
               
                if (objeto[n]==null)
                {
                    GUI.EndScrollView();
                    GUI.EndGroup();
                    return;
                }

                // A private request is a message, seen while in the public room, that is addressed
                // to this device and sent by another device while the panel is closed. Its sender
                // becomes Solicitante, and the chat is hidden behind the accept panel.
                if ((Destino == string.Empty) && (objeto[n]["destino"].str == SystemInfo.deviceUniqueIdentifier)&&(!PanelPrivado.activeSelf))
                {
                    if (objeto[n]["idtel"].str != SystemInfo.deviceUniqueIdentifier)
                    {
                        Solicitante = objeto[n]["idtel"].str;
                        NickPrivado.text = objeto[n]["nombre"].str;
                        PanelPrivado.SetActive(true);
                        Oculta = true;
                    }
                }
               

                // Shows a message if: in the public room and it has no destino; or in private mode
                // and it was sent to the partner; or it was sent by the partner to this device.
                if (((Destino == string.Empty) &&  (objeto[n]["destino"].str == string.Empty)) || ((Destino !=string.Empty)&&(Destino==objeto[n]["destino"].str))||((objeto[n]["destino"].str==SystemInfo.deviceUniqueIdentifier)&&(objeto[n]["idtel"].str==Destino)))
                {


                    texto = WWW.UnEscapeURL(objeto[n]["msg"].str);
                    GUIContent newContent = new GUIContent(texto);
                    // The wrapped height is measured at a width of 150*scrfactor. It sizes the
                    // background bubble and how far the next message moves down.
                    float contentHeight    = Estilo.CalcHeight(newContent, (150 * FactorUnd * scrfactor));

                    GUI.DrawTexture(new Rect(42 * scrfactor, 15 * scrfactor + desplaza, v1w - 65 * scrfactor, contentHeight), fondoicon);
                    // imagenes[1] marks this device's own messages and imagenes[0] everyone
                    // else's, so the array needs at least two entries.
                    if (SystemInfo.deviceUniqueIdentifier == objeto[n]["idtel"].str)
                        GUI.DrawTexture(new Rect(5 * scrfactor, 1 * scrfactor + desplaza, 28 * scrfactor, 24 * scrfactor), imagenes[1]);
                    else
                        GUI.DrawTexture(new Rect(5 * scrfactor, 1 * scrfactor + desplaza, 28 * scrfactor, 24 * scrfactor), imagenes[0]);

                    GUI.Label(new Rect(45 * scrfactor, 16 * scrfactor + desplaza, v1w - 70 * scrfactor, 48 * scrfactor), texto, Estilo);
                    int posicion;
					// Each emoticon check handles only the first occurrence. The icon goes at the
					// single-line width of the text before it, on the bubble's first line, so a
					// match after a wrap lands off position. ":-)" and ":)" share Emoticonos[0],
					// the frowns share [1], and ":O" uses [2].
					if ((posicion = texto.IndexOf(":-)")) >-1)
					{
                        string texto2 = texto.Substring(0, posicion);
                        GUIContent newContent2 = new GUIContent(texto2);
                        Vector2 pp = Estilo.CalcSize(newContent2);
                        GUI.DrawTexture(new Rect(45 * scrfactor + pp.x, 14 * scrfactor + desplaza, 22 * scrfactor, 22 * scrfactor), Emoticonos[0]);
                    }
                    if ((posicion = texto.IndexOf(":)")) > -1)
                    {
                        string texto2 = texto.Substring(0, posicion);
                        GUIContent newContent2 = new GUIContent(texto2);
                        Vector2 pp = Estilo.CalcSize(newContent2);
                        GUI.DrawTexture(new Rect(45 * scrfactor + pp.x, 14 * scrfactor + desplaza, 22 * scrfactor, 22 * scrfactor), Emoticonos[0]);
                    }
                    if ((posicion = texto.IndexOf(":-(")) > -1)
					{
                        string texto2 = texto.Substring(0, posicion);
                        GUIContent newContent2 = new GUIContent(texto2);
                        Vector2 pp = Estilo.CalcSize(newContent2);
                        GUI.DrawTexture(new Rect(45 * scrfactor + pp.x, 14 * scrfactor + desplaza, 22 * scrfactor, 22 * scrfactor), Emoticonos[1]);
                    }
                    if ((posicion = texto.IndexOf(":(")) > -1)
                    {
                        string texto2 = texto.Substring(0, posicion);
                        Debug.Log(texto2);
                        GUIContent newContent2 = new GUIContent(texto2);
                        Vector2 pp = Estilo.CalcSize(newContent2);
                        GUI.DrawTexture(new Rect(45 * scrfactor + pp.x, 14 * scrfactor + desplaza, 22 * scrfactor, 22 * scrfactor), Emoticonos[1]);
                    }
                    if ((posicion = texto.IndexOf(":O")) > -1)
                    {
                        string texto2 = texto.Substring(0, posicion);
                        GUIContent newContent2 = new GUIContent(texto2);
                        Vector2 pp = Estilo.CalcSize(newContent2);
                        GUI.DrawTexture(new Rect(45 * scrfactor + pp.x, 14 * scrfactor + desplaza, 22 * scrfactor, 22 * scrfactor), Emoticonos[2]);
                    }
                    // The header holds the server's fechacad text and the unescaped nick, drawn
                    // just above the bubble. Own messages turn red, and the color is reset at the
                    // next row and after the loop.
                    string remit = objeto[n]["fechacad"].str+" "+ WWW.UnEscapeURL(objeto[n]["nombre"].str);
                    GUI.skin.label.fontSize = (int)(12 * FactorUnd * scrfactor);
                    GUI.skin.label.fontStyle = FontStyle.Bold;
                    if (SystemInfo.deviceUniqueIdentifier == objeto[n]["idtel"].str)
                        GUI.skin.label.normal.textColor = new Color(0.8f, 0f, 0f);
                    GUI.Label(new Rect(45 * scrfactor , (desplaza- 3 * scrfactor) , 150 * scrfactor, 48 * scrfactor), remit);
                    // Example: scrfactor 2 and a 30-unit text height move the next message down by
                    // (int)(30 + 42) = 72.
                    desplaza += (int)(contentHeight + (21 * scrfactor));
                }
            }
        }
        GUI.skin.label.normal.textColor = new Color(0f, 0f, 0f);
        // Bottom of the last shown message relative to the current scroll offset; Update reads it
        // to decide on auto-scroll.
        posultimomsg = (int)((16 * scrfactor) + (desplaza) - scrollPosition.y);

        GUI.EndScrollView();

        GUI.EndGroup();


        GUI.BeginGroup(new Rect(v1w , 0, v2w, otro_tam));
        GUI.DrawTexture(new Rect(0, 0, v2w, otro_tam), Fondomenunicks);
        int num_items2 = contalincli;

        // Content height allows 19*scrfactor per client, while rows actually advance by the
        // measured height of one label line.
        scrollPositionNicks = GUI.BeginScrollView(new Rect(0,64 * scrfactor, v2w, otro_tam-80*scrfactor), scrollPositionNicks, new Rect(0, 0*scrfactor, v2w , num_items2 * 19 * scrfactor));
        GUI.skin.label.fontSize = (int)(13 * FactorUnd * scrfactor);
        desplaza = 0;
        GUI.skin.button.fontSize = (int)(13 * FactorUnd * scrfactor);
        for (int n = 0; n < num_items2; n++)
        {
            
            GUI.skin.label.fontSize = (int)(12 * FactorUnd * scrfactor);
            GUI.skin.label.fontStyle = FontStyle.Bold;
            Estilo = GUI.skin.GetStyle("label");
            GUIContent newContent = new GUIContent("nicks");
            float contentHeight = Estilo.CalcHeight(newContent, (150 * FactorUnd * scrfactor));

         
            if (objetocli)
            { 
                // In a private conversation only the partner's nick is listed; in the public room
                // every client is.
                if ((Destino == string.Empty) || ((Destino !=string.Empty)&&(Destino==objetocli[n]["idtel"].str)))
                {
                    // Pressing a nick only reloads the client list.
                    if (GUI.Button(new Rect(4 * scrfactor, 5 * scrfactor + desplaza, (v2w - GUI.skin.verticalScrollbarThumb.fixedWidth), (14 * scrfactor)), WWW.UnEscapeURL(objetocli[n]["nombre"].str)))
                    {
                        CargaClientes();
                    }
                    desplaza += (int)(contentHeight );

                }
            }
        }

        GUI.EndScrollView();
        GUI.EndGroup();


        // Input strip below both panels: a 200-character text area and a send button on the right
        // quarter.
        GUI.BeginGroup(new Rect(0, otro_tam+( 5 * scrfactor), Screen.width, 105 * scrfactor+otro_tam));
        GUI.DrawTexture(new Rect(0, 0, Screen.width, 105 * scrfactor), Fondomenunicks);
        GUI.skin.label.normal.textColor = new Color(255, 0, 0);
        GUI.skin.label.fontSize = (int)(13 * FactorUnd * scrfactor);
        GUI.Label(new Rect(5 * scrfactor, 0, v1w, 36 * scrfactor), "Msg:");
        GUI.skin.textArea.fontSize = (int)(14 * FactorUnd * scrfactor);
        GUI.skin.button.fontSize = (int)(20 * FactorUnd * scrfactor);
        GUI.skin.textArea.normal.textColor  = new Color(0, 0, 0);
        Mensaje = GUI.TextArea(new Rect(5 * scrfactor, 22 * scrfactor, v1w-5 * scrfactor, 65 * scrfactor), Mensaje,200);
       
        if (GUI.Button(new Rect(v1w, 23 * scrfactor, Screen.width-v1w-2*scrfactor, 63 * scrfactor), IconoManda))
        {
            SubeMensaje();
        }
        
        
        GUI.EndGroup();
        // The header bar is drawn last so it covers the top of both panels and shows the user's
        // own nick.
        GUI.DrawTexture(new Rect(0, 0, Screen.width, 50 * scrfactor), cabecera);
        GUI.skin.label.fontSize = (int)(16 * FactorUnd * scrfactor);
        GUI.skin.label.normal.textColor = new Color(1, 1, 0);
        GUI.Label(new Rect(10 * scrfactor, 14 * scrfactor, v1w, 34 * scrfactor), nombre);

    }

}
