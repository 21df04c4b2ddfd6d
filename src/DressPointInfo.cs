/*
 * Rescales and repositions a clothing piece to fit a body size, using the size as an index into
 * per-size scale and offset arrays.
 */
using UnityEngine;

public class DressPointInfo : MonoBehaviour
{
    public float[] scaleListX;
    public float[] scaleListY;

    public float[] posXList;
    public float[] posYList;

    public bool isNeedChange = true;
    public void ChangeClothesToMatchBodySize(BodySize size)
    {
        if (this.isNeedChange == false)
        {
            return;
        }

        // Each array needs an entry at the index of every BodySize value passed in.
        Vector2 posTemp = new Vector2(scaleListX[(int)size], scaleListY[(int)size]);

        transform.localScale = posTemp;
        // Only objects whose name contains "shenti" or "kua" are moved, each from its own fixed
        // base position; all others keep their position.
        if (name.Contains("shenti") == true)
        {
            transform.localPosition = new Vector3(-43 + posXList[(int)size], -8 + posYList[(int)size]);
        }
        else if (name.Contains("kua") == true)
        {
            transform.localPosition = new Vector3(4 + posXList[(int)size], 37 + posYList[(int)size]);
        }
    }
}
