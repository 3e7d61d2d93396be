using UnityEngine;

public class entrachat : MonoBehaviour
{
    public UnityEngine.GameObject Chat;
    public UnityEngine.GameObject Panel;
    public UnityEngine.GameObject Loading;
    public UnityEngine.UI.InputField nick;
    public void BtnEntraChat()
    {

        PlayerPrefs.SetString("nombre", nick.text);
        Chat.SetActive(true);
        Panel.SetActive(false);
        Loading.SetActive(true);
    }
    // Start is called before the first frame update
    void Start()
    {
        if (PlayerPrefs.HasKey("nombre"))
            nick.text = PlayerPrefs.GetString("nombre");
        else
        {
            
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
