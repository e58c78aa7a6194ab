/*
 * Draws the no-coins dialog with Later and More Coins buttons and raises one event per click.
 * Texture, skins and a centred rect are fixed in the constructor. isShown is public, and Hide is
 * the only method here that changes it.
 */
using UnityEngine;

public class NoCoinsDialog
{
	private GUISkin button_later;
	private GUISkin button_morecoins;
	
	private Texture2D dialog;

	public bool isShown;
	private Rect rect;

	public delegate void OnClickEvent();
	public event OnClickEvent NoCoins_Button_Later_OnClick;
	public event OnClickEvent NoCoins_Button_Morecoins_OnClick;

	public NoCoinsDialog()
	{
		dialog = (Texture2D)Resources.Load("Dialogs/Dialog_NoCoins",typeof(Texture2D));

		button_later = (GUISkin)Resources.Load ("GUISkins/Car Selection/Button_Later", typeof(GUISkin));
		button_morecoins = (GUISkin)Resources.Load ("GUISkins/Car Selection/Button_MoreCoins", typeof(GUISkin));

		rect=new Rect( Screen.width/2-Utils.getX (dialog.width)/2,
					  Screen.height/2-Utils.getY (dialog.height)/2,
					  Utils.getX (dialog.width),
					  Utils.getY (dialog.height));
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
			GUI.skin = button_later;
			// Both buttons sit at y 290, at x 240 and 430, 190 apart.
			if (GUI.Button (new Rect (Utils.getX (240), Utils.getY (290f), Utils.getX (button_later.button.active.background.width), Utils.getY (button_later.button.active.background.height)), string.Empty)) {
				NoCoins_Button_Later_OnClick();
			}
			GUI.skin = button_morecoins;
			if (GUI.Button (new Rect (Utils.getX (430), Utils.getY (290f), Utils.getX (button_morecoins.button.active.background.width), Utils.getY (button_morecoins.button.active.background.height)), string.Empty)) {
				// The event fires only on the pass where GUI.Button reports a click.
				NoCoins_Button_Morecoins_OnClick();
			}
		}
	}
}
