using UnityEngine;

/// <summary>
/// A pad of the PATTERNS game: it flashes on the Animate message and tells the game when pressed.
/// </summary>
public class SimonPad : MonoBehaviour
{
	public SimonGame game;
	public Vector3 flashScale = new Vector3 (1.2f, 1.2f, 1f);
	public float flashTime = 0.15f;

	void Animate ()
	{
		LeanTween.scale (gameObject, flashScale, flashTime).setOnComplete (Restore);
	}

	public void OnPressed ()
	{
		game.PadPressed (this);
	}

	void Restore ()
	{
		LeanTween.scale (gameObject, Vector3.one, flashTime);
	}
}
