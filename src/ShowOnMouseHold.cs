/*
 * Shows the target object only while the mouse button is held down on this object.
 */
using UnityEngine;

public class ShowOnMouseHold : MonoBehaviour
{
   
    public GameObject targetObejct;
    
    public void OnMouseDown(){
        targetObejct.SetActive(true);
    }

    public void OnMouseUp(){
        targetObejct.SetActive(false);
    }

}
