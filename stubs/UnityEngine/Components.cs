// Stand-in for the engine's built-in components and assets (UnityEngine: Rigidbody, colliders,
// WheelCollider, Physics.Raycast, Collision, renderers, Camera, AudioSource, Animation, TextMesh,
// GUITexture, textures, materials), written from what the game's scripts call. No body is
// simulated: the host sets wheel rpm and slip and sends the trigger and collision messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum RigidbodyConstraints { FreezeRotationY = 32 }

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public float mass = 1;
		public float drag;
		public Vector3 velocity;
		public RigidbodyConstraints constraints;
		public bool freezeRotation;
		public Vector3 centerOfMass;
	}

	public class Collider : Component
	{
		public bool isTrigger;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public class WheelCollider : Collider
	{
		public float radius = 0.5f;
		public Vector3 center;
		public float suspensionDistance = 0.1f;
		public float motorTorque;
		public float brakeTorque;
		public float steerAngle;
		/// <summary>Set by the host, as the simulation would.</summary>
		public float rpm;
		/// <summary>Set by the host; GetGroundHit hands it on in WheelHit.</summary>
		public float sidewaysSlip;

		/// <summary>Casts down from the wheel centre over suspension plus radius, ignoring triggers.</summary>
		public bool GetGroundHit(out WheelHit hit)
		{
			hit = new WheelHit();
			Vector3 origin = transform.TransformPoint(center);
			if (!Physics.Cast(origin, -transform.up, out RaycastHit ground, suspensionDistance + radius, ~0, true)) return false;
			hit.point = ground.point;
			hit.sidewaysSlip = sidewaysSlip;
			return true;
		}
	}

	public struct WheelHit
	{
		public Vector3 point;
		public float sidewaysSlip;
	}

	public struct RaycastHit
	{
		public float distance;
		public Vector3 point;
		public Collider collider;
		public Transform transform => collider?.transform;
	}

	public static class Physics
	{
		/// <summary>Without a mask, every layer but 2 ("Ignore Raycast"), as the engine's default.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) =>
			Cast(origin, direction, out hitInfo, maxDistance, ~(1 << 2), false);

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) =>
			Cast(origin, direction, out hitInfo, maxDistance, layerMask, false);

		/// <summary>Nearest hit on the active box colliders' world boxes (axis-aligned), skipping a box that holds the origin.</summary>
		internal static bool Cast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask, bool skipTriggers)
		{
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized;
			float best = float.MaxValue;
			foreach (var go in EngineHost.Live().Where(g => (layerMask & (1 << g.layer)) != 0).ToList())
				foreach (var box in go.components.OfType<BoxCollider>()) {
					if (skipTriggers && box.isTrigger) continue;
					Vector3 c = box.transform.TransformPoint(box.center);
					Vector3 s = Vector3.Scale(box.transform.lossyScale, box.size);
					Vector3 half = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)) / 2;
					float t = Enter(origin - c, d, half);
					if (t > 0 && t <= maxDistance && t < best) {
						best = t;
						hitInfo = new RaycastHit { distance = t, point = origin + d * t, collider = box };
					}
				}
			return best < float.MaxValue;
		}

		/// <summary>Distance at which a ray from o (relative to the box centre) enters the box; -1 for a miss or an origin inside.</summary>
		static float Enter(Vector3 o, Vector3 d, Vector3 half)
		{
			float tmin = float.MinValue, tmax = float.MaxValue;
			float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, hs = { half.x, half.y, half.z };
			for (int i = 0; i < 3; i++) {
				if (Math.Abs(ds[i]) < 1e-7f) {
					if (Math.Abs(os[i]) > hs[i]) return -1;
					continue;
				}
				float t1 = (-hs[i] - os[i]) / ds[i], t2 = (hs[i] - os[i]) / ds[i];
				tmin = Math.Max(tmin, Math.Min(t1, t2));
				tmax = Math.Min(tmax, Math.Max(t1, t2));
			}
			return tmin <= tmax && tmin > 0 ? tmin : -1;
		}
	}

	public struct ContactPoint
	{
		public Vector3 point;
	}

	/// <summary>Made by the host for an OnCollisionEnter message.</summary>
	public class Collision
	{
		public Collision(GameObject other, params Vector3[] contactPoints)
		{
			gameObject = other;
			contacts = contactPoints.Select(p => new ContactPoint { point = p }).ToArray();
		}

		public GameObject gameObject { get; }
		public Transform transform => gameObject.transform;
		public ContactPoint[] contacts { get; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class MeshRenderer : Renderer { }

	public class Camera : Behaviour
	{
		/// <summary>The active, enabled camera tagged "MainCamera".</summary>
		public static Camera main => EngineHost.Live().Where(g => g.tag == "MainCamera")
			.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
	}

	public class AudioClip : Object
	{
		public float length { get; private set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
			new AudioClip { name = name, length = (float)lengthSamples / frequency };
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool mute;
		public float volume = 1;
		public float pitch = 1;
		double playedAt = double.NaN;

		/// <summary>True until the clip's length of scaled time has passed since Play, or for good with loop.</summary>
		public bool isPlaying => clip != null && !double.IsNaN(playedAt) && (loop || EngineHost.time - playedAt < clip.length);

		public void Play()
		{
			playedAt = EngineHost.time;
			EngineHost.Played.Add(clip?.name);
		}

		public void PlayOneShot(AudioClip clip) => EngineHost.Played.Add(clip?.name);

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => EngineHost.Played.Add(clip?.name);
	}

	public class AnimationClip : Object
	{
		/// <summary>Set by the host: how long the clip plays.</summary>
		public float length;
	}

	public class Animation : Behaviour
	{
		public AnimationClip clip;
		readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
		AnimationClip playing;
		double playedAt;

		public void AddClip(AnimationClip clip, string newName) => clips[newName] = clip;

		public bool Play() => Begin(clip);

		/// <summary>Plays the named clip for its length.</summary>
		public bool Play(string animation) => Begin(clips.TryGetValue(animation, out var c) ? c : null);

		public bool isPlaying => playing != null && EngineHost.time - playedAt < playing.length;

		bool Begin(AnimationClip c)
		{
			if (c == null) return false;
			playing = c;
			playedAt = EngineHost.time;
			return true;
		}

		/// <summary>Plays the default clip when the object starts, as the engine does by default.</summary>
		void Start() => Play();
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class Texture : Object { }

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { }
	}

	public class Material : Object { }

	public abstract class GUIElement : Behaviour
	{
		public abstract bool HitTest(Vector3 screenPosition);
	}

	public class GUITexture : GUIElement
	{
		public Texture texture;
		public Rect pixelInset;

		/// <summary>The rect at transform.position (a viewport fraction) plus pixelInset, in pixels with y up.</summary>
		public override bool HitTest(Vector3 screenPosition)
		{
			Vector3 p = transform.position;
			float x = p.x * Screen.width + pixelInset.x, y = p.y * Screen.height + pixelInset.y;
			return screenPosition.x >= x && screenPosition.x <= x + pixelInset.width
				&& screenPosition.y >= y && screenPosition.y <= y + pixelInset.height;
		}
	}
}
