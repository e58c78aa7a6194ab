/*
 * Draws the rate-us dialog with Sure and Later buttons and raises one event per click. The
 * constructor loads the texture and two skins and centres the rect once. Show and Hide toggle
 * isShown, and OnGUI draws only while it is set.
 */
using UnityEngine;

public class RateUsDialog
{
	private GUISkin button_sure;
	private GUISkin button_later;
	
	private Texture2D dialog;

	public bool isShown;
	private Rect rect;

	public delegate void OnClickEvent();
	public event OnClickEvent RateUs_Button_Sure_OnClick;
	public event OnClickEvent RateUs_Button_Later_OnClick;

	public RateUsDialog()
	{
		dialog = (Texture2D)Resources.Load("Dialogs/Dialog_RateUs",typeof(Texture2D));

		button_sure = (GUISkin)Resources.Load ("GUISkins/Main Menu/Button_Sure", typeof(GUISkin));
		button_later = (GUISkin)Resources.Load ("GUISkins/Main Menu/Button_Later", typeof(GUISkin));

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
			GUI.skin = button_sure;
			// Sure sits at x 240 and Later at x 430, both at y 290, sized from their skins' active
			// backgrounds.
			if (GUI.Button (new Rect (Utils.getX (240), Utils.getY (290f), Utils.getX (button_sure.button.active.background.width), Utils.getY (button_sure.button.active.background.height)), string.Empty)) {
				RateUs_Button_Sure_OnClick();
			}
			GUI.skin = button_later;
			if (GUI.Button (new Rect (Utils.getX (430), Utils.getY (290f), Utils.getX (button_later.button.active.background.width), Utils.getY (button_later.button.active.background.height)), string.Empty)) {
				RateUs_Button_Later_OnClick();
			}
		}
	}
}
