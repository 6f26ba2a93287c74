/*
 * Stops time while any listed game object is active in the hierarchy and restores normal speed
 * otherwise; the time scale changes only when CheckIfPlayingGame is called.
 */
using UnityEngine;

public class TimeScaleController : MonoBehaviour {

    public GameObject[] games;
    bool Playing;

	void Start () {
	    
	}

	public void CheckIfPlayingGame () {

	    Playing = false;
        for(int i =0 ; i< games.Length; i++ ){
            if(games[i].activeInHierarchy){
                Playing = true;
            }
        }

        if(Playing){
            Game.instance.setTimeScale(0);
        }else{
            Game.instance.setTimeScale(1);
        }
	}
}
