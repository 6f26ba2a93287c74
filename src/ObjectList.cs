/*
 * Turns every GameObject in the objects array on or off together, for use from UI events.
 */
using UnityEngine;

public class ObjectList : MonoBehaviour
{
    public GameObject[] objects;

    public void ActivateAll()
    {
        SetActiveAll(true);
    }

    public void DeactivateAll()
    {
        SetActiveAll(false);
    }

    public void SetActiveAll(bool active)
    {
        foreach (var obj in objects)
            obj.SetActive(active);
    }
}
