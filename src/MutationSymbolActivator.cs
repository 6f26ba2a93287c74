/*
 * On enable, shows mutationImage only while the difficulty manager reports a mutated game, and
 * hides it otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class MutationSymbolActivator : MonoBehaviour 
{
	public Image mutationImage;
	// Use this for initialization
	void OnEnable () 
	{
		mutationImage.enabled = false;
		if (Game.instance._difficultyManager.isMutated)
		{
			mutationImage.enabled = true;
		}
	}
}
