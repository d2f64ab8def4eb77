// Stand-in for the Unity engine's built-in components and assets, with only the members that src/
// and the start call. Nothing is drawn or heard: materials, sounds and particles only keep state.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode { Acceleration }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		Vector3 acceleration;

		public void AddForce(Vector3 force, ForceMode mode) => acceleration += force;
		public void MovePosition(Vector3 position) => transform.position = position;
		public void MoveRotation(Quaternion rot) => transform.rotation = rot;

		/// <summary>The physics step: forces added since the last step, then the move.</summary>
		internal void Step(float dt)
		{
			velocity += acceleration * dt;
			acceleration = Vector3.zero;
			transform.position += velocity * dt;
		}
	}

	public class Collider : Component
	{
	}

	public struct ContactPoint
	{
		public Vector3 point, normal;
	}

	public class Collision
	{
		public readonly GameObject gameObject;
		public readonly ContactPoint[] contacts;

		/// <summary>The start makes one for each side of a contact.</summary>
		public Collision(GameObject other, Vector3 point, Vector3 normal)
		{
			gameObject = other;
			contacts = new[] { new ContactPoint { point = point, normal = normal } };
		}

		public Transform transform => gameObject.transform;
		public ContactPoint GetContact(int index) => contacts[index];
	}

	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

		public Material(string name) => this.name = name;
		public Material(Material source)
		{
			name = source.name;
			colors = new Dictionary<string, Color>(source.colors);
		}

		public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
		public Color GetColor(string name) => colors.GetValueOrDefault(name);
		public void SetColor(string name, Color value) => colors[name] = value;
	}

	public class MeshRenderer : Component
	{
		public Material sharedMaterial;
		bool ownsMaterial;

		/// <summary>Reading it first gives this renderer its own copy of the shared material.</summary>
		public Material material
		{
			get
			{
				if (!ownsMaterial)
				{
					sharedMaterial = new Material(sharedMaterial);
					ownsMaterial = true;
				}
				return sharedMaterial;
			}
			set
			{
				sharedMaterial = value;
				ownsMaterial = true;
			}
		}
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, int> integers = new Dictionary<string, int>();

		public void SetInteger(string name, int value) => integers[name] = value;
		public int GetInteger(string name) => integers.GetValueOrDefault(name);
	}

	/// <summary>A blank placeholder: a name and a length in seconds.</summary>
	public class AudioClip : Object
	{
		public readonly float length;

		public AudioClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		double endsAt = -1;

		/// <summary>Turns false once the clip's length of game time has played.</summary>
		public bool isPlaying => Engine.time < endsAt;
		public void Play() => endsAt = clip is null ? -1 : Engine.time + clip.length;
		public void Stop() => endsAt = -1;
	}

	public class ParticleSystem : Component
	{
		bool emitting = true;
		float duration = 5;
		double playedAt = double.NegativeInfinity;

		public EmissionModule emission => new EmissionModule { system = this };
		public MainModule main => new MainModule { system = this };
		public bool isEmitting => emitting && Engine.time < playedAt + duration;
		public void Play() => playedAt = Engine.time;

		public struct EmissionModule
		{
			internal ParticleSystem system;
			public bool enabled { get => system.emitting; set => system.emitting = value; }
		}

		public struct MainModule
		{
			internal ParticleSystem system;
			public float duration { get => system.duration; set => system.duration = value; }
		}
	}

	public class Camera : Behaviour
	{
		/// <summary>The camera tagged "MainCamera".</summary>
		public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
	}

	/// <summary>Kept beside the Transform here; rect is where a layout group put it.</summary>
	public class RectTransform : Component
	{
		public Rect rect;
	}
}
