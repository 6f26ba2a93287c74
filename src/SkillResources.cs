/*
 * Holds the general icon and the per-skill icon transforms, which are set in the Inspector.
 */
using UnityEngine;

public class SkillResources : MonoBehaviour {

	public Transform generalIcon;
	public Transform[] skillIcons;
}
