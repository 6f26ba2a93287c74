using UnityEngine;

public class OurGamesPanel : MonoBehaviour
{
    public string FalconValleyAndroid;
    public string FalconValleyiOS;
	// Use this for initialization
	void Start ()
    {
        
	}

    public void onBack()
    {
        this.gameObject.SetActive(false);
    }
   
    public void FalconValley()
    {
#if UNITY_ANDROID
        Application.OpenURL(FalconValleyAndroid);
#endif
#if UNITY_IOS
        Application.OpenURL(FalconValleyiOS);
#endif
    }

    public void HopHopAway()
    {
    }
}
