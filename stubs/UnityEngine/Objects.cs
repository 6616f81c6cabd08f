// Stand-in for the Unity engine (not Unity's code): objects, components, the transform
// hierarchy, MonoBehaviour and the inspector attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		/// <summary>A destroyed object is false and equal to null, as in Unity.</summary>
		public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
		public static bool operator ==(Object a, Object b) => a ? ReferenceEquals(a, b) : !b;
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => ReferenceEquals(this, o);
		public override int GetHashCode() => base.GetHashCode();
		internal Object Clone() => (Object)MemberwiseClone();

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void Destroy(Object obj) => Engine.destroying.Add((GameObject)obj);

		/// <summary>
		/// Only a GameObject is accepted here, since the cast throws for a component. Unity also
		/// takes a component and keeps its GameObject.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;

		/// <summary>
		/// Copies the object with its children and components. References that point into the
		/// original's hierarchy point into the copy's; then each copied script gets Awake.
		/// </summary>
		public static T Instantiate<T>(T original) where T : Object
		{
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			// Only a GameObject original works, since the cast throws for a component, and the
			// copy keeps the original's name. Unity also copies components and adds "(Clone)" to
			// the name.
			GameObject copy = ((GameObject)(Object)original).Copy(map);
			foreach (object clone in new List<object>(map.Values))
			{
				for (Type type = clone.GetType(); clone is Component && type != typeof(Component); type = type.BaseType)
				{
					foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (field.GetValue(clone) is object value && map.TryGetValue(value, out object mapped))
						{
							field.SetValue(clone, mapped);
						}
					}
				}
				if (clone is MonoBehaviour behaviour)
				{
					Engine.Send(behaviour, "Awake");
				}
			}
			return (T)(Object)copy;
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			T copy = Instantiate(original);
			Transform transform = ((GameObject)(Object)copy).transform;
			transform.position = position;
			transform.rotation = rotation;
			return copy;
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		internal bool self = true, kept;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			components.Add(transform = new Transform { gameObject = this });
			Engine.objects.Add(this);
		}

		public Transform transform { get; }
		public GameObject gameObject => this;

		/// <summary>Inactive when it or any parent is inactive.</summary>
		public bool activeInHierarchy => self && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public bool active { get => activeInHierarchy; set => self = value; }

		public void SetActive(bool value) => self = value;

		/// <summary>Awake runs as the component is created.</summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			if (component is MonoBehaviour behaviour)
			{
				Engine.Send(behaviour, "Awake");
			}
			return component;
		}

		public T GetComponent<T>() where T : Component => components.Find(c => c is T) as T;

		/// <summary>
		/// Matches on the plain name only. Unity also takes a path with slashes to search down a
		/// hierarchy.
		/// </summary>
		public static GameObject Find(string name) => Engine.objects.Find(o => o.name == name && o.activeInHierarchy);

		public static GameObject FindWithTag(string tag) => Engine.objects.Find(o => o.tag == tag && o.activeInHierarchy);

		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.FindAll(o => o.tag == tag && o.activeInHierarchy).ToArray();

		internal GameObject Copy(Dictionary<object, object> map)
		{
			var copy = new GameObject(name) { tag = tag, layer = layer, self = self };
			map[this] = copy;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			foreach (Component component in components)
			{
				if (component != transform)
				{
					Component clone = (Component)component.Clone();
					clone.gameObject = copy;
					copy.components.Add(clone);
					map[component] = clone;
				}
			}
			map[transform] = copy.transform;
			foreach (Transform child in transform.children)
			{
				child.gameObject.Copy(map).transform.Attach(copy.transform);
			}
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		internal Transform parent;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 position
		{
			get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
			set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
		}

		public Quaternion rotation
		{
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
		}

		public Vector3 eulerAngles
		{
			get => rotation.eulerAngles;
			set => rotation = Quaternion.Euler(value.x, value.y, value.z);
		}

		public Vector3 forward => rotation * Vector3.forward;

		/// <summary>Moves along the object's own axes.</summary>
		public void Translate(Vector3 translation) => position += rotation * translation;

		/// <summary>Turns about the object's own axes.</summary>
		public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);

		public void Rotate(float xAngle, float yAngle, float zAngle) => Rotate(new Vector3(xAngle, yAngle, zAngle));

		public Transform GetChild(int index) => children[index];

		/// <summary>Keeps the world position and rotation.</summary>
		public void SetParent(Transform p)
		{
			Vector3 worldPosition = position;
			Quaternion worldRotation = rotation;
			Attach(p);
			position = worldPosition;
			rotation = worldRotation;
		}

		internal void Attach(Transform p)
		{
			parent?.children.Remove(this);
			parent = p;
			p?.children.Add(this);
		}

		public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		/// <summary>
		/// Returns nothing, unlike Unity, which returns a Coroutine handle.
		/// </summary>
		public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public class SpaceAttribute : Attribute
	{
		public SpaceAttribute(float height) { }
	}

	public class HideInInspector : Attribute { }

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}
}
