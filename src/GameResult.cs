/*
 * Fills the end-of-match screen from Game.instance. It picks the win or lose panel, appends the
 * outcome to the analytics event string and sends it, names the main and secondary alien, plays
 * the matching clip, and grants the multiplayer currency reward. OnPlayNext clears the launch
 * state and passes control back to Game.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameResult : MonoBehaviour
{
    [Header("Alien win fields")]
    public Text alienIdentity;
    public Text secondaryAlienIdentity;
    public GameObject secondaryAlienTitle;
    public AudioClip alienWinsSound;

    [Header("Human win fields")]   
    public AudioClip humanWinsSound;

    public GameObject winPanel;
    public GameObject losePanel;

    public AudioSource SoundSource;

    public void LinkWithData()
    {
        if (Game.instance.humansWin)
        {
            winPanel.SetActive(true);
            losePanel.SetActive(false);
            // The outcome is appended to the shared event string before it is sent, so the event
            // carries whatever GAManager already accumulated.
            GAManager.EventString += ":HumanWins";
            GAManager.SendDesignEvent(GAManager.EventString);
        }
        else
        {
            GAManager.EventString += ":AlienWins";
            GAManager.SendDesignEvent(GAManager.EventString);
            winPanel.SetActive(false);
            losePanel.SetActive(true);

            //if num of players < 5 or the secondary alien is dead
            if (Game.instance.numberOfPlayers < 5)
            {
                secondaryAlienTitle.SetActive(false);
                secondaryAlienIdentity.gameObject.SetActive(false);
            }
            else if (Game.instance.currentSecondaryAlien != null && !Game.instance.currentSecondaryAlien.isAlive)
            {
                secondaryAlienTitle.SetActive(false);
            }
        }

        int deadCharacters = 0;

        foreach(Character character in Game.instance.characters)
        {
            if(!character.isAlive)
            {
                deadCharacters++;
            }
        }

        // currentAlien is read without a null check, so it must be set before this screen is
        // linked.
        alienIdentity.text = Game.instance.currentAlien.playerName;

        if (Game.instance.currentSecondaryAlien != null)
        {
            secondaryAlienIdentity.text = Game.instance.currentSecondaryAlien.playerName;
        }
        else
        {
            // "N/A" is shown when there is no secondary alien.
            secondaryAlienIdentity.text = "N/A";
        }

        if(!Game.instance.humansWin)
        {
            SoundSource.clip = alienWinsSound;
        }
        else
        {
            SoundSource.clip = humanWinsSound;
        }

        SoundSource.Play();

        // The reward is added each time LinkWithData runs.
        Game.instance._currencyManager.addToCurrency(Game.instance._currencyManager.multiPlayerCurrencyReward);
    }

    public void OnPlayNext()
    {
        Game.instance.getLaunchState = 0;
        Game.instance.SendMessage("OnPlayNext");
    }
}
