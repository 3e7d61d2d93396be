/*
 * Shows a 0–100 percentage on a UI button and drives two cues from that value. SetInfo clamps and
 * stores the value, shows it enlarged, and records the time; Update shrinks the text back, hides
 * it 4 s later, and shows the Aro ring while the value is below 20. A rise to exactly 30 starts a
 * 2 s botonvibra effect.
 */
using UnityEngine;

public class controlboton : MonoBehaviour
{
    UnityEngine.UI.Text InfoBtn;
    UnityEngine.UI.Button EsteBtn;
    private float TMuestra=0;
    private int InfoVal;
    public UnityEngine.UI.Image Aro;
    public AudioClip SonidoVibra;
    private Vector3 Tamtexto;
    private float Vibrando = 0 ;
    

    /// <summary>
    /// Re-shows the current value without changing it, which restarts the 4 s display timer.
    /// </summary>
    public void BotonPulsado()
    {
       
      
        SetInfo(InfoVal);

    }

    public void SetInfo(int info)
    {
        if (info > 100) info = 100;
        if (info < 0) info = 0;

        // Example: at 15 Update has shown Aro; SetInfo(30) plays the sound, hides Aro and enables
        // botonvibra. Falling from 40 to 30 does nothing here.
        if ((info==30) && (info>InfoVal))
        {
            if (Aro.enabled) GetComponent<AudioSource>().PlayOneShot(SonidoVibra);
            Aro.enabled = false;
            GetComponent<botonvibra>().enabled = true;
            Vibrando = Time.time;
        }
        InfoVal = info;
        TMuestra = Time.time;
        InfoBtn.enabled = true;
        // Starts the text oversized; Update lerps it back to scale 1.
        InfoBtn.transform.localScale= new Vector3(1.3f, 1.1f, 1f);
        InfoBtn.text = InfoVal.ToString()+"%";
    }



    // Start is called before the first frame update
    void Start()
    {
        EsteBtn = GetComponent<UnityEngine.UI.Button>();
        InfoBtn = EsteBtn.GetComponentInChildren<UnityEngine.UI.Text>();

        Aro.enabled = false;
        InfoVal = 60;
        SetInfo(InfoVal);
        Tamtexto = InfoBtn.transform.localScale;
        
        
        
    }

    // Update is called once per frame
    void Update()
    {
        if (InfoBtn.enabled)
        {
            if (InfoBtn.transform.localScale.x > 1.0f)
            {
                InfoBtn.transform.localScale = Vector3.Lerp(InfoBtn.transform.localScale, new Vector3(1f,1f,1f), 5f * Time.deltaTime);
            }
        }
        // The timeSinceLevelLoad check keeps the Start value visible for at least 2 s after the
        // level loads.
        if ((TMuestra > 0)&&(Time.timeSinceLevelLoad > 2.0f))
        {
            if (Time.time - TMuestra > 4f)
            {
                TMuestra = -1.0f;
                InfoBtn.enabled = false;
            }
        }
        if (Vibrando > 0)
        {
            if (Time.time - Vibrando > 2f)
            {
                Vibrando = 0;
                GetComponent<botonvibra>().enabled = false;
            }
        }
        if ((!Aro.enabled)&&(InfoVal < 20))
        {
            Aro.enabled = true;
        }
    }
}
