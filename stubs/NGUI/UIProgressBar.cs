// Stand-in for NGUI's UIProgressBar: the base type UISlider is registered with in Lua.
public class UIProgressBar : UnityEngine.MonoBehaviour
{
}
