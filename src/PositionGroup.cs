/*
 * A layout slot that marks itself taken when its position is fetched.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
public class PositionGroup : MonoBehaviour {
	public bool isAvailable = true;
	public RectTransform getPosition(){
		isAvailable = false;
		return GetComponent<RectTransform> ();
	}
}
