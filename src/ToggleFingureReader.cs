/*
 * Drives one reader in single-touch mode, when the game's multi-touch toggle is off. Holding the
 * reader fills filer, and a full hold latches it on and sends AddFinger to targetCounter; holding
 * a latched reader drains it and sends RemoveFinger. Button_Down and Button_Up share countdownTime
 * and stop each other through IsDown, so releasing early runs the fill back from wherever it
 * reached. While latched, the reader stays shrunk and turns red on release.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

    public class ToggleFingureReader : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {

        public GameObject targetCounter;
        private bool active = false;
        public bool ToggleFingure = false;
        public Image filer;
        private bool isScaled = false;
        private bool IsDown = false;
        private bool green = false;
        /// <summary>
        /// Seconds a hold must last, chosen by checkSpeed before each coroutine.
        /// </summary>
        private float speedHandler;
        public float confirmationTime = 3f;
        /// <summary>
        /// Elapsed hold time shared by both coroutines: raised while pressed, lowered after
        /// release.
        /// </summary>
        public float countdownTime = 0f;

        void Start()
        {
            filer.fillAmount = 0;
        }


        public void OnPointerDown(PointerEventData e)
        {
            if (!Game.instance.isMultiTouchToggle)
            {
                IsDown = true;
                // SendMessage calls OnFingerOn on every component of this GameObject. IsDown is
                // set first because the coroutine it starts loops on it.
                SendMessage("OnFingerOn");
            }
        }

        public void OnPointerUp(PointerEventData e)
        {
            if (!Game.instance.isMultiTouchToggle)
            {
                IsDown = false;
                SendMessage("OnFingerOff");

            }
        }


        void OnFingerOn()
        {
           StartCoroutine(Button_Down());
           
             GetComponent<Image>().color = Color.white;
             GetComponentInChildren<Image>().color = Color.white;
           
             // While latched no scale tween runs, so the reader keeps the 0.9 size it got when the
             // latch was made, until it is unlatched and released.
             if (!isScaled && !ToggleFingure)
                 LeanTween.scale(gameObject, new Vector3(0.9f, 0.9f, 1f), 0.2f);
        }

        void OnFingerOff()
        {
            StartCoroutine(Button_Up());

            // Red after a completed latch, white otherwise.
            if (ToggleFingure && green)
            {
                GetComponent<Image>().color = Color.red;
                GetComponentInChildren<Image>().color = Color.red;
                filer.color = Color.red;

            }
            else
            {
                GetComponent<Image>().color = Color.white;
                GetComponentInChildren<Image>().color = Color.white;
            }
            isScaled = false;
           if(!ToggleFingure)
            LeanTween.scale(gameObject, new Vector3(1f, 1f, 1f), 0.1f);

        }


        IEnumerator Button_Down()
        {
            checkSpeed();
            // With confirmationTime 3, an unlatched reader fills over 3 seconds. Releasing after 1
            // second leaves countdownTime at about 1, which Button_Up then counts back down over
            // about a second.
            while (countdownTime < speedHandler && IsDown)
            {
                yield return null;
                if (!ToggleFingure)
                {
                    filer.fillAmount += Time.deltaTime / speedHandler;

                } else
                    filer.fillAmount -= Time.deltaTime / speedHandler;

                countdownTime += Time.deltaTime;
            }
            // Only a hold that lasted the full time toggles; countdownTime then restarts at zero
            // for the next hold.
            if (countdownTime >= speedHandler && IsDown)
            {

                Toggled();
                countdownTime = 0f;
                green = true;
            }
        }

        IEnumerator Button_Up()
        {
            checkSpeed();
            // Stops when countdownTime drops below zero, reaches the hold time, or the reader is
            // pressed again.
            while (countdownTime < speedHandler && !IsDown && countdownTime >= 0)
            {
                yield return null;
                if (!ToggleFingure)
                {
                    filer.fillAmount -= Time.deltaTime / speedHandler;
                }
                else
                    filer.fillAmount += Time.deltaTime / speedHandler;


                countdownTime -= Time.deltaTime;
                green = false;
            }
            // A latched reader ends red after release.
            if (ToggleFingure && !IsDown)
            {
                GetComponent<Image>().color = Color.red;
                GetComponentInChildren<Image>().color = Color.red;
                filer.color = Color.red;

            }

        }



        /// <summary>
        /// Latching fills the bar and adds a finger; unlatching empties it, restores the green fill
        /// colour and removes a finger, so each change of latch sends exactly one message.
        /// </summary>
        void Toggled()
        {
            ToggleFingure = !ToggleFingure;

            if (ToggleFingure)
            {
                targetCounter.SendMessage("AddFinger");
                filer.fillAmount = 1;
            }
            else
            {
                targetCounter.SendMessage("RemoveFinger");
                filer.fillAmount = 0;
                filer.color = Color.green;
            }
        }

        /// <summary>
        /// Unlatching takes half as long: 1.5 seconds when confirmationTime is 3.
        /// </summary>
        private void checkSpeed()
        {
            if (ToggleFingure)
            {
                speedHandler = confirmationTime / 2;
            }
            else
            {
                speedHandler = confirmationTime;
            }
        }
        /// <summary>
        /// Returns to the unlatched look and size without sending RemoveFinger, so the counter has
        /// to be reset separately, as ResetVotes does by zeroing its count.
        /// </summary>
        public void Reset()
        {
            ToggleFingure = false;
            filer.fillAmount = 0f;
            GetComponent<Image>().color = Color.white;
            GetComponentInChildren<Image>().color = Color.white;
            filer.color = Color.green;
            LeanTween.scale(gameObject, new Vector3(1f, 1f, 1f), 0.1f);
        }
}
