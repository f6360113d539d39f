// Stand-in for NGUI's UIDrawCall: only the render queue it draws with.
public class UIDrawCall
{
    public int renderQueue;
}
