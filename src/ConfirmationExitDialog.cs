/*
 * Draws a yes/no exit dialog as a plain class rather than a component. The constructor loads the
 * dialog texture and button skins from Resources and centers the dialog on the screen size at that
 * moment. Show and Hide set isShown. A host's OnGUI must call this OnGUI each frame, which raises
 * the yes or no event when a button is clicked.
 */
using UnityEngine;

public class ConfirmationExitDialog
{
	private GUISkin button_yes;
	private GUISkin button_no;
	
	private Texture2D dialog;

	public bool isShown;
	private Rect rect;

	public delegate void OnClickEvent();
	public event OnClickEvent Exit_Button_Yes_OnClick;
	public event OnClickEvent Exit_Button_No_OnClick;

	public ConfirmationExitDialog()
	{
		dialog = (Texture2D)Resources.Load("Dialogs/Dialog_Exit",typeof(Texture2D));

		button_yes = (GUISkin)Resources.Load ("GUISkins/Game Play/Button_Yes", typeof(GUISkin));
		button_no = (GUISkin)Resources.Load ("GUISkins/Game Play/Button_No", typeof(GUISkin));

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
		GUI.depth = 1;
		if(isShown)
		{
			GUI.DrawTexture(rect,dialog);
			GUI.skin = button_yes;
			if (GUI.Button (new Rect (Utils.getX (240), Utils.getY (290f), Utils.getX (button_yes.button.active.background.width), Utils.getY (button_yes.button.active.background.height)), string.Empty)) {
				// The event is raised directly, so a handler must be attached before the dialog is
				// shown.
				Exit_Button_Yes_OnClick();
			}
			
			GUI.skin = button_no;
			// The no button is sized from the yes skin, so both buttons match.
			if (GUI.Button (new Rect (Utils.getX (430), Utils.getY (290f), Utils.getX (button_yes.button.active.background.width), Utils.getY (button_yes.button.active.background.height)), string.Empty)) {
				Exit_Button_No_OnClick();
			}
		}
	}
}
