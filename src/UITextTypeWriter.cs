/*
 * Types out the object's text one character at a time after a delay, and a touch skips ahead to
 * the full text. On a scenario panel, the two task objects are hidden at the start and shown once
 * typing ends, the second one delayInPanelShow seconds after the first.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class UITextTypeWriter : MonoBehaviour
{
    private bool isSet;
    private Text txt;
    private string story;
    public float speed = .125f;
    public float delayInPanelShow = 0.8f;

    public float delay;

    public bool isScenarioPanel;

    public GameObject SpecialTask;
    public GameObject GeneralTask;

    void OnEnable()
    {
        // Until playAnimation runs, touches are ignored, because the full text has not been
        // captured yet.
        isSet = false;
        txt = GetComponent<Text>();
        txt.text = txt.text.ToUpper();

        if (isScenarioPanel)
        {
            SpecialTask.SetActive(false);
            GeneralTask.SetActive(false);
        }

        Invoke("playAnimation", delay);

    }


    void playAnimation()
    {
        isSet = true;
        story = txt.text.ToUpper();
        txt.text = string.Empty;
        StartCoroutine("PlayText");
    }

    /// <summary>
    /// Waits speed seconds after each character: a 20-character text takes about 2.5 seconds at
    /// 0.125.
    /// </summary>
    IEnumerator PlayText()
    {
        foreach (char c in story)
        {
            txt.text += c;
            yield return new WaitForSeconds(speed);
        }

        if (isScenarioPanel)
        {
            SpecialTask.SetActive(true);
            yield return new WaitForSeconds(delayInPanelShow);
            GeneralTask.SetActive(true);
        }
        
    }

    void Update()
    {
        if (Input.touchCount > 0)
        {
            if (isSet)
            {

                // Runs on every frame that a touch is held, so the full text and the tasks are set
                // again and again; stopping by name cancels the typing.
                StopCoroutine("PlayText");
                txt.text = story;
                if (isScenarioPanel)
                {
                    SpecialTask.SetActive(true);
                    GeneralTask.SetActive(true);
                }
            }
        }
    }
}
