/*
 * Animates the loss of one energy bar each time LifeManager raises OnConsumed. It picks the bar
 * for the current life count, shrinks it to zero width with LeanTween, then hides it and fires
 * energyConsumedEvent, which by then carries the rules' EnergyConsumed handler. Local party mode
 * reads multiplayer lives and the Rules component; otherwise it reads single-player lives and
 * RulesSinglePlayer. Nothing happens while AdsManager.isAdUnlock is 1 or when no lives remain.
 */
using UnityEngine;
using UnityEngine.Events;

public class EnergyTween : MonoBehaviour {
    public float timeForTween = .2f;
    public LeanTweenType tweenType = LeanTweenType.easeOutExpo;
    public bool shouldDisable = true;
    public GameObject[] bars;
    /// <summary>
    /// Bar index shared by playTween and the onDone callback. It is the remaining life count minus
    /// one, so with 3 lives bars[2] is animated.
    /// </summary>
    int index;
    public UnityEvent energyConsumedEvent;
    public bool isLocalPartyMode = true;
    public AudioSource _soundEffcet;
    public ParticleSystem sparks;

    void OnEnable()
    {
        LifeManager.OnConsumed += onEnergyConsumed;
    }
    void OnDisable()
    {
        LifeManager.OnConsumed -= onEnergyConsumed;
    }
    void onEnergyConsumed()
    {
        if (AdsManager.isAdUnlock == 1)
            return;
        if (isLocalPartyMode)
        {
           if (Game.instance.lifeManager.getMPLives > 0)
           {
                index = Game.instance.lifeManager.getMPLives - 1;
                // Removed before it is added, so the listener is there once however many lives are
                // consumed.
                energyConsumedEvent.RemoveListener(Game.instance.GetComponent<Rules>().EnergyConsumed);
                energyConsumedEvent.AddListener(Game.instance.GetComponent<Rules>().EnergyConsumed);
                playTween();
           }
        }else
        {
            if (Game.instance.lifeManager.getSPLives > 0)
            {
                index = Game.instance.lifeManager.getSPLives - 1;
                energyConsumedEvent.RemoveListener(Game.instance.GetComponent<RulesSinglePlayer>().EnergyConsumed);
                energyConsumedEvent.AddListener(Game.instance.GetComponent<RulesSinglePlayer>().EnergyConsumed);
                playTween();
            }
        }
        
    }
    void Update()
    {
        
    }
    void playTween()
    {
        // The scale is reset to 1 so the shrink always starts from full width.
        bars[index].transform.localScale = new Vector3(1, 1, 1);
        playSound();
        if (bars[index].GetComponentInChildren<ParticleSystem>() != null)
            bars[index].GetComponentInChildren<ParticleSystem>().Play();
        LeanTween.scaleX(bars[index], 0, timeForTween).setEase(tweenType).setOnComplete(onDone);
    }
    void onDone()
    {
        if (bars[index].GetComponentInChildren<ParticleSystem>() != null)
            bars[index].GetComponentInChildren<ParticleSystem>().Stop();
        bars[index].gameObject.SetActive(false);
        // Invoked only after the bar is deactivated, so EnergyConsumed runs once the animation has
        // finished.
        energyConsumedEvent.Invoke();

    }
    void playSound()
    {
        // The sound is skipped when the AudioResources sfx setting is off.
        if (!Game.instance.GetComponent<AudioResources>().sfx)
            return;
        _soundEffcet.Play();
    }
}
