// Stand-in for the Unity engine: GUI elements, renderers, particles and audio, all as plain data.
// Art and sound are blank placeholders: a named Texture2D, Font or AudioClip with no content.

namespace UnityEngine
{
	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class Font : Object { }
	public class Material : Object { public Color color = Color.white; }
	public class AudioClip : Object { public float length; }

	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Rect pixelInset;

		/// <summary>Whether a screen point lies in pixelInset moved by transform.position times the screen size.</summary>
		public bool HitTest(Vector3 screenPosition)
		{
			Vector3 p = transform.position;
			var r = new Rect(pixelInset.x + p.x * Screen.width, pixelInset.y + p.y * Screen.height, pixelInset.width, pixelInset.height);
			return r.Contains(screenPosition);
		}
	}

	public class GUIText : Behaviour
	{
		public string text = "";
		public Vector2 pixelOffset;
		public Font font;
		public Material material = new Material();
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class ParticleEmitter : Component
	{
		public bool emit;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop, mute;
		public AudioRolloffMode rolloffMode;
		bool playing;

		public bool isPlaying => playing && enabled;

		public void Play()
		{
			if (!enabled || clip == null) return;
			playing = true;
			Engine.sounds.Add((this, clip, false));
		}

		public void Stop() => playing = false;

		public void PlayOneShot(AudioClip oneShot)
		{
			if (enabled && oneShot != null) Engine.sounds.Add((this, oneShot, true));
		}

		internal override void OnEnabledChanged()
		{
			if (!enabled) playing = false;
		}
	}
}
