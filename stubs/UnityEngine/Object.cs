// Stand-in for the Unity engine: objects, components and scripts, copied and destroyed as the engine does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.UI;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName;
		public virtual string name { get { return objectName; } set { objectName = value; } }

		// A destroyed object counts as null, as in the engine.
		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b) { return a ? ReferenceEquals(a, b) : !b; }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return Instantiate(original, position, rotation, null);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
		{
			// Only a GameObject can be copied here, since a component gives a null source; Unity
			// also copies a component along with its object.
			GameObject source = original as GameObject;
			var map = new Dictionary<Object, Object>();
			GameObject copy = copyTree(source, parent, map);
			copy.name = source.name + "(Clone)";
			foreach (var pair in map)
			{
				if (!(pair.Key is Component) || pair.Key is Transform) continue;
				// Every instance field is copied here, private ones too, while Unity copies only
				// serialized fields (public or marked [SerializeField]) and the rest start fresh.
				for (Type t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						f.SetValue(pair.Value, remap(f.GetValue(pair.Key), map));
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.awake();
			return (T)(Object)copy;
		}

		static GameObject copyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name) { tag = source.tag, layer = source.layer };
			copy.SetActive(source.activeSelf);
			copy.transform.parent = parent;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component c in source.components.Where(c => !(c is Transform)))
			{
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.gameObject = copy;
				copy.components.Add(n);
				map[c] = n;
			}
			foreach (Transform child in source.transform)
				copyTree(child.gameObject, copy.transform, map);
			return copy;
		}

		// References inside the copied tree point at the copies; arrays and listeners are the copy's own.
		static object remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o && map.ContainsKey(o)) return map[o];
			if (value is Button.ButtonClickedEvent e) return new Button.ButtonClickedEvent { calls = e.calls.ToList() };
			if (value is Array a)
			{
				Array n = (Array)a.Clone();
				for (int i = 0; i < n.Length; i++) n.SetValue(remap(n.GetValue(i), map), i);
				return n;
			}
			return value;
		}

		public static void Destroy(Object obj, float t = 0)
		{
			if (t > 0)
			{
				PlayerLoop.destroys.Add((obj, Time.time + t));
				return;
			}
			// Destruction happens at once here, so the object counts as null straight after the
			// call; Unity waits until the end of the frame.
			if (!obj) return;
			obj.destroyed = true;
			if (obj is Component c) c.gameObject.components.Remove(c);
			if (obj is GameObject g)
			{
				foreach (Component comp in g.components) comp.destroyed = true;
				foreach (Transform child in g.transform.children.ToList()) Destroy(child.gameObject);
				if (g.transform.parent) g.transform.parent.children.Remove(g.transform);
				GameObject.all.Remove(g);
			}
		}

		/// <summary>
		/// A component passed here throws on the cast, where Unity keeps that component's
		/// GameObject.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
			((GameObject)target).kept = true;
		}

		// Components of every active object, in the order the objects were made.
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
		}
	}

	public class GameObject : Object
	{
		internal static List<GameObject> all = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		internal bool kept;
		bool active = true;
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }

		public GameObject(string name)
		{
			this.name = name;
			all.Add(this);
			transform = AddComponent<Transform>();
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (!transform.parent || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			active = value;
			awake();
		}

		// Awake runs once, when the object is first active.
		internal void awake()
		{
			if (!activeInHierarchy) return;
			foreach (Component c in components.ToList()) PlayerLoop.awake(c);
			foreach (Transform child in transform) child.gameObject.awake();
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T { gameObject = this };
			components.Add(c);
			if (c is MonoBehaviour && activeInHierarchy) PlayerLoop.awake(c);
			return c;
		}
	}

	public class Component : Object
	{
		internal bool awoken, started;
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string methodName, float time)
		{
			PlayerLoop.invokes.Add((this, methodName, Time.time + time));
		}

		public void StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext()) PlayerLoop.routines.Add((this, routine));
		}
	}

	public class Transform : Component, IEnumerable
	{
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		public Vector3 position
		{
			get { return parentTransform ? parentTransform.position + parentTransform.rotation * localPosition : localPosition; }
			set { localPosition = parentTransform ? Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position) : value; }
		}

		public Quaternion rotation
		{
			get { return parentTransform ? parentTransform.rotation * localRotation : localRotation; }
			set { localRotation = parentTransform ? Quaternion.Inverse(parentTransform.rotation) * value : value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		// A new parent keeps the child where it stands in the world.
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				if (parentTransform) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value) value.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Transform GetChild(int index) { return children[index]; }
		/// <summary>
		/// Only a direct child with that exact name is found here; Unity's also follows a path such
		/// as "a/b".
		/// </summary>
		public Transform FindChild(string n) { return children.FirstOrDefault(c => c.name == n); }
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

		public void Rotate(float x, float y, float z) { rotation = rotation * Quaternion.Euler(x, y, z); }
		public void Rotate(Vector3 eulers) { Rotate(eulers.x, eulers.y, eulers.z); }

		public void LookAt(Vector3 target, Vector3 worldUp)
		{
			rotation = Quaternion.LookRotation(target - position, worldUp);
		}
	}
}
