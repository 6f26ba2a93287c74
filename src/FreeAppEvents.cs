using Kochava;
using UnityEngine;

public class FreeAppEvents : MonoBehaviour
{
    // Use this for initialization
    void Start ()
	{

        // Consent handling is configured and the handler registered before GameStart is sent.
        Tracker.Config.SetIntelligentConsentManagement(true);
       
        Tracker.SetConsentStatusChangeHandler(MyConsentStatusChangeHandler);

        Tracker.SendEvent ("GameStart");
    }

    public void MyConsentStatusChangeHandler()
    {
        Debug.Log("Consent Status Changed");
    }
		
	// Update is called once per frame
	void Update ()
	{		
	}
}
