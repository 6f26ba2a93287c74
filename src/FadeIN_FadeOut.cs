/*
 * Fades a Text or an Image, chosen by is_Text, to targetColor after an initial delay, then keeps
 * fading again with a pause between passes. Each pass swaps targetColor and orignalColor. The
 * colors configured on enable are remembered and written back on disable.
 */
using UnityEngine;
using System.Collections.Generic;

using System.Collections;
using UnityEngine.UI;

public class FadeIN_FadeOut : MonoBehaviour
{

    public Text TargetText;
    public Image TargetImage;
    public bool IsRepeating;
    public float delay;
    public float delayInBetween;
    public bool is_Text=true;
    public  bool isFading;
    public Color orignalColor;



    public Color targetColor = new Color(1, 1, 1, 0);
    public float animationTime = 1;
    public bool StartOnEnable = true;

    private Color Temp_targetColor ;
    private Color Temp_orignalColor ;
    private bool firstorder;
    private Color AlwaysTargetColor;
    private Color AlwaysOriginalColor;


    void OnEnable()
    {

        if (StartOnEnable)
        {
            playTween();
           
           
        }
       setBasic();

    }

    void OnDisable()
    {
        getBasic();
    }

    void setBasic()
    {
        AlwaysTargetColor = targetColor;
        AlwaysOriginalColor = orignalColor;
    }
    void getBasic()
    {
        targetColor = AlwaysTargetColor;
        orignalColor = AlwaysOriginalColor;
    }

    void playTween()
    {
        // These copies are the fixed pair that the repeat logic switches between, since the public
        // fields change after each pass.
        Temp_targetColor = targetColor;
        Temp_orignalColor = orignalColor;
        if (isFading)
        {
            StartCoroutine(Fade_IN());
        }
    }

    IEnumerator Fade_IN()
    {
        Color originalColor;

        if (is_Text)
        {
            originalColor = TargetText.color;
        }
        else
        {
            originalColor = TargetImage.color;
        }
        // The delay is applied on every pass because each pass restarts this coroutine. Passes are
        // therefore separated by delayInBetween plus delay.
        yield return new WaitForSeconds(delay);
        float time = 0;
        while (time < animationTime)
        {
            if (is_Text)
            {
                // Lerps from the color at the start of the pass, not from orignalColor.
                TargetText.color = Color.Lerp(originalColor, targetColor, time / animationTime);
            }
            else
            {
                TargetImage.color = Color.Lerp(originalColor, targetColor, time / animationTime);
            }
            yield return null;
            time += Time.deltaTime;
        }
        if (is_Text)
        {
            TargetText.color = targetColor;
        }
        else
        {
            TargetImage.color = targetColor;
        }

        // firstorder starts false, so after the first pass the target stays the same for one more
        // pass. From then on, passes alternate between the original and target colors. Without
        // repeating, every later target is the original color, so after one return fade the color
        // holds there.
        if (IsRepeating)
        {
            if (firstorder)
            {
                firstorder = false;
                targetColor = Temp_orignalColor;
                orignalColor = Temp_targetColor;

            }
            else
            {
                firstorder = true;
                targetColor = Temp_targetColor;
                orignalColor = Temp_orignalColor;
            }
        }
        else
        {
            targetColor = Temp_orignalColor;
            orignalColor = Temp_targetColor;
        }

        yield return new WaitForSeconds(delayInBetween);
        // Each pass starts the next, so the loop runs until the object is disabled, which stops
        // its coroutines.
        StartCoroutine(Fade_IN());
    }



}
