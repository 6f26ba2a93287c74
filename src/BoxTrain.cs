/*
 * Builds and scrolls a row of coloured UI segments under this object. Reset spawns trainLength
 * segments side by side, and MoveTrain shifts them every frame. When a segment enters this
 * object's 2D trigger, it is recycled to sit past the rightmost segment and is given a new colour.
 * Colours come from colorArray, and the same index picks the pattern name from stringArray, so the
 * two arrays are parallel and a new colour always differs from lastColor. SetNextSpawn queues a
 * forced colour for a later recycle. spawnPos and lastColor are shared by MakeSquare, MoveSquare
 * and CalcSpawnPos.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class BoxTrain : MonoBehaviour
{
    public GameObject segmentReference;
    private List<GameObject> squares = new List<GameObject>();

    public float moveSpeed;
    public Color[] colorArray;
    public string[] stringArray;

    private Vector3 spawnPos;

    public float trainLength;

    public bool mustSpawnOneType;
    public Color mustSpawnColor;

    private Color lastColor;

    private int lastInt;

    public void Reset()
    {
        //Destroy all previous squares.
        foreach (GameObject sq in squares)
        {
            Destroy(sq);
        }
        squares.Clear();

        //restart spawn position.
        spawnPos = new Vector3(100, 0, 0);

        // trainLength is a float, so a value such as 4.5 still yields five segments. Segments are
        // laid out from x = 100, and each step advances by the height (sizeDelta.y) of the segment
        // just made.
        for (int i = 0; i < trainLength; i++)
        {
            squares.Add(MakeSquare());
            // squares[i] is the segment added on the line above, because the list was cleared
            // before the loop.
            spawnPos.x += squares[i].GetComponent<RectTransform>().sizeDelta.y;
        }
    }

    public void SetNextSpawn(Color passedColor)
    {
        mustSpawnColor = passedColor;
        mustSpawnOneType = true;
    }

    private GameObject MakeSquare()
    {
        GameObject segment = Instantiate(segmentReference, spawnPos, Quaternion.identity);
        segment.transform.SetParent(gameObject.transform);
        segment.transform.localScale = new Vector3(1f, 1f, 1f);
        // This is set after parenting, so spawnPos is read in this object's local space rather
        // than world space.
        segment.transform.localPosition = new Vector3(spawnPos.x, spawnPos.y, spawnPos.z);

        // Starting from lastColor makes the loop draw at least once and keep redrawing until the
        // colour differs from the previous segment's.
        Color rColor = lastColor;

        while (rColor == lastColor)
        {
            lastInt = UnityEngine.Random.Range(0, colorArray.Length);
            rColor = colorArray[lastInt];
        }

        Debug.Log("-----------                      Array Index Used: " + lastInt);

        segment.GetComponent<TrainSegment>().patternType = stringArray[lastInt];
        segment.GetComponent<Image>().color = rColor;
        lastColor = rColor;

        // The overlay receives both the pattern name and the colour, so the colour-blind pattern
        // matches the new box.
        segment.GetComponentInChildren<TrainAccessibility>().Reroll(segment.GetComponent<TrainSegment>().patternType, lastColor);

        return segment;
    }

    public void MoveSquare(GameObject sq)
    {
        // spawnPos.x must already be set by CalcSpawnPos, as OnTriggerEnter2D does. Only x
        // changes; the segment keeps its y and z.
        sq.transform.localPosition = new Vector3(spawnPos.x, sq.transform.localPosition.y, sq.transform.localPosition.z);
        sq.GetComponent<TrainSegment>().MovedBack();

        // The forced colour is used only when it differs from the last colour. Otherwise a random
        // colour is drawn and mustSpawnOneType stays set, so the request carries over to a later
        // recycle.
        if (mustSpawnOneType && mustSpawnColor != lastColor)
        {
            sq.GetComponent<Image>().color = mustSpawnColor;
            lastColor = mustSpawnColor;
            mustSpawnOneType = false;

            // This finds the pattern name for the forced colour. If the colour appears more than
            // once, the last match wins; if it is absent, patternType keeps its previous value.
            for (int i = 0; i < colorArray.Length; i++)
            {
                if (mustSpawnColor == colorArray[i])
                {
                    sq.GetComponent<TrainSegment>().patternType = stringArray[i];
                }
            }
        }
        else
        {
            Color rColor = lastColor;

            while (rColor == lastColor)
            {
                lastInt = UnityEngine.Random.Range(0, colorArray.Length);
                rColor = colorArray[lastInt];
            }

            sq.GetComponent<TrainSegment>().patternType = stringArray[lastInt];
            sq.GetComponent<Image>().color = rColor;
            lastColor = rColor;
        }

        sq.GetComponentInChildren<TrainAccessibility>().Reroll(sq.GetComponent<TrainSegment>().patternType, lastColor);
    }

    public void HideTrain()
    {
        foreach (GameObject sq in squares)
        {
            sq.gameObject.SetActive(false);
        }
    }

    public void MoveTrain()
    {
        // moveSpeed is in units per second. For example, 200 at a 0.02 s frame moves each segment
        // 4 units along its own x axis.
        float distance = moveSpeed * Time.deltaTime;

        Vector3 distVect = new Vector3(distance, 0, 0);

        foreach (GameObject sq in squares)
        {
            if(sq == null)
            {
                continue;
            }
            sq.transform.Translate(distVect.x, distVect.y, distVect.z);
        }


    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // Colliders whose name contains "Image" are ignored; anything else entering the trigger is
        // treated as a segment to recycle.
        if (other.name.Contains("Image"))
        {
            return;
        }
        // This must run before MoveSquare, because it sets both spawnPos.x and lastColor, which
        // MoveSquare reads.
        CalcSpawnPos();
        MoveSquare(other.gameObject);

    }

    /// <summary>
    /// Finds the rightmost live segment and copies its colour into lastColor, so the recycled
    /// segment differs from its new neighbour. maxNum starts at 0, so segments at negative x are
    /// never picked. If the rightmost segment is at 800, the new spawn x is 1165; if none is above
    /// 0, it is 365.
    /// </summary>
    private void CalcSpawnPos()
    {
        float maxNum = 0;

        foreach (GameObject sq in squares)
        {
            if (sq == null)
            {
                continue;
            }
            if(sq.transform.localPosition.x > maxNum)
            {
                maxNum = sq.transform.localPosition.x;
                lastColor = sq.GetComponent<Image>().color;
            }
        }
        spawnPos.x = maxNum + 365;
    }

    /// <summary>
    /// Turns on pointer scoring for every live segment; DeactivateEvent below turns it off.
    /// Destroyed entries are skipped.
    /// </summary>
    public void ActivateEvent()
    {
        foreach (GameObject sq in squares)
        {
            if(sq == null)
            {
                continue;
            }
            sq.GetComponent<TrainSegment>().IsClicking(true);
        }
    }

    public void DeactivateEvent()
    {
        foreach (GameObject sq in squares)
        {
            if(sq == null)
            {
                continue;
            }
            sq.GetComponent<TrainSegment>().IsClicking(false);
        }
    }
}
