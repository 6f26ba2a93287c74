/*
 * Shrinks this hit box's height per call and snaps it back to full scale on reset.
 */
using UnityEngine;

public class SliderHitBoxMutate : MonoBehaviour {
    public bool isMutated;


    public void MutateHitBoxDown() {
        float scaleAmount = 0.1f;
        float time = 0.2f;

        // Targets the current height minus 0.1 over 0.2 s, e.g. 1 to 0.9.
        LeanTween.scaleY(this.gameObject, this.gameObject.GetComponent<RectTransform>().localScale.y - scaleAmount, time);

    }
    public void ResetMutation() {
        this.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
    }
}
