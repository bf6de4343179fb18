// Stand-in for the Unity engine's built-in components and assets: Camera, AudioSource (plays nothing, keeps its state),
// AudioListener, Animation (plays nothing), Rigidbody2D (2-D gravity on the object's position), AudioClip and Texture.
using System.Collections.Generic;

namespace UnityEngine {
	public class Camera : Behaviour {
		public Rect rect = new Rect(0f, 0f, 1f, 1f);
		public float orthographicSize = 1f;
		public static Camera current;
		public static Camera main {
			get {
				foreach (GameObject g in EngineHost.objects) {
					if (g.tag != "MainCamera" || !g.activeInHierarchy) continue;
					Camera c = g.GetComponent<Camera>();
					if (c != null && c.enabled) return c;
				}
				return null;
			}
		}
		/// <summary>Pixels from the bottom-left of the screen, for an orthographic camera centred on its position.</summary>
		public Vector3 WorldToScreenPoint(Vector3 p) {
			float halfH = orthographicSize, halfW = orthographicSize * Screen.width / Screen.height;
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x + halfW) / (2 * halfW) * Screen.width, (p.y - c.y + halfH) / (2 * halfH) * Screen.height, p.z - c.z);
		}
		internal bool Sees(Vector3 p) {
			Vector3 c = transform.position;
			return System.Math.Abs(p.y - c.y) <= orthographicSize && System.Math.Abs(p.x - c.x) <= orthographicSize * Screen.width / Screen.height;
		}
	}

	public class AudioListener : Behaviour { }

	public class AudioSource : Behaviour {
		float vol = 1f;
		public AudioClip clip;
		public bool mute;
		public float volume { get { return vol; } set { vol = Mathf.Clamp01(value); } }
		public void Play() { }
		public void Stop() { }
		public void PlayOneShot(AudioClip sound) { }
	}

	public class Animation : Behaviour {
		public bool Play() { return true; }
	}

	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public Rigidbody2D() { EngineHost.bodies.Add(this); }
		internal void Step(float dt) {
			velocity = new Vector2(velocity.x, velocity.y - 9.81f * dt);
			transform.position = transform.position + new Vector3(velocity.x * dt, velocity.y * dt, 0f);
		}
	}

	public class AudioClip : Object { }
	public class Texture : Object { }
}
