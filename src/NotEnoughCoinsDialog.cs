/*
 * Draws the not-enough-coins dialog texture in a rect centred at construction whenever its public
 * isShown flag is true; it has no buttons or events.
 */
using UnityEngine;

public class NotEnoughCoinsDialog
{
	private Texture2D dialog;

	public bool isShown;
	private Rect rect;

	public NotEnoughCoinsDialog()
	{
		dialog = (Texture2D)Resources.Load("Dialogs/Dialog_NotEnoughCoins",typeof(Texture2D));

		rect=new Rect( Screen.width/2-Utils.getX (dialog.width)/2,
					  Screen.height/2-Utils.getY (dialog.height)/2,
					  Utils.getX (dialog.width),
					  Utils.getY (dialog.height));
	}

	public void OnGUI()
	{
		GUI.depth = 1;
		if(isShown)
		{
			GUI.DrawTexture(rect,dialog);
		}
	}
}
