/*
 * Spins an object around its Y axis each frame and can spawn copies of a coin object at its
 * position, one per delay, until amount coins exist. Each spawn briefly shrinks the object, plays
 * a pop sound if sound effects are on, and destroys the coin after DestroyTime. Later it pulses
 * PopCoin and can refresh a currency text. On a revive screen the spawning starts only when the
 * player's currency covers the revive price. While ShouldRepeat is set, a currency change seen in
 * Update can start it once more.
 */
using UnityEngine;
using System.Collections;

public class CoinRotation : MonoBehaviour {
    
    public bool IsReviveScreen;
    public float speed;
    public GameObject coin;
    public int amount;
    public float startTime;
    public float delay;
    public float DestroyTime;
    public bool stop;
    public bool StopAfterWhile;
    public bool ShouldRepeat;
    public CurrencyText currency;
    public bool UpdateText;
    public GameObject PopCoin;
    public AudioClip popSound;
    public float delayInSound =1;
    AudioSource Audio;
    int counter;
    int money;
    void OnEnable()
    {


         counter = 0;
         // Currency snapshot taken on enable; Update compares the live value against it to detect
         // a change.
         money = Game.instance._currencyManager.getCurrentCurrency;
       
        

        if (!IsReviveScreen)
        {
            Invoke("reward", startTime);
        }

        // Example: a multiplier of 2 and a base price of 50 need at least 100 currency before any
        // coins are spawned here.
        if (IsReviveScreen && Game.instance._currencyManager.getCurrentCurrency >= Game.instance.multiplierForRevive * Game.instance._currencyManager.singlePlayerRevivalBasePrice)
        {
            
            Invoke("reward", startTime);
        }

        if (StopAfterWhile)
        {
            // The stop delay grows with the square of amount: 5 coins stop the rotation after 25
            // seconds.
            Invoke("stopRotation", amount * amount);
        }

    }

    public void reward()
    {
        StartCoroutine(Generate());
        ShouldRepeat = false;
    }

    IEnumerator Generate()
    {
        while (counter < amount)
        {
            // The coin is first created at the parent's local position, then reparented and moved
            // onto this object's world position at unit scale.
            GameObject newCoin = Instantiate(coin, this.transform.parent.localPosition, this.transform.parent.transform.localRotation);
            newCoin.transform.parent = this.gameObject.transform.parent;
            newCoin.transform.position = this.gameObject.transform.position;
            newCoin.transform.localScale = new Vector3(1, 1, 1);
            if (Game.instance.GetComponent<AudioResources>().sfx)
            {

                Audio = GetComponent<AudioSource>();
                Audio.PlayOneShot(popSound);
            }
            StartCoroutine(LayCoins());

            Destroy(newCoin, DestroyTime);
            // Each coin schedules a delayed pulse on PopCoin and a text update, so the counter
            // appears to rise as coins land; PlaySound checks the sfx setting for its sound.
            Invoke("PlaySound", delayInSound);

            yield return new WaitForSeconds(delay);
            counter++;
        }
    }

    IEnumerator LayCoins()
    {

        LeanTween.scale(this.gameObject, new Vector3(0.8f, 0.8f, 0.8f), 0f);
        yield return new WaitForSeconds(0.15f);
        LeanTween.scale(this.gameObject, new Vector3(1, 1, 1), 0f);
        
    }

    void PlaySound()
    {
        StartCoroutine(EatCoins());
        if (Game.instance.GetComponent<AudioResources>().sfx)
        {
            GetComponent<AudioSource>().Play();
        }
    }

    IEnumerator EatCoins()
    {

        LeanTween.scale(PopCoin, new Vector3(1.2f, 1.2f, 1.2f), 0f);
        yield return new WaitForSeconds(0.1f);
        LeanTween.scale(PopCoin, new Vector3(1, 1, 1), 0f);
        if (UpdateText)
        { currency.updateText(); }
    }

    void Update()
    {
        if (stop == false)
        {
            transform.Rotate(new Vector3(0, speed * Time.deltaTime, 0));
        }

        if (money != Game.instance._currencyManager.getCurrentCurrency && ShouldRepeat)
        {
            // The flag is cleared before calling reward, so a currency change triggers at most one
            // extra run.
            ShouldRepeat = false;
            reward();
        }
    }

    void stopRotation()
    {
        stop = true;
        // Snapping to the identity rotation leaves the object facing its default way instead of at
        // the angle where spinning stopped.
        transform.rotation = Quaternion.identity;
    }




}
