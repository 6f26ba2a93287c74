/*
 * Holds portrait video clips and sprite arrays that are set in the Inspector; it has no behavior.
 */
using UnityEngine;
using UnityEngine.Video;

public class PortraitResources : MonoBehaviour
{
    public VideoClip[] animatedPortraits;
    public Sprite[] portraits;
    public Sprite[] bgPortraits;
    public Sprite[] speclistPortraits; //Adding for SP
}
