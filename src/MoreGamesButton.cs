using UnityEngine;

public class MoreGamesButton : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
	
	}

	// Update is called once per frame
	void Update ()
    {
        // Checked every frame. Deactivating at a count of 16 also stops these checks.
        if(Game.instance.getUnlockedMGCount == 16)
        {
            this.gameObject.SetActive(false);
        }
	}
}
