/*
 * Routes OnChangedPlayer, OnCycledPlayers and updateUI into one UpdateData call, and requires a
 * Game component on the same object.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent (typeof(Game))]
public class SimpleHUDUpdater : MonoBehaviour
{  

	void UpdateData()
	{
       
    }

    void OnChangedPlayer()
	{

		UpdateData();
    }

	void OnCycledPlayers()
	{

		UpdateData();
	}


	public void updateUI()
    {
		UpdateData();
    }
}
