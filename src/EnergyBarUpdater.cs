/*
 * Shows one bar object per remaining life, reading single-player or multiplayer lives from
 * Game.instance.lifeManager according to isSinglePlayer. The display refreshes on enable and on
 * each LifeManager.OnAdded event.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnergyBarUpdater : MonoBehaviour
{
    public GameObject[] bars;
    int lives;
    public bool isSinglePlayer;


    private void OnEnable()
    {
        // Subscribed before the first refresh, which may switch this object off, and removed in
        // OnDisable, so a disabled bar gets no updates.
        LifeManager.OnAdded += updateEnergyUI;
        updateEnergyUI();


    }
    private void OnDisable()
    {
        LifeManager.OnAdded -= updateEnergyUI;
    }

    void updateEnergyUI()
    {
        // When AdsManager.isAdUnlock is 1 and bars is not empty, this object is switched off and
        // no bars are refreshed; OnDisable then drops the subscription. With an empty bars array
        // it just returns.
        if (AdsManager.isAdUnlock == 1)
        {
            for (int i = 0; i < bars.Length; i++)
            {
                if(gameObject != null)
                {
                    gameObject.SetActive(false);
                }
            }

            return;
        }

        if (isSinglePlayer)
        {
            lives = Game.instance.lifeManager.getSPLives;
        }
        else
        {
            lives = Game.instance.lifeManager.getMPLives;
        }


        for (int i = 0; i < bars.Length; i++)
        {
            bars[i].SetActive(false);
        }
       
        // Bars are lit from index 0 upward, e.g. 3 lives shows bars 0 to 2; a lives value above
        // bars.Length throws on indexing.
        for (int i = 0; i < lives; i++)
        {
            bars[i].SetActive(true);
            bars[i].transform.localScale = new Vector3(1, 1, 1);
        }
    }
}
