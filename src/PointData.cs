using UnityEngine;

/// <summary>
/// Marks a waypoint as claimed so that two pads never head for the same point.
/// </summary>
public class PointData : MonoBehaviour
{
    public bool isTaken;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
