/*
 * Draws the in-game pause button when OnGUI is called, unless GamePlayScript.isGameOver is set,
 * and raises MainMenu_Button_Pause_OnClick on the pass where it is clicked; the skin is loaded
 * once at construction.
 */
using UnityEngine;

public class GameGUI
{
	private GUISkin button_pause;

	public delegate void OnClickEvent();
	public event OnClickEvent MainMenu_Button_Pause_OnClick;

	public GameGUI()
	{
		button_pause = (GUISkin)Resources.Load ("GUISkins/Game Play/Button_Pause", typeof(GUISkin));
	}

	public void OnGUI()
	{
		if(GamePlayScript.isGameOver)
			return;
		GUI.skin = button_pause;
		if (GUI.Button (new Rect (Utils.getX (740), Utils.getY (10f), Utils.getX (button_pause.button.active.background.width), Utils.getY (button_pause.button.active.background.height)), string.Empty)) {
			MainMenu_Button_Pause_OnClick();
		}
	}
}
