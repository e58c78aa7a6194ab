/*
 * Draws the not-enough-cash dialog with a single OK button that raises NoCash_Button_Ok_OnClick.
 * The texture, skin and centred rect are loaded once in the constructor, and Show and Hide toggle
 * isShown, which OnGUI checks before drawing.
 */
using UnityEngine;

public class NotEnoughCashDialog
{
	private GUISkin button_ok;
	
	private Texture2D dialog;

	public bool isShown;
	private Rect rect;

	public delegate void OnClickEvent();
	public event OnClickEvent NoCash_Button_Ok_OnClick;

	public NotEnoughCashDialog()
	{
		dialog = (Texture2D)Resources.Load("Dialogs/Dialog_NotEnoughCash",typeof(Texture2D));

		button_ok = (GUISkin)Resources.Load ("GUISkins/Car Selection/Button_Ok", typeof(GUISkin));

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
			GUI.skin = button_ok;
			// The lone button sits at x 350, the same x as the pause dialog's middle button.
			if (GUI.Button (new Rect (Utils.getX (350), Utils.getY (290f), Utils.getX (button_ok.button.active.background.width), Utils.getY (button_ok.button.active.background.height)), string.Empty)) {
				NoCash_Button_Ok_OnClick();
			}
		}
	}
}
