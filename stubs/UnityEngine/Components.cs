// Stand-in for the Unity engine: renderers, cameras, animators and sound, keeping only the state the player shows.
using System.Linq;

namespace UnityEngine
{
	public class Material : Object { }

	public class Renderer : Component
	{
		public Material material;
	}

	public class LineRenderer : Renderer
	{
		Vector3[] positions = new Vector3[2];
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
		public Vector3 GetPosition(int index) { return positions[index]; }
		public void SetWidth(float start, float end) { }
	}

	public class Camera : Behaviour
	{
		public static Camera main { get { return FindObjectsOfType<Camera>().FirstOrDefault(c => c.tag == "MainCamera"); } }
	}

	public class Animator : Behaviour
	{
		public string state;
		public void SetBool(string name, bool value) { state = name + "=" + value; }
		public void Play(string stateName) { state = stateName; }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying;
		/// <summary>
		/// Here isPlaying stays true until Stop, unlike Unity, where it turns false once a
		/// non-looping clip ends; PlayOneShot plays nothing.
		/// </summary>
		public void Play() { isPlaying = clip; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip oneShot) { }
	}

	public class Sprite : Object { }
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text;
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class Button : Behaviour
	{
		public ButtonClickedEvent onClick = new ButtonClickedEvent();

		public class ButtonClickedEvent
		{
			internal System.Collections.Generic.List<System.Action> calls = new System.Collections.Generic.List<System.Action>();
			public void AddListener(System.Action call) { calls.Add(call); }
			public void Invoke() { foreach (System.Action call in calls.ToList()) call(); }
		}
	}
}
