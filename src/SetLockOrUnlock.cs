/*
 * Shows the unlock sprite on this object's Image when the unlock state matching its flag holds,
 * checking on each enable or when SetUnlockIcon is called. Only the first matching branch applies,
 * and nothing here sets the sprite back to a locked one.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetLockOrUnlock : MonoBehaviour
{

   public bool isAdsRemove;
    public bool isSelectMg;
    public bool isFullGame;
    public bool isMore;
    public Sprite unlock;

    private void OnEnable()
    {
        setLocks();
    }

    private void OnDisable()
    {
          
    }

    void setLocks()
    {
        if(isAdsRemove && AdsManager.isAdUnlock == 1)
        {
            GetComponent<Image>().sprite = unlock;
        }else if(isSelectMg && Game.instance.getUnlockedMGSelectButton == 1)
        {
            GetComponent<Image>().sprite = unlock;
        }
        else if (isFullGame && Game.instance.getUnlockedMGCount == 16 && Game.instance.getUnlockedMGSelectButton ==1 && AdsManager.isAdUnlock == 1)
        {
            GetComponent<Image>().sprite = unlock;
            Debug.Log("Revived");
        }
        else if(isMore && AdsManager.isAdUnlock ==1 && Game.instance.getUnlockedMGSelectButton ==1)
        {
            GetComponent<Image>().sprite = unlock;
        }
    }

    public void SetUnlockIcon()
    {
        setLocks();
    }
}
