/*
 * Sets the named integer parameter of the assigned Animator to 1.
 */
using UnityEngine;

public class AnimatorHelper : MonoBehaviour {
	
	public Animator _anim;

	void OnEnable()
	{

	}
	public void setInt(string name)
	{
		_anim.SetInteger(name , 1);
	}
}
