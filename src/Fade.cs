/*
 * Tweens a UI Image's color toward a target over animationTime. It can also fade a whole game
 * panel's images and texts together with a Scale win or lose animation. A fade-out requested while
 * paused restores time so Time.deltaTime can advance the loop, then pauses again when the fade
 * ends. For panel use, StartGame collects child images and texts, filters some out by name or tag,
 * and stores their colors. ResetForGamePanel restores those colors after the panel tween and then
 * starts new empty lists.
 */
using UnityEngine;
using System.Collections.Generic;

using System.Collections;
using UnityEngine.UI;

public class Fade : MonoBehaviour
{
    public Image targetImage;
    public Color targetColor = new Color(1, 1, 1, 0);
    public float animationTime = 1;
    public bool isFading;
    public bool shouldRest;
    public Color orignalColor;
    public bool shouldDisable;
    bool wasPause;
    public bool colorOnObject;
    public bool isPrisonersGame;

    [Header("Used for fading entire game panel")]
    public bool useWithGamePanel;
    public Scale gamePanelScale;
    public List<Image> gamePanelImages;
    public List<Text> gamePanelText;
    public List<Color> originalGamePanelColors;
    public List<Color> originalGamePanelTextColors;

    public bool StartOnEnable = true;

    void OnEnable()
    {
        // colorOnObject reads this object's Image. The reset color is that color at full alpha,
        // and unless isPrisonersGame the target is the same color 0.6 less opaque, for example
        // alpha 1 fading to 0.4.
        if (colorOnObject)
        {
            orignalColor = GetComponent<Image>().color;
            orignalColor.a = 1;
            if (!isPrisonersGame)
            {
                targetColor = GetComponent<Image>().color;
                targetColor.a = targetColor.a - 0.6f;
            }
        }
        if (StartOnEnable)
        {
            playTween();
        }
    }

    void StartGame()
    {
        if (useWithGamePanel)
        {
            getImagesAndText();
        }
    }
    public void SetTweenFadeOut()
    {
        playTween();
        if (Time.timeScale == 0)
        {
            Time.timeScale = 1;
            wasPause = true;
        }
    }

    void playTween()
    {
        // Falls back to this object's Image when no target was assigned.
        if (targetImage == null)
            targetImage = GetComponent<Image>();
        // shouldRest snaps back to orignalColor first, so each replay starts from the same color
        // rather than where the last fade stopped.
        if (shouldRest)
        {
            targetImage.color = orignalColor;
            Debug.Log("Enable");
        }
        if (isFading)
        {
            StartCoroutine(StartEffect());
        }
    }

    IEnumerator StartEffect()
    {
        // Lerps from the color at the start of the fade. With animationTime 1, the color is
        // halfway after 0.5 s of scaled time. Time.deltaTime is added after yielding, so the first
        // frame shows the start color exactly.
        Color originalColor = targetImage.color;
        float time = 0;
        while (time < animationTime)
        {
            targetImage.color = Color.Lerp(originalColor, targetColor, time / animationTime);
            yield return null;
            time += Time.deltaTime;
        }
        // The loop exits before the factor reaches 1, so the exact target is set here.
        targetImage.color = targetColor;
        // The pause is given back once, so a later fade while playing leaves time running.
        if (wasPause)
        {
            Time.timeScale = 0;
            wasPause = false;
        }
        // Deactivating the object also stops any coroutine still running on this component.
        if (shouldDisable)
            gameObject.SetActive(false);
    }

    IEnumerator StartEffectCond(Image toBeFaded)
    {
        Color originalColor = toBeFaded.color;
        float time = 0;
        while (time < animationTime)
        {
            toBeFaded.color = Color.Lerp(originalColor, targetColor, time / animationTime);
            yield return null;
            time += Time.deltaTime;
        }
        toBeFaded.color = targetColor;
        // Unlike StartEffect, this keeps wasPause set, so every element's fade sets the time scale
        // to zero again when it ends.
        if (wasPause)
        {
            Time.timeScale = 0;
        }
        if (shouldDisable)
            gameObject.SetActive(false);
    }

    IEnumerator StartEffectCondTexts(Text toBeFaded)
    {
        Color originalColor = toBeFaded.color;
        float time = 0;
        while (time < animationTime)
        {
            toBeFaded.color = Color.Lerp(originalColor, targetColor, time / animationTime);
            yield return null;
            time += Time.deltaTime;
        }
        toBeFaded.color = targetColor;
        if (wasPause)
        {
            Time.timeScale = 0;
        }
        if (shouldDisable)
            gameObject.SetActive(false);
    }

    public void playGamePanelTween(bool wasWin)
    {
        // One fade per collected image and text, all toward the same targetColor. Colors are
        // restored one second after the fade length, for example at 2 s for animationTime 1. The
        // Scale tween is then run for the outcome.
        for (int i = 0; i < gamePanelImages.Count; i++)
        {
            StartCoroutine(StartEffectCond(gamePanelImages[i]));
        }

        for (int i = 0; i < gamePanelText.Count; i++)
        {
            StartCoroutine(StartEffectCondTexts(gamePanelText[i]));
        }

        Invoke("ResetForGamePanel", animationTime + 1);
        gamePanelScale.WinOrLose(wasWin);

    }

    void getImagesAndText()
    {
        gamePanelImages = new List<Image>();
        originalGamePanelColors = new List<Color>();
        gamePanelText = new List<Text>();
        originalGamePanelTextColors = new List<Color>();
        gamePanelImages.AddRange(this.gameObject.GetComponentsInChildren<Image>());
        gamePanelText.AddRange(this.gameObject.GetComponentsInChildren<Text>());
       
        // Filtering happens before colors are saved, so the color list stays index-aligned with
        // the image list that ResetForGamePanel walks.
        gamePanelImages = CustomChecksForGamePanel(gamePanelImages);
        SaveColors();
    }

    void SaveColors()
    {
        for (int i = 0; i < gamePanelImages.Count; i++)
        {
            originalGamePanelColors.Add(gamePanelImages[i].color);

        }
        for (int j = 0; j < gamePanelText.Count; j++)
        {
            originalGamePanelTextColors.Add(gamePanelText[j].color);
        }
    }

    void ResetForGamePanel()
    {
        if (gamePanelImages.Count == 0 || gamePanelImages == null)
            return;

        for (int i = 0; i < gamePanelImages.Count; i++)
        {
            // Null checks cover elements destroyed since they were collected. The indexes match
            // because colors were saved in the same order as the elements.
            if (gamePanelImages[i] != null)
                gamePanelImages[i].color = originalGamePanelColors[i];
        }

        for (int i = 0; i < gamePanelText.Count; i++)
        {

            if (gamePanelText[i] != null)
                gamePanelText[i].color = originalGamePanelTextColors[i];
        }

        // The panel lists start empty afterwards, so images must be gathered or added again before
        // the next panel tween.
        gamePanelImages = new List<Image>();
        originalGamePanelColors = new List<Color>();
        gamePanelText = new List<Text>();
        originalGamePanelTextColors = new List<Color>();
    }

    public void AddImageToGamePanel(Image image)
    {
        gamePanelImages.Add(image);
        // The color is added alongside the image so both lists stay the same length and order for
        // ResetForGamePanel.
        originalGamePanelColors.Add(image.color);
    }

    List<Image> CustomChecksForGamePanel(List<Image> gatheredImages)
    {
        for (int i = 0; i < gatheredImages.Count; i++)
        {
            // Ring images are dropped. Removing at i and stepping back one makes the loop recheck
            // the slot the next item shifted into.
            if (gatheredImages[i].gameObject.name.Contains("OKRing") || gatheredImages[i].gameObject.name.Contains("MissRing") || gatheredImages[i].gameObject.name.Contains("WInRing"))
            {
                gatheredImages.Remove(gatheredImages[i]);
                i--;
                continue;
            }
            if (gatheredImages[i].gameObject.tag.Contains("StackPad"))
            {
                // StackPad drops this image and the next one, or only itself when it is the last,
                // then steps back one to recheck the shifted slot.
                gatheredImages.RemoveRange(i, Mathf.Min(2, gatheredImages.Count - i));
                i--;
                continue;
            }

            // ClickableNumber images are kept even when their name also contains Stick or
            // Prisoner, because this check comes before those.
            if (gatheredImages[i].gameObject.name.Contains("ClickableNumber"))
            {
                continue;
            }
            if (gatheredImages[i].gameObject.name.Contains("Stick"))
            {
                gatheredImages.Remove(gatheredImages[i]);
                i--;
                continue;
            }
            if (gatheredImages[i].gameObject.name.Contains("Prisoner"))
            {
                // Prisoner also drops two images and steps back one, so the item shifted into slot
                // i is checked next.
                gatheredImages.RemoveRange(i, 2);
                i--;
                continue;


            }
        }
        return gatheredImages;
    }

}
