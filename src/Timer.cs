/*
 * Measures time since level load from a start point that can be moved, leaving out time spent
 * paused. Toggle acts as a repeating tick: it returns true when at least the SetTimeDuration
 * interval has passed since its last tick, and it remembers when that tick happened in startTime.
 * While paused, the elapsed readers return the last computed value and Toggle returns false.
 */
using UnityEngine;

public class Timer : MonoBehaviour {
	private bool isStarted;
	private double start = -1;
	private double startTime = -1;
	private double seconds = -1;
	private double start_paused_seconds = -1;
	private double paused_seconds = -1;
	private bool isPaused = false;
	/// <summary>
	/// If SetTimeDuration is never called this stays 0, and Toggle returns true on every unpaused
	/// call.
	/// </summary>
	private float timeDelay;
    public void  reset()
	{
		isStarted = false;
		start_paused_seconds = 0;
		paused_seconds = 0;
		isPaused = false;
		start = Time.timeSinceLevelLoad;
		startTime = 0;
	}

	public void  Start()
	{
    	reset();
		startTime = 0;
    	start = Time.timeSinceLevelLoad;
    	isStarted = true;
		isPaused = false;
	}

	public void  pause()
	{
    	start_paused_seconds = Time.timeSinceLevelLoad;
		isPaused = true;
	}
	
	public void  resume()
    {
		isPaused = false;
    	// This adds the length of this pause to the total. Pausing at 10 s and resuming at 13 s
    	// adds 3 s, so elapsed time leaves those 3 s out.
    	paused_seconds += Time.timeSinceLevelLoad - start_paused_seconds;
	}

	public void  SetTimeDuration (float t)
	{
		timeDelay = t;
	}

	public void  Increment (float t)
	{
		start += t;
		// Moving start forward shortens elapsed time. If start moves past the present, reset
		// restarts the count from now.
		if (start > Time.timeSinceLevelLoad)
		{
			reset();
		}
	}

	public void  Decrement (float t)
	{
    	start -= t;
    	// Moving start back lengthens elapsed time. If start goes below zero, reset restarts the
    	// count from now.
    	if (start < 0)
		{
			reset();
		}
	}

	public int GetElapsedTime ()
	{
		if (!isPaused)
		{
    	    seconds = Time.timeSinceLevelLoad - start - paused_seconds;
			return (int) seconds;
		}
		else
		{
			return (int) seconds;
		}
	}

	public float GetElapsedSeconds()
	{
		if (!isPaused)
		{
    	    seconds = Time.timeSinceLevelLoad - start - paused_seconds;
			return (float) seconds;
		}
		else
		{
			return (float) seconds;
		}
	}

	public bool Toggle()
	{
		if (!isPaused)
		{
			seconds = Time.timeSinceLevelLoad - start - paused_seconds;
			// With an interval of 0.2, ticks fire at 0.2 and 0.4. A late frame at 0.45 sets
			// startTime to 0.45, so the next tick waits until 0.65.
			if (seconds - startTime >= timeDelay)
    		{
				startTime = seconds;
    			return true;
    		}
			else
			{
        		return false;
			}
		}
		else
		{
			return false;
		}
	}
}
