/*
 * Raises the MouseUp event when a mouse press on this object's collider is released.
 */
using UnityEngine;

public class MessageOnMouseUp : MonoBehaviour
{
	public UnityEngine.Events.UnityEvent MouseUp;
	void OnMouseUp()
	{
		MouseUp.Invoke();
	}
}
