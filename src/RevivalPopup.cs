/*
 * Offers a paid revival. The price is the game's revive multiplier times the base revival price,
 * so 2 × 50 shows " = 100". Yes hands off to the single-player script only when the player's coins
 * reach that price; no declines and closes the popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class RevivalPopup : MonoBehaviour {
    public AudioSource NotEnoughCoins;
    public Text PriceText;
    public shakeScript ShakeCoin;
	// Use this for initialization
	void Start () {
        PriceText.text = " = " + (Game.instance.multiplierForRevive * Game.instance._currencyManager.singlePlayerRevivalBasePrice).ToString();
	}
	
	// Update is called once per frame
	void Update () {
	
	}


    public void onYes()
    {
        // Checks the same product shown in the label. On a shortfall it plays a sound if effects
        // are on, shakes the coin, and leaves the popup open.
        if (Game.instance._currencyManager.getCurrentCurrency >= (Game.instance.multiplierForRevive * Game.instance._currencyManager.singlePlayerRevivalBasePrice))
        {
            Game.instance.singlePlayerScript.onRevivalYes();
            Destroy(this.gameObject);
        }
        else
        {
            if (Game.instance.GetComponent<AudioResources>().sfx)
                NotEnoughCoins.Play();
            ShakeCoin.ShakeIt();
        }
    }

    public void onNo()
    {
        Game.instance.singlePlayerScript.onRevivalNo();
        Destroy(this.gameObject);
    }

	public void destroyThis ()
	{
		Destroy(this.gameObject);
	}

}
