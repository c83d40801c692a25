// Stand-in for the Unity engine: colliders, bodies, renderers, camera, particles, animator and audio (no physics or drawing).
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}
	public class BoxCollider : Collider { }

	public class Collider2D : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}
	public class BoxCollider2D : Collider2D { }
	public class CircleCollider2D : Collider2D { }

	/// <summary>What OnCollisionEnter2D receives: the other object.</summary>
	public class Collision2D
	{
		readonly Collider2D other;
		public Collision2D(Collider2D other) { this.other = other; }
		public Collider2D collider { get { return other; } }
		public Transform transform { get { return other.transform; } }
		public GameObject gameObject { get { return other.gameObject; } }
	}

	/// <summary>
	/// Contacts are not simulated, so a body that could meet the ground (it has a collider) holds
	/// still; one with no collider meets nothing in Unity either, and flies by its velocity under
	/// gravity unless it is kinematic.
	/// </summary>
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public bool isKinematic;
		public float gravityScale = 1f;

		internal static void Step(float dt)
		{
			foreach (GameObject go in Host.Objects())
			{
				Rigidbody2D body = go.GetComponent<Rigidbody2D>();
				if (body == null || body.isKinematic || !go.activeInHierarchy || go.GetComponent<Collider2D>() != null) continue;
				body.velocity.y -= 9.81f * body.gravityScale * dt;
				go.transform.position += (Vector3)(body.velocity * dt);
			}
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}
	public class SpriteRenderer : Renderer
	{
		public Color color = Color.white;
	}
	public class LineRenderer : Renderer
	{
		public Vector3[] points = new Vector3[2];
		public void SetPosition(int index, Vector3 position) { points[index] = position; }
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 3.6f;
		public Rect rect = new Rect(0, 0, 1, 1);

		/// <summary>The camera tagged MainCamera, else the first camera in the scene.</summary>
		public static Camera main
		{
			get
			{
				Camera any = null;
				foreach (GameObject go in Host.Objects())
				{
					if (!go.activeInHierarchy) continue;
					Camera c = go.GetComponent<Camera>();
					if (c == null) continue;
					if (go.tag == "MainCamera") return c;
					if (any == null) any = c;
				}
				return any;
			}
		}

		float UnitsPerPixel { get { return 2f * orthographicSize / Screen.height; } }

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * UnitsPerPixel, c.y + (p.y - Screen.height / 2f) * UnitsPerPixel, p.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) / UnitsPerPixel + Screen.width / 2f, (p.y - c.y) / UnitsPerPixel + Screen.height / 2f, p.z);
		}
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }
	}

	/// <summary>Holds the state and parameters the scripts set; nothing is animated.</summary>
	public class Animator : Behaviour
	{
		public int state;
		public string lastTrigger;
		public readonly System.Collections.Generic.Dictionary<string, bool> bools = new System.Collections.Generic.Dictionary<string, bool>();
		public float speed = 1f;
		public void Play(int stateNameHash) { state = stateNameHash; }
		public void SetTrigger(string name) { lastTrigger = name; }
		public void SetBool(string name, bool value) { bools[name] = value; }
	}

	/// <summary>Plays nothing aloud: it keeps the clip, volume and mute, and whether it plays.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool mute, loop;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { }
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public Vector2 point;
	}

	public static class LayerMask
	{
		public static int NameToLayer(string layerName) { return 0; }
	}

	/// <summary>No physics is simulated: a ray meets the nearest active trigger or collider whose object lies on it (within half a unit).</summary>
	public static class Physics2D
	{
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			RaycastHit2D hit = new RaycastHit2D();
			float best = distance;
			Vector2 d = direction * (1f / System.Math.Max(direction.magnitude, 1e-5f));
			foreach (GameObject go in Host.Objects())
			{
				Collider2D c = go.GetComponent<Collider2D>();
				if (c == null || !c.enabled || !go.activeInHierarchy) continue;
				Vector2 p = go.transform.position;
				Vector2 rel = p - origin;
				float along = rel.x * d.x + rel.y * d.y;
				if (along < 0 || along > best) continue;
				Vector2 foot = origin + d * along;
				if (Vector2.Distance(foot, p) > 0.5f) continue;
				best = along;
				hit.collider = c;
				hit.point = foot;
			}
			return hit;
		}
	}
}
