/*
 * Sets the placeholder of one player's name field when it is enabled: on first launch, a prompt in
 * the chosen language; otherwise, the name already stored for this ID.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerNameEntity : MonoBehaviour
{
    public Text _text;
    public InputField _inputField;
    public int ID;
    public bool isActive;

    void OnEnable()
    {
        setValues();
 
    }

    public void setValues()
    {
        if (!(Rules.isSecondLaunch))
        {
            // Only language values 0 and 1 have a prompt; any other value leaves the placeholder
            // as it was.
            if (Game.instance.LanguagePreferenceUpdate == 0)
                _inputField.placeholder.GetComponent<Text>().text = "ENTER NAME";
            else if (Game.instance.LanguagePreferenceUpdate == 1)
                _inputField.placeholder.GetComponent<Text>().text = "COLOQUE O SEU NOME";
        }
        else
        {
            _inputField.placeholder.GetComponent<Text>().text = Game.instance.getPlayerName(ID);
        }
    }
    void Update()
    {

    }
}
