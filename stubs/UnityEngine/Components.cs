// Stand-in for Unity's built-in components: camera, renderers, animator, audio and 2D physics bodies.
// Physics is not simulated: bodies keep their fields, and contacts come from the host (EngineHost.Contact).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	// An orthographic camera on a 1080 x 1920 screen.
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;

		public static Camera main {
			get {
				GameObject go = GameObject.FindGameObjectsWithTag ("MainCamera").FirstOrDefault (g => g.GetComponent<Camera> () != null);
				return go != null ? go.GetComponent<Camera> () : null;
			}
		}

		public int pixelWidth { get { return 1080; } }
		public int pixelHeight { get { return 1920; } }

		public Vector3 ViewportToWorldPoint (Vector3 position) {
			float height = orthographicSize * 2f;
			float width = height * pixelWidth / pixelHeight;
			Vector3 center = transform.position;
			return new Vector3 (center.x + (position.x - 0.5f) * width, center.y + (position.y - 0.5f) * height, center.z + position.z);
		}

		public Vector3 ScreenToWorldPoint (Vector3 position) {
			return ViewportToWorldPoint (new Vector3 (position.x / pixelWidth, position.y / pixelHeight, position.z));
		}
	}

	public class Sprite : Object
	{
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class LineRenderer : Renderer
	{
		readonly List<Vector3> positions = new List<Vector3> ();

		public int positionCount {
			get { return positions.Count; }
			set {
				while (positions.Count < value) {
					positions.Add (Vector3.zero);
				}
				positions.RemoveRange (value, positions.Count - value);
			}
		}

		public void SetPosition (int index, Vector3 position) {
			positions [index] = position;
		}
	}

	public class Animator : Behaviour
	{
		internal string trigger = string.Empty;

		public void SetTrigger (string name) {
			trigger = name;
		}
	}

	public class AudioSource : Behaviour
	{
	}

	public enum RigidbodyType2D
	{
		Dynamic, Kinematic, Static
	}

	public enum ForceMode2D
	{
		Impulse
	}

	public class Rigidbody2D : Component
	{
		public RigidbodyType2D bodyType;
		public bool freezeRotation;
		public float gravityScale = 1f;
		public float mass = 1f;
		public Vector2 velocity;

		public void AddForce (Vector2 force, ForceMode2D mode) {
			velocity = velocity + force * (1f / mass);
		}
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
	}

	public class EdgeCollider2D : Collider2D
	{
		public Vector2[] points = new Vector2[0];
	}

	public class SurfaceEffector2D : Behaviour
	{
		public float speed;
	}

	public class Collision2D
	{
		readonly GameObject _gameObject;

		internal Collision2D (GameObject other) {
			_gameObject = other;
		}

		public GameObject gameObject { get { return _gameObject; } }
	}

	public struct RaycastHit2D
	{
		public Collider2D collider { get; internal set; }
	}

	public static class Physics2D
	{
		// No physics world: nothing lies in the way.
		public static RaycastHit2D Linecast (Vector2 start, Vector2 end, int layerMask) {
			return new RaycastHit2D ();
		}
	}

	public static class LayerMask
	{
		// No layers are defined.
		public static int NameToLayer (string layerName) {
			return -1;
		}
	}
}
