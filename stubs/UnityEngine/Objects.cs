// Stand-in for the engine (UnityEngine): its objects, components and transforms. Only the members
// that the game's code, its host and its tests use.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		private string objectName;

		internal bool destroyed;

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		internal virtual bool Alive
		{
			get { return !destroyed; }
		}

		private static bool IsAlive(Object o)
		{
			return (object)o != null && o.Alive;
		}

		public static implicit operator bool(Object o)
		{
			return IsAlive(o);
		}

		public static bool operator ==(Object a, Object b)
		{
			// Two different objects that are both destroyed compare equal here, unlike Unity,
			// which compares two such objects by identity.
			if (!IsAlive(a) && !IsAlive(b))
			{
				return true;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		internal Object Copy()
		{
			return (Object)MemberwiseClone();
		}

		/// <summary>
		/// Copies a game object with its children and components; fields that point into the copied
		/// hierarchy point at the copies. The copy joins the scene.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original is Component ? ((Component)original).gameObject : (GameObject)original;
			Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
			// The copies keep the original names, unlike Unity, which adds "(Clone)", so a lookup
			// by name can find either the original or the copy.
			GameObject copy = source.CopyTree(null, copies);
			foreach (Object o in copies.Values)
			{
				if (o is Component)
				{
					Remap(o, copies);
				}
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.Join(copy);
			return original is Component ? copies[original] : copy;
		}

		private static void Remap(Object component, Dictionary<Object, Object> copies)
		{
			for (Type t = component.GetType(); t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// Every instance field is copied, serialized or not, and only arrays get a new
					// instance, so lists and other reference fields stay shared with the original,
					// unlike Unity, which copies serialized fields only.
					object value = field.GetValue(component);
					Object target;
					if (value is Object && copies.TryGetValue((Object)value, out target))
					{
						field.SetValue(component, target);
					}
					else if (value is System.Array)
					{
						System.Array array = (System.Array)((System.Array)value).Clone();
						for (int i = 0; i < array.Length; i++)
						{
							Object item = array.GetValue(i) as Object;
							if ((object)item != null && copies.TryGetValue(item, out target))
							{
								array.SetValue(target, i);
							}
						}
						field.SetValue(component, array);
					}
				}
			}
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in Engine.scene)
			{
				Component c = go.GetComponent(type);
				if (c)
				{
					return c;
				}
			}
			return null;
		}

		public override bool Equals(object other)
		{
			return other is Object && this == (Object)other;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override string ToString()
		{
			return name;
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();

		internal bool inScene;

		public GameObject(string name)
		{
			this.name = name;
			Transform t = new Transform();
			t.gameObject = this;
			components.Add(t);
		}

		public Transform transform
		{
			get { return (Transform)components[0]; }
		}

		public Rigidbody rigidbody
		{
			get { return GetComponent(typeof(Rigidbody)) as Rigidbody; }
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
			{
				if (type.IsInstanceOfType(c))
				{
					return c;
				}
			}
			return null;
		}

		public Component GetComponent(string type)
		{
			foreach (Component c in components)
			{
				if (c.GetType().Name == type)
				{
					return c;
				}
			}
			return null;
		}

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (GetComponent(required.type) == null)
				{
					AddComponent(required.type);
				}
			}
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			if (inScene)
			{
				Engine.Awaken(c);
			}
			return c;
		}

		public Component AddComponent(string type)
		{
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				foreach (Type t in assembly.GetTypes())
				{
					if (t.Name == type && typeof(Component).IsAssignableFrom(t))
					{
						return AddComponent(t);
					}
				}
			}
			return null;
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.scene)
			{
				// Only an exact name matches, unlike Unity, where a name containing '/' is read as
				// a path through the hierarchy.
				if (go.name == name && go.Alive)
				{
					return go;
				}
			}
			return null;
		}

		internal GameObject CopyTree(Transform parent, Dictionary<Object, Object> copies)
		{
			GameObject copy = (GameObject)Copy();
			copy.components = new List<Component>();
			copy.inScene = false;
			copies[this] = copy;
			foreach (Component c in components)
			{
				Component cc = (Component)c.Copy();
				cc.gameObject = copy;
				copy.components.Add(cc);
				copies[c] = cc;
			}
			copy.transform.children = new List<Transform>();
			copy.transform.parentTransform = parent;
			if (parent != null)
			{
				parent.children.Add(copy.transform);
			}
			foreach (Transform child in transform.children)
			{
				child.gameObject.CopyTree(copy.transform, copies);
			}
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		internal override bool Alive
		{
			get { return !destroyed && gameObject != null && !gameObject.destroyed; }
		}

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public Rigidbody rigidbody
		{
			get { return gameObject.rigidbody; }
		}

		public Component GetComponent(Type type)
		{
			return gameObject.GetComponent(type);
		}

		public Component GetComponent(string type)
		{
			return gameObject.GetComponent(type);
		}

		public Component[] GetComponentsInChildren(Type type)
		{
			List<Component> found = new List<Component>();
			Collect(transform, type, found);
			return found.ToArray();
		}

		private static void Collect(Transform t, Type type, List<Component> found)
		{
			foreach (Component c in t.gameObject.components)
			{
				if (type.IsInstanceOfType(c))
				{
					found.Add(c);
				}
			}
			foreach (Transform child in t.children)
			{
				Collect(child, type, found);
			}
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public readonly Type type;

		public RequireComponent(Type type)
		{
			this.type = type;
		}
	}

	public sealed class Transform : Component
	{
		public Vector3 localPosition = Vector3.zero;

		public Quaternion localRotation = Quaternion.identity;

		public Vector3 localScale = Vector3.one;

		internal Transform parentTransform;

		internal List<Transform> children = new List<Transform>();

		/// <summary>Setting the parent keeps the world position and rotation, as the engine does.</summary>
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				if (parentTransform != null)
				{
					parentTransform.children.Remove(this);
				}
				parentTransform = value;
				if (value != null)
				{
					value.children.Add(this);
				}
				// Only position and rotation are restored, and localScale is left as it was,
				// unlike Unity, which also adjusts the scale to keep the world scale.
				position = p;
				rotation = r;
			}
		}

		public int childCount
		{
			get { return children.Count; }
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
			set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 localEulerAngles
		{
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value); }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public void Rotate(Vector3 eulerAngles)
		{
			localRotation = localRotation * Quaternion.Euler(eulerAngles);
		}

		public Vector3 TransformPoint(Vector3 point)
		{
			Vector3 p = localPosition + localRotation * Vector3.Scale(localScale, point);
			return parentTransform == null ? p : parentTransform.TransformPoint(p);
		}

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			Vector3 p = parentTransform == null ? point : parentTransform.InverseTransformPoint(point);
			p = Quaternion.Inverse(localRotation) * (p - localPosition);
			return new Vector3(p.x / localScale.x, p.y / localScale.y, p.z / localScale.z);
		}

		public Vector3 InverseTransformDirection(Vector3 direction)
		{
			return Quaternion.Inverse(rotation) * direction;
		}
	}
}
