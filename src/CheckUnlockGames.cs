/*
 * On Start, hides every tick object and then shows the first getUnlockedMGCount of them in array
 * order; the count must not exceed tickArray.Length or indexing throws.
 */
using UnityEngine;

public class CheckUnlockGames : MonoBehaviour
{

    public GameObject[] tickArray;
    

    // Use this for initialization
    void Start()
    {
        setTickMarks();
    }

    void setTickMarks()
    {		
        for (int i = 0; i < tickArray.Length; i++)
        { 
            tickArray[i].SetActive(false);
        }
		Debug.Log ("Current Count" + Game.instance.getUnlockedMGCount);
        for (int i = 0; i < Game.instance.getUnlockedMGCount; i++)
        {
            tickArray[i].SetActive(true);
        }
    }
}
