/*
 * Sprite button that shows texture2 while a mouse press that began inside it is held, and raises
 * TouchDown_Click_Event when the release is also inside. Input is ignored while
 * MainMenuSceneScript.disableButtons is set.
 */
using UnityEngine;

public class Button : MonoBehaviour {
	public Sprite texture1;
	public Sprite texture2;
	private SpriteRenderer render;
	
	public event System.Action TouchDown_Click_Event;
	private iTween.EaseType easeType;
	
	// Use this for initialization
	void Start () {
		Screen.orientation=ScreenOrientation.LandscapeLeft;
		render=(SpriteRenderer)this.gameObject.GetComponent(typeof(SpriteRenderer)).renderer;
	}
	
	void Update ()
	{
		if (!MainMenuSceneScript.disableButtons) {
						// Flips y to a top-left origin so the point matches the Rect built by
						// createRect.
						Vector2 vector2 = new Vector2 (Input.mousePosition.x, Screen.height - Input.mousePosition.y);
		
						if (Input.GetMouseButtonDown (0)) {
		
								if (createRect ().Contains (vector2)) {
			
										render.sprite = texture2;
				
								}
						} else if (Input.GetMouseButtonUp (0)) {
		
								// Any release restores the normal sprite, even outside the button;
								// only a release inside fires the event.
								render.sprite = texture1;
				
								if (createRect ().Contains (vector2)) {
										if (TouchDown_Click_Event != null) {
												TouchDown_Click_Event ();
										}
								}
				
						}
				}
	}
	
	
		Rect createRect()
		{
				// Centred on the object's screen point, with y measured from the top; size is the
				// sprite's pixel size passed through Utils.getX and Utils.getY.
				return new Rect( Camera.main.WorldToScreenPoint(transform.position).x - (Utils.getX(render.sprite.rect.width)/2), Screen.height - Camera.main.WorldToScreenPoint(transform.position).y - (Utils.getY(render.sprite.rect.height)/2), Utils.getX(render.sprite.rect.width) , Utils.getY (render.sprite.rect.height));
		}
}
