/*
 * Pause popup: enabling it sets the time scale to zero, and the resume, main-menu and quit
 * handlers each set it back to one before acting. Resume and quit raise the static disappear event
 * so the spawner can open a popup again. Resume then destroys the popup, while the main-menu
 * handler reloads the currently loaded scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class BackButtonPoup : MonoBehaviour
{

    public delegate void OnPopUp();
    public static event OnPopUp setIsDisappear;

    void OnEnable()
    {
        Time.timeScale = 0;
    }

    void Update()
    {
        
    }


    public void OnResume()
    {
        Time.timeScale = 1;

        if (setIsDisappear != null)
        {
            setIsDisappear();
        }
        onClose();

    }


    public void OnMainMainMenu()
    {
        Time.timeScale = 1;
        Game.instance.wasLastSP = 0;
        Game.instance.getLaunchState = 0;
        Application.LoadLevel(Application.loadedLevel);
    }

    public void OnQuit()
    {
        // Back Button
        Time.timeScale = 1;
        if (setIsDisappear != null)
        {
            setIsDisappear();
        }
        Game.instance.wasLastSP = 1;
        Application.Quit();
    }

    public void onClose()
    {
        Destroy(this.gameObject);
    }

}
