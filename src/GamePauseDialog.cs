/*
 * Draws the pause dialog with resume, restart and main-menu buttons, and turns their clicks into
 * events. The constructor loads the dialog texture and three button skins from Resources and fixes
 * a centred rect from the screen size at that moment, so later size changes do not move it. Show
 * and Hide only flip isShown; the owner calls OnGUI, which draws nothing while hidden.
 */
using UnityEngine;

public class GamePauseDialog
{
	private GUISkin button_resume;
	private GUISkin button_restart;
	private GUISkin button_mainmenu;
	
	private Texture2D dialog;

	public bool isShown;
	private Rect rect;

	public delegate void OnClickEvent();
	public event OnClickEvent Button_Resume_OnClick;
	public event OnClickEvent Button_Restart_OnClick;
	public event OnClickEvent Button_MainMenu_OnClick;

	public GamePauseDialog()
	{
		dialog = (Texture2D)Resources.Load("Dialogs/Dialog_Pause",typeof(Texture2D));

		button_resume = (GUISkin)Resources.Load ("GUISkins/Game Play/Button_Resume", typeof(GUISkin));
		button_restart = (GUISkin)Resources.Load ("GUISkins/Game Play/Button_Restart", typeof(GUISkin));
		button_mainmenu = (GUISkin)Resources.Load ("GUISkins/Game Play/Button_MainMenu", typeof(GUISkin));

		// Centring: x is half the screen width less half the scaled dialog width, so an 800-wide
		// screen and a 400 result start the dialog at 200.
		rect=new Rect( Screen.width/2-Utils.getX (dialog.width)/2,
					  Screen.height/2-Utils.getY (dialog.height)/2,
					  Utils.getX (dialog.width),
					  Utils.getY (dialog.height));
	}

	public void Show()
	{
		isShown = true;
	}

	public void Hide()
	{
		isShown = false;
	}

	public void OnGUI()
	{
		// GUI.depth is set on every call, even while hidden.
		GUI.depth = 1;
		if(isShown)
		{
			GUI.DrawTexture(rect,dialog);
			GUI.skin = button_resume;
			// Button sizes come from each skin's active background texture; the three buttons
			// share y 290 and sit 135 apart in x (215, 350, 485).
			if (GUI.Button (new Rect (Utils.getX (215), Utils.getY (290f), Utils.getX (button_resume.button.active.background.width), Utils.getY (button_resume.button.active.background.height)), string.Empty)) {
				Button_Resume_OnClick();
			}
			GUI.skin = button_restart;
			if (GUI.Button (new Rect (Utils.getX (350), Utils.getY (290f), Utils.getX (button_restart.button.active.background.width), Utils.getY (button_restart.button.active.background.height)), string.Empty)) {
				Button_Restart_OnClick();
			}
			GUI.skin = button_mainmenu;
			if (GUI.Button (new Rect (Utils.getX (485), Utils.getY (290f), Utils.getX (button_mainmenu.button.active.background.width), Utils.getY (button_mainmenu.button.active.background.height)), string.Empty)) {
				Button_MainMenu_OnClick();
			}
		}
	}
}
