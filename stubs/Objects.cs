// A plain stand-in for the Unity engine: its objects, their components and the messages between them.
// Each object keeps its own place in the world, and the engine's part moves each one itself.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		// A destroyed object is only switched off.
		public static void Destroy(Object obj) { if (obj is GameObject go) go.SetActive(false); }
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name) { this.name = name; transform = AddComponent<Transform>(); }
		public bool activeSelf { get; private set; } = true;
		/// <summary>
		/// Only sets the flag: no OnEnable or OnDisable, unlike Unity.
		/// </summary>
		public void SetActive(bool value) { activeSelf = value; }
		/// <summary>
		/// Awake is not called here, unlike Unity, which calls it at once on an active object;
		/// callers send Awake and Start themselves.
		/// </summary>
		public T AddComponent<T>() where T : Component, new() { T c = new T { gameObject = this }; components.Add(c); return c; }
		public T GetComponent<T>() where T : Component { foreach (Component c in components) if (c is T t) return t; return null; }

		// Calls the named method, public or not, on each component that has one.
		public void SendMessage(string methodName, object value = null)
		{
			// With no such method on any component nothing happens, unlike Unity, which by default
			// logs an error for a message with no receiver.
			foreach (Component c in components.ToArray())
				c.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)?.Invoke(c, value == null ? null : new[] { value });
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public AudioSource audio => GetComponent<AudioSource>();
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

		// Itself first, then its children depth first.
		public Component[] GetComponentsInChildren(Type type)
		{
			// Inactive children are searched too, unlike Unity's GetComponentsInChildren(Type),
			// which skips them by default.
			List<Component> found = new List<Component>(gameObject.components.FindAll(type.IsInstanceOfType));
			foreach (Transform child in transform.children) found.AddRange(child.GetComponentsInChildren(type));
			return found.ToArray();
		}
	}

	public class Behaviour : Component { }
	public class MonoBehaviour : Behaviour { }

	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 position;
		public Quaternion rotation;

		public Transform parent
		{
			get => parentTransform;
			set { parentTransform?.children.Remove(this); parentTransform = value; value?.children.Add(this); }
		}
		public Transform root => parent == null ? this : parent.root;
		public Vector3 localEulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value.x, value.y, value.z); }
		public Vector3 up => rotation * Vector3.up;
		public Vector3 InverseTransformPoint(Vector3 point) => rotation.Undo(point - position);
		// Adds the angles: Unity's turn about its own axes while the z angle is 0.
		public void Rotate(float xAngle, float yAngle, float zAngle) { localEulerAngles += new Vector3(xAngle, yAngle, zAngle); }
	}

	public class RectTransform : Component
	{
		public Rect rect;

		// Bottom left, top left, top right, bottom right.
		public void GetWorldCorners(Vector3[] corners)
		{
			for (int i = 0; i < 4; i++)
				corners[i] = transform.position + transform.rotation * new Vector3(i < 2 ? rect.x : rect.x + rect.width, i == 0 || i == 3 ? rect.y : rect.y + rect.height, 0);
		}
	}

	public class Collider : Component { }
	public class WheelCollider : Collider { public float motorTorque, brakeTorque, steerAngle, rpm, radius, suspensionDistance; }
	public class Rigidbody : Component { public Vector3 centerOfMass; }
	public class Renderer : Component { public Material material; }
	public class AudioSource : Component { public float pitch; }
	public class Material : Object { }
	public class Texture : Object { public int width, height; }
	public class Texture2D : Texture { }
	public class GUISkin : Object { }
	public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	public class ExecuteInEditMode : Attribute { }
}

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour { public string text; }
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : MonoBehaviour
	{
		public static EventSystem current;
		public bool pointerOverGameObject;

		public bool IsPointerOverGameObject(int pointerId) => pointerOverGameObject;
	}
}

namespace UnityScript.Lang
{
	// UnityScript's own list.
	public class Array : System.Collections.Generic.List<object> { public int length => Count; }
}
