using UnityEngine;

public class Quit : MonoBehaviour
{

   	// Use this for initialization
	void Start () 
	{ }
	
	// Update is called once per frame
	void Update () 
	{
        // Escape also maps to the Android back button; Application.Quit has no effect in the
        // editor.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
	}
}
