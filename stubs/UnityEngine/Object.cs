// Stand-in for the Unity engine (its 4.x scripting API), plain but working: objects, components,
// scripts and the transform hierarchy.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		string objectName = "";
		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static implicit operator bool(Object o) { return Alive(o); }
		// A destroyed object equals null, as in the engine.
		public static bool operator ==(Object a, Object b) { return Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true; }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		/// <summary>
		/// Equals compares references only, so a destroyed object is not Equals to null here,
		/// whereas Unity's Equals runs the same null check as ==.
		/// </summary>
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }
		internal Object Clone() { return (Object)MemberwiseClone(); }

		/// <summary>
		/// Copies the object with its children and components; references inside the copied hierarchy
		/// point at the copies, others are kept. Given a component, returns the copy's.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			Component part = original as Component;
			GameObject source = part != null ? part.gameObject : (GameObject)original;
			var copies = new Dictionary<Object, Object>();
			GameObject copy = source.Copy(copies);
			foreach (Object made in copies.Values) {
				for (Type type = made.GetType(); type != typeof(Object); type = type.BaseType) {
					foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						Object value = field.GetValue(made) as Object;
						if (!ReferenceEquals(value, null) && copies.TryGetValue(value, out Object mapped)) {
							field.SetValue(made, mapped);
						}
					}
				}
			}
			copy.name = source.name + "(Clone)";
			copy.transform.parentTransform = null;
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.Join();
			return part != null ? copies[part] : copy;
		}

		/// <summary>Removes the object with its children at the end of the frame, or t seconds of game time later.</summary>
		public static void Destroy(Object obj, float t = 0) {
			// Only a GameObject can be destroyed here, since a component makes the cast throw,
			// while Unity removes just that component; no OnDestroy is sent either.
			Engine.destroys.Add(((GameObject)obj, Time.time + t));
		}
	}

	public sealed class GameObject : Object {
		internal List<Component> components = new List<Component>();
		/// <summary>
		/// Any string is taken as a tag here, and a search by a tag that is not defined gives null;
		/// Unity throws in both cases.
		/// </summary>
		public string tag = "Untagged";
		public int layer;

		public GameObject(string name) {
			this.name = name;
			AddComponent<Transform>();
			Engine.scene.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }

		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			// Only Awake is sent here; Unity also sends OnEnable.
			component.Send("Awake");
			return component;
		}

		public T GetComponent<T>() where T : Component {
			foreach (Component component in components) {
				if (component is T found) return found;
			}
			return null;
		}

		public static GameObject Find(string name) { return Engine.scene.Find(go => go.name == name); }
		public static GameObject FindGameObjectWithTag(string tag) { return Engine.scene.Find(go => go.tag == tag); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.scene.FindAll(go => go.tag == tag).ToArray(); }

		internal GameObject Copy(Dictionary<Object, Object> copies) {
			GameObject copy = (GameObject)Clone();
			copies[this] = copy;
			copy.components = new List<Component>();
			foreach (Component component in components) {
				// Fields are copied shallowly, so arrays and lists in a copied script stay shared
				// with the original and their elements are not remapped; Unity gives each copy its
				// own serialized arrays.
				Component made = (Component)component.Clone();
				if (made is MonoBehaviour script) script.started = false;
				copies[component] = made;
				copy.components.Add(made);
			}
			copy.transform.children = new List<Transform>();
			foreach (Transform child in transform.children) {
				copy.transform.children.Add(child.gameObject.Copy(copies).transform);
			}
			return copy;
		}

		// Brings a copy into the scene with its children, then wakes its components.
		internal void Join() {
			Engine.scene.Add(this);
			foreach (Transform child in transform.children) child.gameObject.Join();
			foreach (Component component in components) component.Send("Awake");
		}

		// Takes the object and its children out of the scene: destroyed, or kept aside as a prefab.
		internal void Leave(bool destroy) {
			destroyed = destroy;
			foreach (Component component in components) component.destroyed = destroy;
			Engine.scene.Remove(this);
			foreach (Transform child in transform.children) child.gameObject.Leave(destroy);
		}

		internal void SendToScripts(string message, params object[] args) {
			foreach (Component component in components.ToArray()) {
				if (component is MonoBehaviour) component.Send(message, args);
			}
		}
	}

	public class Component : Object {
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public bool CompareTag(string tag) { return gameObject.tag == tag; }

		// Calls a message by name, private or public; what it throws is logged and play goes on.
		internal void Send(string message, params object[] args) {
			Type type = GetType();
			if (!messages.TryGetValue((type, message), out MethodInfo method)) {
				method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				messages[(type, message)] = method;
			}
			try {
				method?.Invoke(this, args);
			} catch (TargetInvocationException e) {
				Console.Error.WriteLine(e.InnerException);
			}
		}
	}

	public class Behaviour : Component {
		/// <summary>
		/// This is a plain field, so changing it sends no OnEnable or OnDisable, unlike Unity's
		/// enabled property.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public void Invoke(string methodName, float time) {
			Engine.invokes.Add((this, methodName, Time.time + time));
		}
	}

	public class Transform : Component {
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		Vector3 localPosition;
		Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);

		/// <summary>Setting the parent keeps the world position and rotation.</summary>
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Vector3 position {
			// No localScale enters the world position here, while in Unity a parent's scale
			// multiplies its children's local positions.
			get { return parentTransform is null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
			set { localPosition = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
		}

		public Quaternion rotation {
			get { return parentTransform is null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }
	}
}
