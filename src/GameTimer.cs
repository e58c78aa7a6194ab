/*
 * Draws a shrinking countdown bar with OnGUI and ends the round once the set duration runs out.
 * Callers set the length with SetTimeDuration and then call StartTime. Pause and Resume add each
 * paused span to paused_seconds, so both the bar and the elapsed time skip it. Each frame the bar
 * width is rebuilt from Time.timeSinceLevelLoad minus start and paused time. Toggle fires once per
 * elapsed duration, which sets GamePlayScript.isGameOver and sends SetGameOverWithCrash to the
 * GamePlay-tagged object.
 */
using UnityEngine;

public class GameTimer : MonoBehaviour 
{
	bool isStarted;
	public bool isPaused;
	
	float timeDelay;
	
	public Texture2D  texture_gameplay_timebar_clock;
	public Texture2D  texture_gameplay_timebar;
	public Texture2D  texture_gameplay_timerbar_back;
	
	/// <summary>
	/// All times are seconds of Time.timeSinceLevelLoad; -1 means not yet set, until reset assigns
	/// them.
	/// </summary>
	private double start = -1.0f;
	private double startTime = -1.0f;
	private double seconds = -1.0f;
	private double start_paused_seconds = -1.0f;
	private double paused_seconds = -1.0f;
	
	/// <summary>
	/// Bar shrink rate in texture pixels per second, set by SetTimeDuration as texture width
	/// divided by the duration.
	/// </summary>
	private float offsetx;
	
	private Rect timebar_rect;
	
	void Awake() 
	{
		texture_gameplay_timebar_clock = (Texture2D)Resources.Load("GamePlay/timebar_clock", typeof(Texture2D));
    	texture_gameplay_timebar = (Texture2D)Resources.Load("GamePlay/timebar", typeof(Texture2D));
    	texture_gameplay_timerbar_back = (Texture2D)Resources.Load("GamePlay/timebar_back", typeof(Texture2D));
		
		timebar_rect = new Rect(Utils.getX(520.0f), Utils.getY(24.0f), Utils.getX(texture_gameplay_timebar.width), Utils.getX(texture_gameplay_timebar.height));
	}
	
	public void ResetTime () 
	{
		timebar_rect.width = Utils.getX(texture_gameplay_timebar.width);
		start = Time.timeSinceLevelLoad;
	}
	
	void OnGUI() 
	{
		GUI.depth = 2;
		     
        DrawBackground(513.0f, 18.0f, texture_gameplay_timerbar_back, -5.0f, -5.0f);
		DrawTimeBarBackground(528.0f, 20.0f, texture_gameplay_timebar, -5.0f, -5.0f);
		DrawBackground(482.0f, 9.0f, texture_gameplay_timebar_clock, -10.0f, -10.0f);
		
		// Toggle is checked on every GUI event, and the isGameOver guard makes the game-over
		// message go out only once.
		if(Toggle() && !GamePlayScript.isGameOver)
		{
			GamePlayScript.isGameOver = true;
			GameObject.FindGameObjectWithTag("GamePlay").SendMessage("SetGameOverWithCrash", 3);
		}
	}
	
	private void DrawBackground(float x, float y, Texture2D texture_, float offsetX, float offsetY) 
    {		 
		offsetY = texture_.height*(offsetY/100.0f);
        GUI.DrawTexture(new Rect(Utils.getX(x), Utils.getY(y), Utils.getX(texture_.width), Utils.getY(texture_.height+offsetY)), texture_);
    }
	
	private void DrawTimeBarBackground(float x, float y, Texture2D texture_, float offsetX, float offsetY) 
    {	
        offsetX = Utils.getX(texture_.width)*(offsetX/100.0f);
        offsetY = Utils.getY(texture_.height)*(offsetY/100.0f);
		
		if(!isPaused && !GamePlayScript.isGameOver && isStarted)
		{
			// The width shrinks linearly. With a 200 px texture and SetTimeDuration(40), offsetx
			// is 5, so 10 unpaused seconds remove 5 * 10 = 50 px, in getX units, from the bar.
			timebar_rect.width = Utils.getX(texture_gameplay_timebar.width) - Utils.getX(offsetx)*(float)(Time.timeSinceLevelLoad - start - paused_seconds);
		}
		
		GUI.DrawTexture(timebar_rect, texture_);
	}
	
	public void reset()
	{
		ResetTime();
		isStarted = false;
		isPaused = false;
		
		start_paused_seconds = 0;
		paused_seconds = 0;
		
		start = Time.timeSinceLevelLoad;
		startTime = 0.0f;
	}
	
	public void StartTime()
	{
		reset();
		
		startTime = 0;
		start = Time.timeSinceLevelLoad;
		isStarted = true;
	}
	
	public void Pause()
	{
		start_paused_seconds = Time.timeSinceLevelLoad;
		
		isPaused = true;
	}
	
	public void Resume()
	{
		isPaused = false;
		// Adds the length of this pause, so later elapsed-time reads leave it out.
		paused_seconds = paused_seconds + (Time.timeSinceLevelLoad - start_paused_seconds);
	}
	
	public void SetTimeDuration(float t)
	{
		timeDelay = t;
		offsetx = texture_gameplay_timebar.width/timeDelay;
	}
	
	public void Increment(float t)
	{
		// Moving start later takes time off the elapsed count; if start passes the current time,
		// the timer is reset and stopped.
		start += t;
		
		if(start > Time.timeSinceLevelLoad)
		{
			reset();
		}
	}
	
	public void Decrement(float t)
	{
		start -= t;
		
		if(start < 0.0f)
		{
			reset();
		}
	}
	
	public int GetElapsedTime()
	{
		if(!isPaused)
		{
			seconds = Time.timeSinceLevelLoad - start - paused_seconds;
			return (int)seconds;
		}
		
		return (int)seconds;
	} 
	
	public bool Toggle()
	{
		if(!isPaused && isStarted)
		{
			seconds = Time.timeSinceLevelLoad - start - paused_seconds;
			// Fires once each time another timeDelay seconds pass since the last firing; startTime
			// keeps the elapsed value at that firing.
			if(seconds - startTime >= timeDelay)
			{
				startTime = seconds;
				return true;
			}
			
			return false;
		}
		
		return false;
	}
}
