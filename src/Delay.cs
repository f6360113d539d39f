/*
 * Deactivates its own GameObject and children on Start, then reactivates them after delayTime
 * seconds through Invoke.
 */
using UnityEngine;

public class Delay : MonoBehaviour {

    public float delayTime = 1.0f;
	// Use this for initialization
	void Start () {
        this.gameObject.SetActiveRecursively(false);
        Invoke("DelayFunc", delayTime);
	}

    void DelayFunc()
    {
        this.gameObject.SetActiveRecursively(true);
    }
}
