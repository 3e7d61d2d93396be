using UnityEngine;

public class PlayV4VCAdButton : GUITextureButton
{
	
	private GUITexture buttonGUITexture;	// buttonGUITexture --> GUITexture that is attached to a game object.
                                            // pressedButtonTexture --> Alternate texture, assigned either through a Pressed color or alternateTexture.
                                            // normalButtonTexture --> Either a texture or color the normally appears on the button GUITexture.
	
	public int rewardCoinAmount = 95;		// The amount of coins awarded to the user after watching the ad.
    public string zoneID; //PRODUCCION
    public GameObject InfoPuntos;           // Mensaje de puntos
    public AudioClip Cash;
    private float Tmsg = 0;
    
   
    public override void Start()
    {
        InfoPuntos.SetActive(false);
    }

 void Update(){
        // Hides the reward message 5 seconds after it appears; Tmsg 0 means no message is showing.
        if (Tmsg > 0)
            if (Time.time - Tmsg > 5)
            {
                Tmsg = 0;
                InfoPuntos.SetActive(false);
            }
    }
    public override void PerformButtonPressLogic()
    {
            Debug.Log("Boton pulsado");
        // The ad is shown only when ready; the coins come through the callback passed to ShowAd,
        // not here.
        if (UnityAdsHelper.IsReady())
            UnityAdsHelper.ShowAd(zoneID,RewardUserAndUpdateCooldownTime); 
        
    }
	
	private void RewardUserAndUpdateCooldownTime()
	{
		Debug.Log("Granting the user a reward...");
        // A missing "puntos" key reads as 0, so the first reward stores 95.
        int c = PlayerPrefs.GetInt("puntos");       // Otorgar los puntos
        c += rewardCoinAmount;
        PlayerPrefs.SetInt("puntos", c);
        InfoPuntos.SetActive(true);
        GetComponent<AudioSource>().PlayOneShot(Cash);
        Tmsg = Time.time;
        Debug.Log (string.Format ("User was rewarded. Next rewarded ad is available in {0} seconds.", rewardCoinAmount));
	}
}
