/*
 * Shows only the direct child named after the language code, "es" on a Spanish system and "en"
 * otherwise, and hides every other child.
 */
using UnityEngine;

public class AppLanguage : MonoBehaviour
{
	void Start()
	{
		string lang = "en";
		
		if(UnityEngine.Application.systemLanguage == SystemLanguage.Spanish)
			lang = "es";
		
		foreach(Transform t in transform)
		{
			if(t == transform)
				continue;
			
			if(t.name.Equals(lang))
				t.gameObject.SetActive(true);
			else
				t.gameObject.SetActive(false);
		}
	}//Start()


	void Update()
	{

	}//Update()
}//class
