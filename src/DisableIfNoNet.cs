/*
 * Greys out and disables a button, plus extra images and texts, when ConnectivityChecker reports
 * no valid connection and Game.instance.shouldDisableWatchAd is set. setValues runs on each
 * enable, and then from Update every timeToRecheck seconds for as long as that flag stays true.
 * Finding a connection restores normalColor, makes the button interactable and clears the flag,
 * which also ends the polling.
 */
using UnityEngine;
using UnityEngine.UI;

public class DisableIfNoNet : MonoBehaviour
{

    public Button button;
    public float timeToRecheck = 2;
    /// <summary>
    /// Time of the last recheck; it starts at 0, so the first poll comes once Time.time reaches
    /// timeToRecheck, e.g. at 2, 4 and 6 s with the default of 2.
    /// </summary>
    float _elaspsedTime;
    bool isAvailable;
    public Color normalColor;
    public Color DisabledColor;
    public Image[] otherComponentsImage;
    public Text[] otherComponentsText;
    // Use this for initialization
    void OnEnable()
    {
        setValues();
    }

    // Update is called once per frame
    void Update()
    {
        if (Time.time >= _elaspsedTime + timeToRecheck)
        {
            _elaspsedTime = Time.time;
            if (Game.instance.shouldDisableWatchAd)
            {
                setValues();
            }
        }
    }

    public void setValues()
    {

        isAvailable = ConnectivityChecker.HasValidConnection();
        Debug.Log("Agya" + isAvailable);
        if (isAvailable)
        {
            button.interactable = isAvailable;
            button.GetComponent<Image>().color = normalColor;
            Game.instance.shouldDisableWatchAd = false;
            for (int i = 0; i < otherComponentsImage.Length; i++)
            {
                otherComponentsImage[i].color = normalColor;
            }
            for (int i = 0; i < otherComponentsText.Length; i++)
            {
                otherComponentsText[i].color = normalColor;
            }
        }
        else if(!isAvailable && Game.instance.shouldDisableWatchAd)
        {
            button.interactable = isAvailable;
            button.GetComponent<Image>().color = DisabledColor;
            for (int i = 0; i < otherComponentsImage.Length; i++)
            {
                otherComponentsImage[i].color = DisabledColor;
            }
            for (int i = 0; i < otherComponentsText.Length; i++)
            {
                otherComponentsText[i].color = DisabledColor;
            }
        }   
    }
}
