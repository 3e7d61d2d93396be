/*
 * Room screen where a sleep value counts up over time and is shown as a whole number. Leaving by
 * the button or Escape saves it to the PlayerPrefs key "Suenio" and loads scene 1. Start restores
 * the saved value and applies the saved music mute setting.
 */
using UnityEngine;
using UnityEngine.UI;

public class InterfaceHabitacion : MonoBehaviour {
    float duerme = 50;
    public AudioClip Beep;
    public GameObject PanelOscuro;
    public Text dormir;

    public void BotonSalir()
    {
        PlayerPrefs.SetInt("Suenio", (int)duerme);
        PlayerPrefs.Save();
        soloBeep();
        PanelOscuro.SetActive(true);
        Application.LoadLevel(1);
    }

    public void soloBeep()
    {
        if (GetComponent<AudioSource>().enabled) 
          GetComponent<AudioSource>().PlayOneShot(Beep);
    }

    // Use this for initialization
    void Start()
    {
        if (PlayerPrefs.HasKey("Suenio")) duerme = PlayerPrefs.GetInt("Suenio");
        int a=1;
        if (PlayerPrefs.HasKey("Musica")) a= PlayerPrefs.GetInt("Musica");
        if (a==0) GameObject.Find("Musica").GetComponent<AudioSource>().mute = true;
        else GameObject.Find("Musica").GetComponent<AudioSource>().mute = false;
    }

    // Update is called once per frame
    void Update()
    {
        // Rises 0.8 per second and caps at 100, so from the default 50 it reaches 100 after about
        // 62.5 seconds.
        duerme += Time.deltaTime* 0.8f;
        if (duerme > 100) duerme = 100;
        dormir.text = Mathf.FloorToInt(duerme).ToString();
        if (Input.GetKeyUp(KeyCode.Escape)) BotonSalir();
    }
}
