/*
 * Shows the tutorial panel when ActivateTutorialNow is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialActivation : MonoBehaviour
{
  public GameObject tutorialPanel;

   public void ActivateTutorialNow()
    {
        tutorialPanel.SetActive(true);
    }

}
