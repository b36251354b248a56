// Stand-in for the engine's cameras, audio and textures: an orthographic view that draws nothing,
// sources that keep their play state and volume, and blank textures.
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Projects orthographically: orthographicSize is half the screen's height in world units.
	/// </summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public float depth;
		public float nearClipPlane = 0.3f;
		public Rect rect = new Rect(0, 0, 1, 1);

		/// <summary>The enabled camera tagged MainCamera on an active object.</summary>
		public static Camera main
		{
			get { return Engine.Active().Where(g => g.tag == "MainCamera").Select(g => g.camera).FirstOrDefault(c => c != null && c.enabled); }
		}

		float PixelsPerUnit { get { return Screen.height / 2f / orthographicSize; } }

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			return new Vector3(Screen.width / 2f + p.x * PixelsPerUnit, Screen.height / 2f + p.y * PixelsPerUnit, p.z);
		}

		/// <summary>The ray starts on the near clip plane.</summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 p = new Vector3((position.x - Screen.width / 2f) / PixelsPerUnit, (position.y - Screen.height / 2f) / PixelsPerUnit, nearClipPlane);
			return new Ray(transform.position + transform.rotation * p, transform.forward);
		}
	}

	public class Texture : Object
	{
		public int width = 64, height = 64;
	}

	/// <summary>A blank clip lasts 1 s.</summary>
	public class AudioClip : Object
	{
		public float length = 1;
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	/// <summary>
	/// Keeps play state and volume; a clip that does not loop stops after its length of game time.
	/// </summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		float start = float.MaxValue;
		float paused_at = -1;

		public bool isPlaying
		{
			get { return paused_at < 0 && Time.time >= start && (loop || Time.time < start + clip.length); }
		}

		public void Play() { PlayDelayed(0); }
		public void PlayDelayed(float delay) { start = Time.time + delay; paused_at = -1; }
		public void Stop() { start = float.MaxValue; paused_at = -1; }
		public void Pause() { if (paused_at < 0) paused_at = Time.time; }

		public void UnPause()
		{
			if (paused_at < 0) return;
			if (start != float.MaxValue) start += Time.time - paused_at;
			paused_at = -1;
		}
	}
}
