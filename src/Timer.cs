/*
 * Measures seconds of level time since a start mark, minus any paused spans, and reports them as
 * whole seconds, fractional seconds, or a periodic trigger. pause records when a pause began and
 * resume adds its length to paused_seconds, so the two calls must be made in that order.
 */
using UnityEngine;

public class Timer : MonoBehaviour {
	private double startTime = -1,seconds = -1,paused_seconds = -1,start_paused_seconds = -1, start = -1; // -1 means the timer has not been initiated
	private bool isStarted,isPaused;
	private float timeDelay;
	
	public void reset() {
		isStarted = false; // we need to call Start to begin timer
		start_paused_seconds = 0; //set this to zero, we have paused nothing in the beginning
		paused_seconds = 0;
		isPaused = false;
		start = Time.timeSinceLevelLoad;
		startTime = 0;
	}
	
	public void Start() {
		reset ();
		startTime = 0;
		start = Time.timeSinceLevelLoad;
		isStarted = true; 
		isPaused = false;
	}
	
	public void pause() {
		start_paused_seconds = Time.timeSinceLevelLoad;
		isPaused = true;
	}

	public void resume() {
		isPaused = false;
		paused_seconds +=  Time.timeSinceLevelLoad-start_paused_seconds;
	}
	
	public void SetTimeDuration(float t) {
		timeDelay = t;
	}

	public void Increment(float t) {
		start += t;
		
		// If start is moved past the current time, the elapsed time would go negative, so the
		// timer resets instead.
		if (start > Time.timeSinceLevelLoad)
			reset();
	}
	public void Decrement(float t) {
		start -= t;
		
		if (start < 0)
			reset();
	}
	
	public int GetElapsedTime() {
		if(!isPaused) {
			// For example, start 2, now 10 and 3 paused seconds give 5; while paused, the value
			// cached by the last unpaused call is returned.
			seconds = Time.timeSinceLevelLoad - start - paused_seconds;
			return (int)seconds;
		}
		
		return (int)seconds;
	}

	public float GetElapsedSeconds() {
		if(!isPaused) {
			seconds = Time.timeSinceLevelLoad - start - paused_seconds;
			return (float)(seconds);
		}
		
		return (float)seconds;
	}
	
	public bool Toggle() {
		if(!isPaused) {
		seconds = Time.timeSinceLevelLoad - start - paused_seconds;
				
				// With timeDelay 2, startTime 0 and seconds 5, this returns true and moves
				// startTime to 5, so it fires once per interval.
				if(seconds - startTime >= timeDelay) {
					startTime = seconds;
					return true;
				}
				return false;
		}
		return false;
		
	}
}
