// Stand-in for NGUI's UITexture: the UV rectangle it shows.
using UnityEngine;

public class UITexture : UIWidget
{
    public Rect uvRect = new Rect(0f, 0f, 1f, 1f);
}
