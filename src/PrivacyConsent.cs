/*
 * Shows a consent popup at most once while its stored flag stays set. Start reads a PlayerPrefs
 * flag and, only when it is unset, shows the popup and sets the flag.
 */
using UnityEngine;

public class PrivacyConsent : MNFeaturePreview
{
    /// <summary>
    /// PlayerPrefs key that stores the HasShownConsent value.
    /// </summary>
    static string Has_Shown_Consent = "Has_Shown_Consent";
  
    // Use this for initialization
    void Start () {
        if(HasShownConsent == 0)
        {
            ShowPopup();
        }
	}

    void ShowPopup()
    {
            MNPopup popup = new MNPopup("Important Notice", "Hybrid Humans does not personally collect or store your private data but use some services which do for better delivery of advertisement. By playing this game you give your consent to our End User Licence Agreement and to the use of your data to deliver more relevant advertising. For more information on how we use your data, please refer to our privacy policy.");

            popup.AddAction("Privacy Policy", delegate {
                Application.OpenURL("http://brivirio.example/privacy-policy/"); });
                
                

            popup.AddAction("OK", delegate {
                Debug.Log("action 2 action callback");
            });

            popup.AddDismissListener(delegate {
                Debug.Log("dismiss listener");
            });

            popup.Show();
      
        // The flag is set as soon as the popup is shown, not when OK is pressed, so closing it any
        // way still counts as shown.
        HasShownConsent = 1;
            

    }

	
	// Update is called once per frame
	void Update () {
	
	}
    
    public static int HasShownConsent
    {
        set
        {
            PlayerPrefs.SetInt(Has_Shown_Consent, value);
        }
        get
        {
            // GetInt returns 0 for a key that was never set, which Start treats as not yet shown.
            return PlayerPrefs.GetInt(Has_Shown_Consent);
        }
    }
}
