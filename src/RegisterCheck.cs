/*
 * On Android only, runs the Java service connection once at Start.
 */
using UnityEngine;

public class RegisterCheck : MonoBehaviour {

	void Start () {
        if (Application.platform == RuntimePlatform.Android)
        {
            RegisterGame.RestartSerVice();
        }
	}
	
	void Update () {
	
	}

}
