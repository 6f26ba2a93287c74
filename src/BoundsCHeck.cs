using UnityEngine;

public class BoundsCHeck : MonoBehaviour
{
	public SpriteRenderer sp1;
	public SpriteRenderer sp2;

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		Bounds s1 = sp1.bounds;
		Bounds s2 = sp2.bounds;
		// Logs every frame in which the two sprites' bounds overlap.
		if(s1.Intersects(s2))
        {
			Debug.Log ("Kiss");
        }
	}
}
