// Stand-in for the Unity engine's physics, audio and view components: they keep and record what they are asked; nothing is simulated, played or drawn.
namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
		/// <summary>
		/// AddForce only logs here and leaves velocity unchanged, unlike Unity, where the force
		/// changes the body's motion.
		/// </summary>
		public void AddForce(Vector3 force) { Engine.Log("force " + force + " on " + name); }
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	public class CapsuleCollider : Collider { }

	public struct ContactPoint
	{
		public Vector3 point;
	}

	public class Collision
	{
		public Collider collider;
		public ContactPoint[] contacts = new ContactPoint[0];
		public Vector3 relativeVelocity;
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public class AudioClip : Object { }

	public class AudioSource : Component
	{
		public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }
		public void PlayOneShot(AudioClip clip, float volume) { Engine.Log("sound " + (clip ? clip.name : "(none)") + " from " + name); }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { Engine.Log("sound " + (clip ? clip.name : "(none)") + " at " + position); }
	}

	public class AudioListener : Behaviour { }

	public class Camera : Behaviour
	{
		public float farClipPlane = 1000;
	}

	// material stands for this renderer's own material: its colour is the renderer's.
	public class Material
	{
		readonly Renderer owner;
		internal Material(Renderer owner) { this.owner = owner; }
		public Color color { get { return owner.color; } set { owner.color = value; } }
	}

	public class Renderer : Component
	{
		public Color color = Color.white;
		public Material material { get { return new Material(this); } }
	}

	public class Animation : Component
	{
		public void Play(string animation) { Engine.Log("animation " + animation + " on " + name); }
	}
}
