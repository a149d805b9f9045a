// Stand-in for the Unity engine (Unity 4 API), not the engine itself: camera, screen textures,
// animator, sound, particles, sprites and text as plain state that the scripts set and the host reads.
using System.Collections.Generic;

namespace UnityEngine {

	// An orthographic view: orthographicSize world units from the centre to the top of the screen.
	public class Camera : Behaviour {
		public float fieldOfView = 60, orthographicSize = 5;

		public static Camera main {
			get {
				GameObject go = GameObject.FindWithTag("MainCamera");
				return go ? go.GetComponent<Camera>() : null;
			}
		}

		public Vector3 ScreenToWorldPoint (Vector3 p) {
			float unit = 2 * orthographicSize / Screen.height;
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * unit, c.y + (p.y - Screen.height / 2f) * unit, c.z + p.z);
		}
	}

	// A screen texture drawn in pixelInset, in screen pixels from the bottom left.
	public class GUITexture : Behaviour {
		public Rect pixelInset;
		public bool HitTest (Vector3 screenPosition) { return pixelInset.Contains(screenPosition); }
	}

	public class GUIStyle {
	}

	public class Animator : Behaviour {
		Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public void SetBool (string name, bool value) { bools[name] = value; }
		public bool GetBool (string name) { bool v; bools.TryGetValue(name, out v); return v; }
	}

	public class AudioClip : Object {
	}

	// Plays nothing aloud; remembers what it was last asked to play.
	public class AudioSource : Behaviour {
		public float volume = 1;
		public bool loop, playOnAwake = true, isPlaying;
		public AudioClip clip, lastPlayed;

		public void Play () { isPlaying = true; lastPlayed = clip; }
		public void Stop () { isPlaying = false; }
		public void PlayOneShot (AudioClip shot) { lastPlayed = shot; }
	}

	public class ParticleSystem : Component {
		public float emissionRate;
	}

	public class SpriteRenderer : Component {
		public Color color = Color.white;
	}

	public class TextMesh : Component {
		public string text = "";
	}
}
