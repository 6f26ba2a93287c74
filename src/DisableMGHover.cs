/*
 * Switches a hover look on and off: disableMGHover hides this object's Image, the mutation object
 * and both light objects, while enableMGHover restores only the Image and the lights. The mutation
 * object comes back solely through enableMutationObjects.
 */
using UnityEngine;
using UnityEngine.UI;

public class DisableMGHover : MonoBehaviour
{

    public GameObject mutationObject;
    public GameObject GameLights;
    public GameObject GameLightsUp;

    public void disableMGHover()
    {
        GetComponent<Image>().enabled = false;
        mutationObject.SetActive(false);
        GameLights.SetActive(false);
        GameLightsUp.SetActive(false);
    }

    public void enableMGHover()
    {
        GetComponent<Image>().enabled = true;
        GameLights.SetActive(true);
        GameLightsUp.SetActive(true);
    }

    public void enableMutationObjects()
    {
        mutationObject.SetActive(true);
    }
}
