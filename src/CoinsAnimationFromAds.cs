/*
 * Holds the static click event that coin listeners such as CoinBroadcastListener subscribe to. The
 * static CoinsAnim and the VideoCoins instance method both raise it; VideoCoins does so only while
 * the game's first-time-video value is 0. Either raise is skipped when nothing is subscribed.
 */
using UnityEngine;

public class CoinsAnimationFromAds : MonoBehaviour
{
    public static bool Ads_showed = true;

    public delegate void ClickAction();
    public static event ClickAction OnClicked;

    void Start()
    {
    }

    public static void CoinsAnim() // this is to  run coins from resourceshop
    {
        CoinsAnim_By_Ads();
    }

    static void CoinsAnim_By_Video()
    {
        if (OnClicked != null)
        {
            OnClicked();
        }
    }

    static void CoinsAnim_By_Ads()
    {
        if (OnClicked != null)
        {
            OnClicked();
        }
    }

    public void VideoCoins()
    {
        if (Game.instance.getFirstTimeVideo == 0)
        {
            CoinsAnim_By_Video();
        }
    }



}
