/*
 * Plays a coin-collect pulse when the static click event on CoinsAnimationFromAds fires. While
 * enabled it subscribes and makes sure an AudioSource exists, and it removes both when disabled.
 * Each trigger plays the purchase clip if sound effects are on. It then repeatedly starts a short
 * coroutine that enlarges the object, waits, restores it and beeps, stopping after three pulses.
 */
using UnityEngine;

public class CoinBroadcastListener : MonoBehaviour
{
   
    public AudioClip beep;
    public AudioClip Purchase;
    int counter;
    

    void OnEnable()
    {
        CoinsAnimationFromAds.OnClicked += new CoinsAnimationFromAds.ClickAction(CoinAnimation);

        if (this.gameObject.GetComponent<AudioSource>() == null)
        {
            this.gameObject.AddComponent<AudioSource>();
        }
    }

    void OnDisable()
    {
        CoinsAnimationFromAds.OnClicked -= new CoinsAnimationFromAds.ClickAction(CoinAnimation);
        if (this.gameObject.GetComponent<AudioSource>() != null)
        {
            Destroy(this.gameObject.GetComponent<AudioSource>());
        }
    }
    void Start()
    {
    }

    public void CoinAnimation()
    {
        if (Game.instance.GetComponent<AudioResources>().sfx)
        {
            Purchase_sound();
        }

        counter = 0;
        // The first pulse comes after 1 s, then one every 0.17 s. With counter reset to 0, the
        // calls at 1.00, 1.17 and 1.34 s each count up after their 0.11 s wait, so the call at
        // 1.51 s finds counter 3 and cancels the repeat.
        InvokeRepeating("Eat", 1f, 0.17f);
    }

    void Eat()
    {
        try
        {
            StartCoroutine(EatCoins());
        }
        catch { CancelInvoke("Eat"); }
    }

    System.Collections.IEnumerator EatCoins()
    {

        if (counter < 3)
        {

            LeanTween.scale(this.gameObject, new Vector3(1.17f, 1.17f, 1.17f), 0f);
            yield return new WaitForSeconds(0.11f);
            LeanTween.scale(this.gameObject, new Vector3(1, 1, 1), 0f);
            if (Game.instance.GetComponent<AudioResources>().sfx)
            {
                beepSound();
            }
            counter++;
        }
        else
            CancelInvoke("Eat");
    }


    void beepSound()
    {
        this.GetComponent<AudioSource>().PlayOneShot(beep);
    }

    void Purchase_sound()
    {
        this.GetComponent<AudioSource>().PlayOneShot(Purchase);
    }
}
