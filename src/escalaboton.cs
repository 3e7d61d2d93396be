using UnityEngine;

public class escalaboton : MonoBehaviour
{
    private float scrfactor = 1f;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
       
    }

}
