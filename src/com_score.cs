using UnityEngine;

/// <summary>
/// Has no state or logic of its own.
/// </summary>
public class com_score : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
