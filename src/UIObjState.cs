using UnityEngine;

public class UIObjState : MonoBehaviour
{
    public int state;

    /// <summary>
    /// Shows this object only for its own state.
    /// </summary>
    public void CheckState(int state)
    {
        gameObject.SetActive(state == this.state);
    }
}
