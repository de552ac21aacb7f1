using UnityEngine;

/// <summary>
/// Uses the base panel behaviour only.
/// </summary>
public class InstructionScreenPanel : GenericPanel {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
