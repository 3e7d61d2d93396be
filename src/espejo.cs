using UnityEngine;

public class espejo : MonoBehaviour
{
    static private Texture2D RenderedTexture;
    public Material Mat;
    /* Start is called before the first frame update*/
    void Start()
    {
        RenderedTexture = new Texture2D(400,300);
        Mat.mainTexture = RenderedTexture;
    }

    // Update is called once per frame
    void Update()
    {}

    void OnPostRender()
    {

        RenderedTexture.ReadPixels(new Rect(0, 0,  400, 300), 0, 0);
        RenderedTexture.Apply();
    }
}
