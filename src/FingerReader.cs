/*
 * Drives one reader in multi-touch mode. While the game's multi-touch toggle is on, each press
 * reports one finger to targetCounter through AddFinger and each release withdraws it through
 * RemoveFinger, with the reader tinted and scaled as feedback.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class FingerReader : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{

    public GameObject targetCounter;
    private bool active = false;
    private bool isScaled=false;

    void Start()
    {

    }

    public void OnPointerDown(PointerEventData e)
    {
        if (Game.instance.isMultiTouchToggle)
        {
            // SendMessage calls _OnFingerOn on every component of this GameObject.
            SendMessage("_OnFingerOn");
        }
    }

    public void OnPointerUp(PointerEventData e)
    {
        if (Game.instance.isMultiTouchToggle)
        {
            SendMessage("_OnFingerOff");
        }
    }


    void _OnFingerOn()
    {
        GetComponent<Image>().color = Color.green;
        GetComponentInChildren<Image>().color = Color.green;
        targetCounter.SendMessage("AddFinger");
        // Shrinks to 90% over 0.2 s; the release handler scales it back to full size over 0.1 s.
        if (!isScaled)
            LeanTween.scale(gameObject, new Vector3(0.9f, 0.9f, 1f), 0.2f);

    }

    void _OnFingerOff()
    {
        GetComponent<Image>().color = Color.white;
        GetComponentInChildren<Image>().color = Color.white;
        targetCounter.SendMessage("RemoveFinger");
        isScaled = false;
        LeanTween.scale(gameObject, new Vector3(1f, 1f, 1f), 0.1f);

    }


}
