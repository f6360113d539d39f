using LuaFramework;
using UnityEngine;

/// <summary>
/// Has no behaviour of its own beyond what Base provides.
/// </summary>
public class Manager : Base, IManager {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
