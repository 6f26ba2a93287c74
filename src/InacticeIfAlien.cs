using UnityEngine;

/// <summary>
/// Has no behaviour; both callbacks are empty.
/// </summary>
public class InacticeIfAlien : MonoBehaviour {


	void OnEnable()
{	
}
	// Update is called once per frame
	void Update () {
	
}
}
