/*
 * Only stores a public integer interval on its GameObject and has no behavior.
 */
using UnityEngine;

public class UIPanelDepthInterval : MonoBehaviour
{
    public int interval = 0;
}
