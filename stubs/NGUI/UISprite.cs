// Stand-in for NGUI's UISprite: the fill amount and the texture coordinate modes.
using UnityEngine;

public class UISprite : UIWidget
{
    public enum TexCoordsType
    {
        Normal,
        Special1,
    }

    private float mFillAmount = 1f;

    public float fillAmount
    {
        get { return mFillAmount; }
        set { mFillAmount = Mathf.Clamp01(value); }
    }
}
