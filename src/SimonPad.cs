using UnityEngine;

/// <summary>
/// A pad of the PATTERNS game: it flashes on the Animate message.
/// </summary>
public class SimonPad : MonoBehaviour
{
	public Vector3 flashScale = new Vector3 (1.2f, 1.2f, 1f);
	public float flashTime = 0.15f;

	void Animate ()
	{
		LeanTween.scale (gameObject, flashScale, flashTime).setOnComplete (Restore);
	}

	void Restore ()
	{
		LeanTween.scale (gameObject, Vector3.one, flashTime);
	}
}
