/*
 * Passes one state index to each UIObjState in the list, in list order, by calling CheckState.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIMultiState : MonoBehaviour
{
    public List<UIObjState> states;

    public void SwitchState(int state)
    {
        // A null or empty list makes the call a no-op.
        if (states == null) return;
        if (states.Count <= 0) return;
        for (int i = 0; i < states.Count; i++)
        {
            states[i].CheckState(state);
        }
    }
}
