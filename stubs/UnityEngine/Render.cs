// Stand-in for the Unity engine: cameras (orthographic, looking along +z), renderers, textures, the
// immediate-mode GUI (draws kept for the start to show), audio and animation. Nothing is drawn or heard:
// what a player would see is kept on the objects, and what they would hear goes to the event log.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ScaleMode { StretchToFill }
	public enum FontStyle { Normal, Bold }
	public enum WrapMode { Default, Loop }
	public enum AudioRolloffMode { Logarithmic, Linear }

	public class Camera : Behaviour
	{
		public float orthographicSize = 2.4f;

		public static Camera main
		{
			get { return Host.Active().Where(g => g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
		}

		float PixelsPerUnit { get { return Screen.height / (2 * orthographicSize); } }

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) * PixelsPerUnit + Screen.width / 2f, (p.y - c.y) * PixelsPerUnit + Screen.height / 2f, p.z - c.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 s)
		{
			Vector3 c = transform.position;
			return new Vector3((s.x - Screen.width / 2f) / PixelsPerUnit + c.x, (s.y - Screen.height / 2f) / PixelsPerUnit + c.y, s.z + c.z);
		}

		public Ray ScreenPointToRay(Vector3 s) { return new Ray(ScreenToWorldPoint(new Vector3(s.x, s.y, 0)), Vector3.forward); }
	}

	public class Material
	{
		public Color color = Color.white;
	}

	public class Renderer : Component
	{
		public Material material = new Material();
		internal override void Copied() { material = new Material { color = material.color }; }
	}

	public class MeshRenderer : Renderer { }

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class Sprite : Object
	{
		public Rect rect;
		public Sprite(string name, float width, float height) { this.name = name; rect = new Rect(0, 0, width, height); }
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Rect pixelInset;
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class GUIStyleState
	{
		public Texture2D background;
		public Color textColor;
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState(), active = new GUIStyleState();
		public int fontSize;
		public FontStyle fontStyle;
	}

	public class GUISkin : Object
	{
		public GUIStyle button = new GUIStyle(), label = new GUIStyle();
		public GUISkin(string name, Texture2D background)
		{
			this.name = name;
			button.normal.background = button.active.background = background;
		}
	}

	public static class GUI
	{
		public static GUISkin skin;
		public static int depth;
		public static bool enabled = true;
		internal static object hot;

		static void Draw(string kind, Rect rect, string name) { Host.draws.Add(new GuiDraw { kind = kind, rect = rect, name = name }); }

		public static void DrawTexture(Rect rect, Texture texture) { Draw("texture", rect, texture == null ? "" : texture.name); }
		/// <summary>
		/// The scale mode is ignored in this stub; Unity fits the texture into the rect according
		/// to the mode.
		/// </summary>
		public static void DrawTexture(Rect rect, Texture texture, ScaleMode mode) { DrawTexture(rect, texture); }
		public static void Label(Rect rect, string text) { Draw("label", rect, text); }

		// True when the pointer was let go inside the rect this frame after a press that began inside the
		// same button, drawn in this scene (GUI coordinates: top left origin).
		public static bool Button(Rect rect, string text)
		{
			Draw(enabled ? "button" : "button (off)", rect, skin == null ? text : skin.name);
			bool inside = rect.Contains(new Vector2(Host.pointer.x, Screen.height - Host.pointer.y));
			if (Host.down && inside)
				hot = rect;
			return enabled && Host.up && inside && Equals(hot, rect);
		}
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop, playOnAwake = true, isPlaying;
		public float volume = 1, pitch = 1;
		public AudioRolloffMode rolloffMode;

		public void Play()
		{
			isPlaying = true;
			if (clip != null)
				Host.Log("sound " + clip.name + (loop ? " (loop)" : ""));
		}
		/// <summary>
		/// The delay is ignored here and the sound starts at once; Unity starts it after that many
		/// seconds.
		/// </summary>
		public void PlayDelayed(float delay) { Play(); }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip sound)
		{
			if (sound != null)
				Host.Log("sound " + sound.name);
		}
	}

	public class AnimationState
	{
		public int layer;
	}

	public class Animation : Behaviour
	{
		public WrapMode wrapMode;
		public string playing;
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				// A name with no clip gets a new state in this stub; Unity gives null for it.
				if (!states.TryGetValue(name, out s))
					states[name] = s = new AnimationState();
				return s;
			}
		}

		/// <summary>
		/// Always true here, and nothing animates; Unity returns false when the clip cannot be
		/// played.
		/// </summary>
		public bool Play(string name) { playing = name; return true; }
		/// <summary>
		/// The fade length is ignored; Unity blends over that many seconds.
		/// </summary>
		public void CrossFade(string name, float fadeLength) { playing = name; }
	}
}
