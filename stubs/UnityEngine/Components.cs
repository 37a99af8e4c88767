// Stand-in for Unity's physics, rendering, camera, sound and text components: not Unity's code,
// only the members that the game's scripts and host call. Engine moves and shows them.
namespace UnityEngine
{
	public sealed class Rigidbody : Component
	{
		public bool isKinematic { get; set; }
		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }

		/// <summary>A push over one physics step on a body of mass 1, as Unity's default force mode.</summary>
		public void AddForce(Vector3 force)
		{
			if (!isKinematic)
				velocity += force * Engine.Step;
		}

		public void AddTorque(float x, float y, float z)
		{
			if (!isKinematic)
				angularVelocity += new Vector3(x, y, z) * Engine.Step;
		}
	}

	/// <summary>A box of the given size around its object's position; every collider is a trigger.</summary>
	public sealed class Collider : Component
	{
		public Vector3 size = new Vector3(1, 1, 1);

		internal bool Overlaps(Collider other)
		{
			Vector3 a = transform.position, b = other.transform.position;
			return System.Math.Abs(a.x - b.x) * 2 < size.x + other.size.x
				&& System.Math.Abs(a.y - b.y) * 2 < size.y + other.size.y
				&& System.Math.Abs(a.z - b.z) * 2 < size.z + other.size.z;
		}
	}

	public sealed class Material : Object
	{
		public Color color { get; set; }
	}

	public sealed class Renderer : Component
	{
		public Material material { get; set; } = new Material();
		public bool isVisible { get; internal set; }

		internal override Component Clone()
		{
			Renderer clone = (Renderer)base.Clone();
			clone.material = new Material { color = material.color };
			return clone;
		}
	}

	/// <summary>An orthographic camera looking along z.</summary>
	public sealed class Camera : Component
	{
		public float orthographicSize { get; set; } = 5;

		float halfWidth => orthographicSize * Screen.width / Screen.height;

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (2 * position.x / Screen.width - 1) * halfWidth,
				c.y + (2 * position.y / Screen.height - 1) * orthographicSize, c.z + position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 c = transform.position;
			return new Vector3(((position.x - c.x) / halfWidth + 1) * Screen.width / 2,
				((position.y - c.y) / orthographicSize + 1) * Screen.height / 2, position.z - c.z);
		}

		/// <summary>Whether the position lies in the camera's view; not Unity's API, the host and Engine use it.</summary>
		public bool Sees(Vector3 position)
		{
			Vector3 p = WorldToScreenPoint(position);
			return p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height;
		}
	}

	public sealed class AudioClip : Object
	{
	}

	/// <summary>Plays nothing aloud: each clip's name is recorded for the host.</summary>
	public sealed class AudioSource : Component
	{
		public void PlayOneShot(AudioClip clip) => Engine.played.Add(clip.name);
	}

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight }

	public sealed class GUIText : Component
	{
		public string text { get; set; }
		public TextAnchor anchor { get; set; }
		public Vector2 pixelOffset { get; set; }
	}
}
