/*
 * Holds the Difficulty enum used by mini games; its Start and Update are empty.
 */
using UnityEngine;

public class MiniGame : MonoBehaviour
{
    public enum Difficulty
    {
        EASY,
        MEDIUM,
        HARD
    }

    void Start()
    {

    }

    void Update()
    {

    }

}
