/*
 * On enable, hides the launch manager's texts if their panel is showing, then always refreshes its
 * detail texts.
 */
using UnityEngine;

public class HideGameTexts : MonoBehaviour
{
    public GameLaunchManager glm;

	void OnEnable ()
    {
        if(glm.parentTextsPanel.activeSelf)
        {
            glm.HideTexts();
        }
        glm.SetDetailTexts();
    }
}
