/*
 * Pressing A copies a 74 by 62 pixel block from source's top mip level, starting at corner (0,0),
 * into destination at (0,0). It then shows destination in rawImage.
 */
using Spine.Unity;
using UnityEngine;

public class TestCopy: MonoBehaviour
{
    public UnityEngine.UI.RawImage rawImage;
    public Texture2D source;
    public Texture2D destination;
    public int x;
    public int y;
    public int dstx;
    public int dsty;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.A))
        {
            Graphics.CopyTexture(source, 0, 0, 0, 0, 74, 62,destination,0,0,0,0);
            rawImage.texture = destination;
        }
    }
}
