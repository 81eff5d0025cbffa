// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour, MonoBehaviour, Transform, Resources.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName = "";
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static implicit operator bool(Object o) { return Alive(o); }
		public static bool operator ==(Object a, Object b) { return Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true; }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return base.Equals(o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static Object Instantiate(Object original) { return Instantiate(original, Vector3.zero, Quaternion.identity, false); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Instantiate(original, position, rotation, true); }

		static Object Instantiate(Object original, Vector3 position, Quaternion rotation, bool place)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			Engine.holdAwake++;
			GameObject clone = source.CloneHierarchy(null, map);
			foreach (var pair in map)
				if (pair.Key is Component && !(pair.Key is Transform))
					CopyFields(pair.Key, pair.Value, map);
			Engine.holdAwake--;
			clone.name = source.name + "(Clone)";
			if (place)
			{
				clone.transform.position = position;
				clone.transform.rotation = rotation;
			}
			Engine.AwakenAll(clone);
			return (Object)map[original];
		}

		/// <summary>
		/// Only public fields are copied in this stub, unlike Unity, which also copies private
		/// fields marked SerializeField.
		/// </summary>
		static void CopyFields(object source, object target, Dictionary<object, object> map)
		{
			for (Type t = source.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
					f.SetValue(target, MapValue(f.GetValue(source), map));
		}

		// References inside the copied hierarchy point at the copy; arrays and lists are copied.
		static object MapValue(object value, Dictionary<object, object> map)
		{
			if (value == null) return null;
			object mapped;
			if (map.TryGetValue(value, out mapped)) return mapped;
			if (value is Array array)
			{
				Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) copy.SetValue(MapValue(array.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(MapValue(item, map));
				return copy;
			}
			return value;
		}

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { Engine.ScheduleDestroy(obj, t); }
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		internal readonly List<Component> components = new List<Component>();
		internal bool isPrefab;
		bool active = true;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			Engine.AddToScene(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		/// <summary>
		/// Only the flag changes in this stub, unlike Unity, which also calls OnEnable or OnDisable
		/// on the object's behaviours.
		/// </summary>
		public void SetActive(bool value) { active = value; }

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components)
				if (c is T found) return found;
			return null;
		}

		public T[] GetComponents<T>() where T : Component { return components.OfType<T>().ToArray(); }

		public T AddComponent<T>() where T : Component, new() { return (T)AddComponent(typeof(T)); }

		internal Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type);
			c.holder = this;
			components.Add(c);
			Engine.Awaken(c);
			return c;
		}

		public void SendMessage(string methodName, params object[] values)
		{
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour) Engine.Call(c, methodName, values);
		}

		public static GameObject Find(string name) { return Engine.Find(name); }

		internal GameObject CloneHierarchy(Transform parent, Dictionary<object, object> map)
		{
			var clone = new GameObject(name) { tag = tag, active = active };
			map[this] = clone;
			Transform from = transform, to = clone.transform;
			map[from] = to;
			to.Attach(parent);
			to.localPosition = from.localPosition;
			to.localRotation = from.localRotation;
			to.localScale = from.localScale;
			foreach (Component c in components)
				if (!(c is Transform))
				{
					Component copy = clone.AddComponent(c.GetType());
					map[c] = copy;
				}
			foreach (Transform child in from.children.ToArray())
				child.gameObject.CloneHierarchy(to, map);
			return clone;
		}

		internal IEnumerable<GameObject> Hierarchy()
		{
			yield return this;
			foreach (Transform child in transform.children.ToArray())
				foreach (GameObject g in child.gameObject.Hierarchy()) yield return g;
		}
	}

	public class Component : Object
	{
		internal GameObject holder;

		public GameObject gameObject { get { return holder; } }
		public Transform transform { get { return holder.transform; } }
		public string tag { get { return holder.tag; } set { holder.tag = value; } }
		public override string name { get { return holder.name; } set { holder.name = value; } }

		public T GetComponent<T>() where T : Component { return holder.GetComponent<T>(); }

		/// <summary>
		/// Inactive objects are searched too in this stub, unlike Unity, which by default skips
		/// components on inactive objects.
		/// </summary>
		public T GetComponentInParent<T>() where T : Component
		{
			for (Transform t = transform; t != null; t = t.parent)
				if (t.gameObject.GetComponent<T>() is T found) return found;
			return null;
		}

		public void SendMessage(string methodName, params object[] values) { holder.SendMessage(methodName, values); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				Attach(value);
				position = p;
				rotation = r;
			}
		}

		internal void Attach(Transform value)
		{
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = value;
			if (value != null) value.children.Add(this);
		}

		public Vector3 position
		{
			// Parent scale is ignored here, as positions combine only rotation and translation,
			// unlike Unity, where a scaled parent also scales its children's positions.
			get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
			set { localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value.x, value.y, value.z); } }

		public void Rotate(float x, float y, float z) { localRotation = localRotation * Quaternion.Euler(x, y, z); }

		public void LookAt(Transform target)
		{
			Vector3 direction = target.position - position;
			if (direction.magnitude > 0) rotation = Quaternion.LookRotation(direction);
		}

		/// <summary>
		/// Only a direct child with exactly this name matches in this stub, unlike Unity, which
		/// also takes a path of names separated by slashes.
		/// </summary>
		public Transform Find(string childName) { return children.Find(c => c.name == childName); }

		public Vector3 InverseTransformDirection(Vector3 direction) { return Quaternion.Inverse(rotation) * direction; }
		/// <summary>
		/// Scale is ignored here and in TransformPoint, unlike Unity, which applies the transform's
		/// scale in both.
		/// </summary>
		public Vector3 InverseTransformPoint(Vector3 point) { return InverseTransformDirection(point - position); }
		public Vector3 InverseTransformPoint(float x, float y, float z) { return InverseTransformPoint(new Vector3(x, y, z)); }
		public Vector3 TransformPoint(Vector3 point) { return position + rotation * point; }
	}

	public static class Resources
	{
		static readonly Dictionary<string, GameObject> assets = new Dictionary<string, GameObject>();

		// The host registers its prefabs here; a prefab is no scene object.
		public static void Register(string path, GameObject prefab)
		{
			foreach (GameObject g in prefab.Hierarchy())
			{
				g.isPrefab = true;
				Engine.RemoveFromScene(g);
			}
			assets[path] = prefab;
		}

		public static Object Load(string path) { return assets.TryGetValue(path, out GameObject g) ? g : null; }
		/// <summary>
		/// The type is ignored in this stub, unlike Unity, which returns null when the asset at the
		/// path is not of that type.
		/// </summary>
		public static Object Load(string path, Type type) { return Load(path); }
	}
}
