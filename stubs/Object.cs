// Stand-in for Unity 4's engine (namespace UnityEngine), written for this project because Unity
// can't be had here: objects, components, transforms and messages, only what the scripts call.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b) { return ReferenceEquals(a ? a : null, b ? b : null); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return this == o as Object; }
		public override int GetHashCode() { return base.GetHashCode(); }

		// Clones the whole hierarchy of the original; fields of the clones that point into the
		// original hierarchy point to the clones. Returns the clone of what was passed.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var clones = new Dictionary<Object, Object>();
			GameObject clone = Clone(source, null, clones);
			foreach (Object copy in clones.Values)
				for (System.Type type = copy.GetType(); type != typeof(Object); type = type.BaseType)
					foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (field.GetValue(copy) is Object value && clones.TryGetValue(value, out Object pointed))
							field.SetValue(copy, pointed);
			clone.name = source.name + "(Clone)";
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			return clones[original];
		}

		static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> clones)
		{
			var copy = new GameObject(source.name);
			clones[source] = copy;
			clones[source.transform] = copy.transform;
			copy.transform.position = source.transform.position;
			copy.transform.rotation = source.transform.rotation;
			copy.transform.localScale = source.transform.localScale;
			copy.transform.parent = parent;
			foreach (Component component in source.components)
				if (!(component is Transform))
				{
					var twin = (Component)component.MemberwiseClone();
					if (twin is MonoBehaviour behaviour)
						behaviour.started = false;
					if (twin is Renderer renderer)
						renderer.material = new Material(renderer.material);
					copy.components.Add(twin);
					clones[component] = twin;
				}
			foreach (Transform child in source.transform.children)
				Clone(child.gameObject, copy.transform, clones);
			return copy;
		}

		// Takes effect at the end of the frame.
		public static void Destroy(Object obj) { Engine.destroying.Add(obj); }

		public static Object[] FindObjectsOfType(System.Type type)
		{
			var found = new List<Object>();
			foreach (GameObject go in Engine.objects.ToArray())
				foreach (Component component in go.components)
					if (type.IsInstanceOfType(component) && component)
						found.Add(component);
			return found.ToArray();
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public Component GetComponent(System.Type type)
		{
			foreach (Component component in components)
				if (type.IsInstanceOfType(component))
					return component;
			return null;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public Component[] GetComponentsInChildren(System.Type type)
		{
			var found = new List<Component>();
			foreach (Component component in components)
				if (type.IsInstanceOfType(component))
					found.Add(component);
			foreach (Transform child in transform.children)
				found.AddRange(child.gameObject.GetComponentsInChildren(type));
			return found.ToArray();
		}

		public void SendMessage(string methodName) { Send(methodName, null, true, false); }
		public void BroadcastMessage(string methodName, SendMessageOptions options)
		{
			Send(methodName, null, options == SendMessageOptions.RequireReceiver, true);
		}

		// Calls the method of that name on every script of the object (and its children when
		// broadcast), with the value where the method takes one.
		internal bool Send(string methodName, object value, bool requireReceiver, bool broadcast)
		{
			bool received = false;
			foreach (Component component in components.ToArray())
			{
				MethodInfo method = component is MonoBehaviour ? Engine.Find(component.GetType(), methodName) : null;
				if (method != null)
				{
					Engine.Invoke(component, method, value);
					received = true;
				}
			}
			if (broadcast)
				foreach (Transform child in transform.children.ToArray())
					received |= child.gameObject.Send(methodName, value, false, true);
			if (!received && requireReceiver)
				Debug.Log("SendMessage " + methodName + " has no receiver!");
			return received;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public Component GetComponent(System.Type type) { return gameObject.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public Component GetComponentInChildren(System.Type type)
		{
			Component[] found = gameObject.GetComponentsInChildren(type);
			return found.Length > 0 ? found[0] : null;
		}
		public T GetComponentInChildren<T>() where T : Component { return (T)GetComponentInChildren(typeof(T)); }

		public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { gameObject.Send(methodName, value, true, false); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { gameObject.BroadcastMessage(methodName, options); }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// This is a plain field here, so changing it calls no OnEnable or OnDisable, as Unity
		/// does.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void StartCoroutine(IEnumerator routine) { Engine.StartCoroutine(this, routine); }
	}

	// World position and rotation; children move along with their parent.
	public class Transform : Component
	{
		internal List<Transform> children = new List<Transform>();
		Vector3 worldPosition;
		Transform parentTransform;

		/// <summary>
		/// This is a plain field here, so turning a transform neither turns nor moves its children,
		/// unlike Unity, where children turn and swing round with their parent.
		/// </summary>
		public Quaternion rotation = Quaternion.identity;
		/// <summary>
		/// Scale is not passed on to children here, unlike Unity.
		/// </summary>
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Vector3 position
		{
			get { return worldPosition; }
			set
			{
				Vector3 delta = value - worldPosition;
				worldPosition = value;
				foreach (Transform child in children)
					child.position += delta;
			}
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
		}

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				parentTransform?.children.Remove(this);
				parentTransform = value;
				parentTransform?.children.Add(this);
			}
		}
	}
}
