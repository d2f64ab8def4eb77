// Stand-in for the Unity engine: objects, game objects, components and transforms, with only the
// members that src/ and the start call. Written from those callers; transforms compose by
// translation only.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name { get; set; }
		internal bool destroyed;

		/// <summary>False for null and for a destroyed object, as in Unity.</summary>
		public static implicit operator bool(Object obj) => obj is not null && !obj.destroyed;

		public static GameObject Instantiate(GameObject original) => Engine.Copy(original, null);
		public static GameObject Instantiate(GameObject original, Transform parent) => Engine.Copy(original, parent);

		/// <summary>Done at the end of the frame.</summary>
		public static void Destroy(GameObject obj) => Engine.destroyQueue.Add(obj);
		public static void DontDestroyOnLoad(GameObject target) => target.kept = true;

		internal Object Clone() => (Object)MemberwiseClone();
	}

	public class GameObject : Object
	{
		public readonly Transform transform;
		public string tag = "Untagged";
		public int layer;
		public bool activeSelf { get; private set; } = true;
		internal bool kept;
		internal readonly List<Component> components = new List<Component>();

		/// <summary>A new object is a root of the open scene.</summary>
		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			Engine.roots.Add(this);
		}

		public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public bool CompareTag(string tag) => this.tag == tag;

		public void SetActive(bool value)
		{
			if (activeSelf == value)
				return;
			bool wasActive = activeInHierarchy;
			activeSelf = value;
			if (wasActive != activeInHierarchy && !Engine.building && Engine.InScene(this))
				Engine.Activate(this, value);
		}

		public void SendMessage(string methodName, object value)
		{
			foreach (Component component in components.ToList())
				Engine.Send(component, methodName, value);
		}

		public static GameObject Find(string name) => Engine.Active().FirstOrDefault(g => g.name == name);
		public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Active().Where(g => g.CompareTag(tag)).ToArray();
	}

	public class Component : Object
	{
		public GameObject gameObject;
		internal bool awoken, started;

		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();

		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t is not null; t = t.parent)
				if (t.gameObject.GetComponent<T>() is T found)
					return found;
			return default;
		}

		public T GetComponentInChildren<T>() => Engine.Tree(gameObject).Select(g => g.GetComponent<T>()).FirstOrDefault(c => c is not null);
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>Runs to the first yield at once; the frame loop resumes it.</summary>
		public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion rotation;
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 position
		{
			get => parentTransform is null ? localPosition : parentTransform.position + localPosition;
			set => localPosition = parentTransform is null ? value : value - parentTransform.position;
		}

		public Vector3 eulerAngles => rotation.eulerAngles;
		public Vector3 up => rotation * Vector3.up;
		public Transform parent { get => parentTransform; set => SetParent(value); }
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];

		public void SetPositionAndRotation(Vector3 position, Quaternion rotation)
		{
			this.position = position;
			this.rotation = rotation;
		}

		/// <summary>Keeps the world position.</summary>
		public void SetParent(Transform parent)
		{
			Vector3 world = position;
			Attach(parent);
			position = world;
		}

		/// <summary>Keeps the local position.</summary>
		internal void Attach(Transform parent)
		{
			Detach();
			parentTransform = parent;
			if (parent is null)
				Engine.roots.Add(gameObject);
			else
				parent.children.Add(this);
		}

		internal void Detach()
		{
			if (parentTransform is null)
				Engine.roots.Remove(gameObject);
			else
				parentTransform.children.Remove(this);
		}
	}
}
