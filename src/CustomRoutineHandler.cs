using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;
using System.Collections;
using UnityEngine.Events;

/// <summary>
/// Coroutine helpers that should behave the same as YieldInstruction for the most part
/// </summary>
public class CustomRoutineHandler
{
	/// <summary>
	/// Waits for a certian period of time before continuing, this works the same as 
	/// a YieldInstruction, except that it will still wait  even when the gu is paused
	/// (i.e. the game scene)
	/// </summary>
	/// <param name="time">The time to wait in seconds before resuming the coroutine</param>
	public static IEnumerator WaitForRealSeconds(float time)
	{
		// Uses unscaled real time, so the wait still elapses while Time.timeScale is 0. A time of
		// zero or less ends without yielding a frame.
		float start = Time.realtimeSinceStartup;
		while (Time.realtimeSinceStartup < start + time)
		{
			yield return null;
		}
	}
}
