/*
 * Builds popups from template prefabs and parents them under popupContainer through DisplayPopup.
 * A text popup gets its message, a dismiss callback and a Success or Failure heading. The pause
 * popup is guarded by Game.instance.isPausePanelUp, so only one is created until that flag is
 * cleared; the settings and rules popups have no such guard.
 */
using UnityEngine;
using UnityEngine.Events;

public class PopupManager : MonoBehaviour
{
	public Transform popupContainer;
	public SimpleTextPopup simpleTextPopupTemplate;
	public Pause pauseTemplate;
	public TutorialPopUp rulesTemplate;

    public SimpleTextPopup getTextPopup(string text)
	{
		SimpleTextPopup popup = Instantiate(simpleTextPopupTemplate);
        popup.text = text;

		return popup;
	}

    public void DisplaySimpleTextPopup(string text, UnityEngine.Events.UnityAction callback, bool isWellDone)
	{
		SimpleTextPopup popup = getTextPopup(text);
		popup.onDismissed.AddListener(callback);
		if (isWellDone) {
			popup.wellDoneText.text = "Success";
		} else {
			popup.wellDoneText.text = "Failure";
		}
        // SendMessage reaches DisplayPopup on this GameObject, so the popup is reparented before
        // UpdateText runs.
        SendMessage("DisplayPopup", popup.transform);
        popup.UpdateText();
    }

	public void DisplayPause()
    {
        if(Game.instance.isPausePanelUp == true)
        {
            return;
        }
        Game.instance.isPausePanelUp = true;
        Pause popup = Instantiate(pauseTemplate);
        popup.PauseText.SetActive(true);
        popup.SettingsText.SetActive(false);
        DisplayPopup(popup.transform);
    }

    public void DisplaySettings()
    {

        Pause popup = Instantiate(pauseTemplate);
        popup.PauseText.SetActive(true);
        popup.SettingsText.SetActive(true);
        DisplayPopup(popup.transform);
    }

    public void DisplayRules()
    {
        TutorialPopUp popup = Instantiate(rulesTemplate);
        DisplayPopup(popup.transform);

    }

    public void DisplayPopup(Transform popup)
	{
		// Passing false for worldPositionStays keeps the popup's local layout values relative to
		// the container.
		popup.SetParent(popupContainer, false);
	}

}
