/*
 * Closes the credits panel by deactivating its own GameObject.
 */
using UnityEngine;

public class CreditsPanel : MonoBehaviour {

    public void onBack()
    {
        gameObject.SetActive(false);
    }
}
