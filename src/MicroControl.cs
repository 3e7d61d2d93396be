/*
 * Records the default microphone into a looping 4-second clip and plays it back live while the
 * character listens, then runs a talking face animation. Graba starts a recording: it stamps
 * Tiempo and mutes the background and interface audio. Update then measures elapsed time against
 * Tiempo. At 2 s it hides the recording icon. At 3 s it starts the talking sequence once and
 * restores this source's volume. At 5 s it stops recording, resets the shared state and restores
 * the mutes.
 */
using System.Collections;
using UnityEngine;

public class MicroControl : MonoBehaviour
{

    private bool Grabando;
    private AudioSource aud;
    public GameObject GrabandoImg;
    public static float Tiempo = 0;
    bool bHablando;
    bool Musica;
    public void Graba()
    {
        if (!Grabando)
        {
            // Remembers the music's mute state so it can be put back after recording instead of
            // always unmuting it.
            Musica = GameObject.Find("MusicaFondo").GetComponent<AudioSource>().mute;
            GrabandoImg.SetActive(true);
            GameObject.Find("MusicaFondo").GetComponent<AudioSource>().mute = true;
            GameObject.Find("Interface").GetComponent<AudioSource>().mute = true;
            Tiempo = Time.time;
            // Loops a 4-second buffer from the default device (null) at the output sample rate,
            // played back live through aud.
            aud.clip = Microphone.Start(null, true, 4, AudioSettings.outputSampleRate);
            aud.Play();
            Grabando = true;
            GameObject.Find("unitychan").GetComponent("FaceUpdate").SendMessage("Escucha");
            // Quiets the live playback while recording; Update raises it back to 1 at three
            // seconds, as the talking sequence begins.
            GetComponent<AudioSource>().volume = 0.05f;
        }
    }

    // Use this for initialization
    void Start()
    {
        foreach (var device in Microphone.devices) Debug.Log("Name: " + device);
        aud = GetComponent<AudioSource>();
        GrabandoImg.SetActive(false);
    }
    void Hablando()
    {
        StartCoroutine(PoseHabla());
    }
    IEnumerator PoseHabla()
    { aud.pitch = Random.Range(1.2f, 1.25f);
      GameObject.Find("unitychan").GetComponent("FaceUpdate").SendMessage("Siguiente");
      yield return new WaitForSeconds(0.1f);
      GameObject.Find("unitychan").GetComponent("FaceUpdate").SendMessage("Siguiente");
      yield return new WaitForSeconds(0.1f);
      GameObject.Find("unitychan").GetComponent("FaceUpdate").SendMessage("Siguiente");
      yield return new WaitForSeconds(0.1f);
      GameObject.Find("unitychan").GetComponent("FaceUpdate").SendMessage("Siguiente");
      yield return new WaitForSeconds(0.1f);
      GameObject.Find("unitychan").GetComponent("FaceUpdate").SendMessage("Siguiente");
        yield return new WaitForSeconds(0.1f);
      GameObject.Find("unitychan").GetComponent("FaceUpdate").SendMessage("Siguiente");
        yield return new WaitForSeconds(0.15f);
      GameObject.Find("unitychan").GetComponent("FaceUpdate").SendMessage("Siguiente");
        yield return new WaitForSeconds(0.15f);
      GameObject.Find("unitychan").GetComponent("FaceUpdate").SendMessage("Siguiente");
        yield return new WaitForSeconds(0.15f);
      GameObject.Find("unitychan").GetComponent("FaceUpdate").SendMessage("Siguiente");

        


    }
    // Update is called once per frame
    void Update()
    {
        float t = Time.time - Tiempo;
        // Tiempo above zero means a recording is in progress; bHablando makes the talk sequence
        // start only once per recording.
        if (Microphone.IsRecording(null) && ((t > 3) && Tiempo > 0)&&!bHablando)
        { Hablando();
            bHablando = true;
        }


        if (Tiempo>0) { 
         if (t > 2) GrabandoImg.SetActive(false);
         if (t > 3) GetComponent<AudioSource>().volume = 1; 
          if (t > 5)
         {
                aud.Stop();
                Microphone.End(null);
                Grabando = false;
                // Zeroing Tiempo turns off the timed checks until Graba runs again.
                Tiempo = 0;
                bHablando = false;
                GameObject.Find("unitychan").GetComponent("FaceUpdate").SendMessage("Reposo");
                GameObject.Find("MusicaFondo").GetComponent<AudioSource>().mute = Musica;
                GameObject.Find("Interface").GetComponent<AudioSource>().mute = false;

            }
        } }

}
