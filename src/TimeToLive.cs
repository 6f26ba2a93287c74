/*
 * Each enable starts a timer that destroys or deactivates the object after timeToLive seconds.
 * Disabling stops the timer, so a re-enabled object gets a fresh full timer.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// This script destorys objects after x amount of time.
/// </summary>
public class TimeToLive : MonoBehaviour
{

    public float timeToLive = 1.0f;
    public bool destroy = true;

    private void OnEnable()
    {
        // Started by name so that StopCoroutine with the same string can cancel it.
        StartCoroutine("DieAfterTime", timeToLive);
    }

    private void OnDisable()
    {
        StopCoroutine("DieAfterTime");
    }

    IEnumerator DieAfterTime(float time)
    {
        yield return new WaitForSeconds(time);
        Die();
    }

    void Die()
    {
        if (destroy)
        {
            Destroy(gameObject);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
}
