/*
 * Shows a live webcam feed as this object's main texture. Start lists the devices, shows BtnCamara
 * only when there are two or more, and starts device 0. ConmutaCamara stops the feed and steps
 * CualCam through 0 and 1: it mirrors the x scale on 1, restores the saved scale and rotation when
 * it wraps back to 0, then restarts the feed on the chosen device.
 */
using UnityEngine;

public class transparente : MonoBehaviour {
	private WebCamTexture webcamTexture;
	private WebCamDevice[] devices;
	public GameObject Fondo, BtnCamara;
	private int CualCam;
	public Quaternion baseRotation;
	private Vector3 Escala;
	
	public void ConmutaCamara () {
		ApagaCamara();
		CualCam++;
		if (CualCam==1){
			Vector3 posi;
			posi=transform.localScale;
			// Flipping the sign of x mirrors the image on the second device.
			posi.x=-posi.x;
			transform.localScale=posi;
		}
		if (CualCam==2){
			CualCam=0;
			transform.localScale = Escala;
			transform.rotation = baseRotation;
		}
		EnciendeCam();
	}

	public void Rota () {
		Quaternion rot = Quaternion.Euler(0, 0, 90);
		Matrix4x4 m = Matrix4x4.TRS(Vector3.zero, rot, Vector3.one);
		GetComponent<Renderer>().material.SetMatrix("_TextureRotation", m);
	}

	public void ApagaCamara () {
		if (webcamTexture.isPlaying){
			print("Camara apagada");
			webcamTexture.Stop();
		}
	}

	void EnciendeCam () {
		if (devices.Length > 0){
			webcamTexture.deviceName = devices[CualCam].name;
			print(devices[CualCam].name);
			if (!webcamTexture.isPlaying){
				webcamTexture.Play();
			}
			Renderer rendr = GetComponent<Renderer>();
			rendr.material.mainTexture = webcamTexture;
		}
	}
	
	// Use this for initialization
	void Start () {
		webcamTexture = new WebCamTexture();
		devices = WebCamTexture.devices;
		baseRotation = transform.rotation;
		Escala = transform.localScale;
		CualCam=0;
		// Switching is offered only when a second device exists, since ConmutaCamara uses index 1.
		if (devices.Length>1){
			BtnCamara.SetActive(true);
		}else{
			BtnCamara.SetActive(false);
		}
		if (devices.Length > 0){
			EnciendeCam();
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
}
