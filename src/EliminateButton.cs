/*
 * Toggles a button between an eliminate state and a cancel state, with a Spanish label when the
 * language preference is 1 and English otherwise. Pressing it in the eliminate state switches to
 * cancel and asks each avatar helper to show its elimination panel. Pressing it in the cancel
 * state switches back and has each helper close its panel. Helpers report panels opening and
 * closing through setCountForActivePanels, which keeps a clamped count and shows cancel while any
 * panel is open.
 */
using UnityEngine;
using UnityEngine.UI;

public class EliminateButton : MonoBehaviour {

    public EliminateHelper[] eliminateAvatars;
	private bool isTapped;
    public Text _text;
    public Image buttonImage;
    public Color cancelColor;
    public Color eliminateColor;

    public int _currentActiveEliminatedPanel;

    public Image elemination_button;
    public Sprite cancel_image, skul_image;


	void OnEnable () {
        setEliminate();
	
	}
	
	public void setCountForActivePanels(int value)
    {
        // The count is clamped to 0..numberOfPlayers: with 4 players, 4 plus 1 stays 4 and 0 minus
        // 1 stays 0. Reaching 0 restores the eliminate state.
        _currentActiveEliminatedPanel += value;
        if (_currentActiveEliminatedPanel > Game.instance.numberOfPlayers)
        {
            _currentActiveEliminatedPanel = Game.instance.numberOfPlayers;
        }
        if (_currentActiveEliminatedPanel < 0)
        {
            _currentActiveEliminatedPanel = 0;
        }

        if (_currentActiveEliminatedPanel == 0)
        {
            setEliminate();
        }
        else if(_currentActiveEliminatedPanel > 0)
        {
          setCancel();
        }
    }
		 /// <summary>
		 /// isTapped mirrors the label: it is true while the button shows cancel.
		 /// </summary>
		 public void Eliminate() {
		  if (!isTapped)
			{
                setCancel();
                
				for (int i = 0; i < eliminateAvatars.Length; i++)
					eliminateAvatars[i].show();

			}
			else
			{
                setEliminate();
              
				for (int i = 0; i < eliminateAvatars.Length; i++)
					eliminateAvatars[i].onNo();


			}
		}

        public void CancelEliminate()
        {
            if (isTapped == true)
            {
                setEliminate();
                for (int i = 0; i < eliminateAvatars.Length; i++)
                    eliminateAvatars[i].onNo();
            }
        }

        void setEliminate()
        {
            isTapped = false;
            // Also zeroes the open-panel count, so enabling the button always starts from no open
            // panels.
            _currentActiveEliminatedPanel = 0;
            if (Game.instance.LanguagePreferenceUpdate == 1)
            {
                _text.text = "ELIMINAR";
            }
            else
            {
                _text.text = "ELIMINATE";
            }
            buttonImage.color = eliminateColor;
            _text.color = Color.white;
            elemination_button.color = Color.white;
            elemination_button.sprite = skul_image;

        }

        public void setCancel()
        {
            isTapped = true;
            if (Game.instance.LanguagePreferenceUpdate == 1)
            {
                _text.text = "CANCELAR";
            }
            else
            {
                _text.text = "CANCEL";
            }
            buttonImage.color = cancelColor;
            _text.color = Color.black;
            elemination_button.sprite = cancel_image;
            elemination_button.color = Color.black;


        }
    }
