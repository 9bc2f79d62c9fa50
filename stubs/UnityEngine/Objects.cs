// Stand-in for the Unity engine's objects and components: Object (destroyed objects are null and false,
// deep-copying Instantiate, delayed Destroy, DontDestroyOnLoad), GameObject, Component, Transform,
// Behaviour, MonoBehaviour and the plain component holders the scripts use. Written from the scripts'
// calls and Unity's documented behaviour; it renders, simulates and plays nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName = "";
		public virtual string name { get { return objectName; } set { objectName = value; } }
		internal virtual bool Gone { get { return destroyed; } }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.Gone; }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public static bool operator ==(Object a, Object b) { return IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return this == o as Object; }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Place(original, Copy(original), position, rotation);
		}

		/// <summary>The copy keeps the original's world position and rotation.</summary>
		public static Object Instantiate(Object original)
		{
			Transform from = original is GameObject ? ((GameObject)original).transform : ((Component)original).transform;
			return Place(original, Copy(original), from.position, from.rotation);
		}

		/// <summary>Copies the object's whole hierarchy; references inside it point at the copies.</summary>
		static Dictionary<Object, Object> Copy(Object original)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			// Keyed by reference, so each original maps to exactly one copy. The loop below remaps
			// each non-string reference field of each copy from an original to its copy.
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CopyTree(source, map);
			foreach (Object o in map.Values)
				for (Type t = o.GetType(); t != typeof(Object); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (!f.FieldType.IsValueType && f.FieldType != typeof(string)) f.SetValue(o, Remap(f.GetValue(o), map));
			copy.transform.parentT = null;
			copy.name = source.name + "(Clone)";
			return map;
		}

		static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject copy = (GameObject)source.MemberwiseClone();
			map[source] = copy;
			copy.components = new List<Component>();
			foreach (Component c in source.components)
			{
				Component k = (Component)c.MemberwiseClone();
				k.owner = copy;
				if (k is MonoBehaviour) ((MonoBehaviour)k).started = false;
				copy.components.Add(k);
				map[c] = k;
			}
			foreach (Transform child in source.transform.children) CopyTree(child.gameObject, map);
			return copy;
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			Object mapped;
			if (!ReferenceEquals(o, null)) return map.TryGetValue(o, out mapped) ? mapped : o;
			IList list = value as IList;
			if (list == null) return value;
			IList copy = value is Array ? (IList)((Array)value).Clone() : (IList)Activator.CreateInstance(value.GetType());
			for (int i = 0; i < list.Count; i++)
				if (value is Array) copy[i] = Remap(list[i], map); else copy.Add(Remap(list[i], map));
			return copy;
		}

		/// <summary>Puts the copies in the scene, sends Awake, and returns the copy of the original.</summary>
		static Object Place(Object original, Dictionary<Object, Object> map, Vector3 position, Quaternion rotation)
		{
			GameObject root = (GameObject)map[original as GameObject ?? ((Component)original).gameObject];
			root.transform.position = position;
			root.transform.rotation = rotation;
			foreach (Object o in map.Values)
				if (o is GameObject) Loop.objects.Add((GameObject)o);
			foreach (Object o in map.Values)
				if (o is MonoBehaviour && ((MonoBehaviour)o).gameObject.activeInHierarchy) Loop.Call((MonoBehaviour)o, "Awake");
			return map[original];
		}

		public static void Destroy(Object obj) { Destroy(obj, 0); }
		public static void Destroy(Object obj, float t) { Loop.destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }

		public static void DontDestroyOnLoad(Object target)
		{
			(target as GameObject ?? ((Component)target).gameObject).keep = true;
		}

		/// <summary>The first component of that type on an active object of the scene.</summary>
		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in Loop.objects)
				if (go.activeInHierarchy && go.GetComponent(type) != null) return go.GetComponent(type);
			return null;
		}

		internal virtual void DestroyNow() { destroyed = true; }
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool keep;
		public string tag = "Untagged";
		public bool activeSelf = true;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			components.Add(new Transform { owner = this });
			Loop.objects.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public bool active { get { return activeInHierarchy; } set { activeSelf = value; } }

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.owner = this;
			components.Add(c);
			if (c is MonoBehaviour && activeInHierarchy) Loop.Call(c, "Awake");
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(Type type) { Component[] all = GetComponents(type); return all.Length > 0 ? all[0] : null; }
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component[] GetComponents(Type type) { return components.FindAll(c => type.IsInstanceOfType(c) && !c.destroyed).ToArray(); }

		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			List<Component> found = new List<Component>();
			if (includeInactive || activeInHierarchy)
			{
				found.AddRange(GetComponents(type));
				foreach (Transform child in transform.children) found.AddRange(child.gameObject.GetComponentsInChildren(type, includeInactive));
			}
			return found.ToArray();
		}

		public static GameObject[] FindGameObjectsWithTag(string tag) { return Loop.objects.FindAll(g => g.tag == tag && g.activeInHierarchy).ToArray(); }
		public static GameObject FindGameObjectWithTag(string tag) { GameObject[] all = FindGameObjectsWithTag(tag); return all.Length > 0 ? all[0] : null; }

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public NetworkView networkView { get { return GetComponent<NetworkView>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

		internal override void DestroyNow()
		{
			foreach (Transform child in transform.children.ToArray()) child.gameObject.DestroyNow();
			destroyed = true;
			Loop.objects.Remove(this);
			if (transform.parentT != null) transform.parentT.children.Remove(transform);
		}
	}

	public class Component : Object
	{
		internal GameObject owner;
		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }
		public bool active { get { return owner.active; } set { owner.active = value; } }
		internal override bool Gone { get { return destroyed || owner.destroyed; } }

		public Component GetComponent(Type type) { return owner.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return owner.GetComponent<T>(); }
		public Component[] GetComponents(Type type) { return owner.GetComponents(type); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive) { return owner.GetComponentsInChildren(type, includeInactive); }

		public Renderer renderer { get { return owner.renderer; } }
		public Rigidbody rigidbody { get { return owner.rigidbody; } }
		public AudioSource audio { get { return owner.audio; } }
		public GUIText guiText { get { return owner.guiText; } }
		public GUITexture guiTexture { get { return owner.guiTexture; } }
		public NetworkView networkView { get { return owner.networkView; } }
		public ParticleSystem particleSystem { get { return owner.particleSystem; } }

		internal override void DestroyNow() { destroyed = true; owner.components.Remove(this); }
	}

	public class Transform : Component
	{
		internal Transform parentT;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;

		/// <summary>Setting the parent keeps the world position and rotation.</summary>
		public Transform parent
		{
			get { return parentT; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				if (parentT != null) parentT.children.Remove(this);
				parentT = value;
				if (value != null) value.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Vector3 position
		{
			get { return parentT == null ? localPosition : parentT.position + parentT.rotation * localPosition; }
			set { localPosition = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * (value - parentT.position); }
		}
		public Quaternion rotation
		{
			get { return parentT == null ? localRotation : parentT.rotation * localRotation; }
			set { localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public Transform FindChild(string childName) { return children.Find(c => c.name == childName); }

		public void Rotate(Vector3 eulers) { rotation = rotation * Quaternion.Euler(eulers); }
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
		public void Translate(Vector3 translation) { position = position + rotation * translation; }
		public void LookAt(Transform target) { LookAt(target.position); }
		public void LookAt(Vector3 point)
		{
			if ((point - position).magnitude > 1e-5f) rotation = Quaternion.LookRotation(point - position, Vector3.up);
		}
	}

	public class Behaviour : Component { public bool enabled = true; }
	public class MonoBehaviour : Behaviour { internal bool started; }

	public class Material : Object
	{
		public Color color = Color.white;
		Dictionary<string, float> floats = new Dictionary<string, float>();
		public void SetFloat(string propertyName, float value) { floats[propertyName] = value; }
		public float GetFloat(string propertyName) { float v; return floats.TryGetValue(propertyName, out v) ? v : 0; }
	}

	public class Renderer : Component
	{
		public Material material;
		public bool enabled = true;
	}

	public class Rigidbody : Component { public Vector3 velocity; }
	public class GUIText : Behaviour { public string text = ""; public Color color = Color.white; }
	public class GUITexture : Behaviour { public Color color = Color.white; public Texture texture; }
	public class ParticleSystem : Component { public Color startColor = Color.white; }
	public class BoxCollider : Component { public Vector3 center; public Vector3 size = Vector3.one; }
	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class Font : Object { }
	public class AudioClip : Object { }
	public class AudioListener : Behaviour { public static bool pause; }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool mute;
		public bool isPlaying { get; private set; }
		public float delay;
		public void Play() { PlayDelayed(0); }
		/// <summary>
		/// isPlaying only changes here and never turns false again, unlike Unity, where it goes
		/// false when the clip finishes playing.
		/// </summary>
		public void PlayDelayed(float seconds) { delay = seconds; isPlaying = clip != null; }
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;

		/// <summary>The first active camera tagged "MainCamera".</summary>
		public static Camera main
		{
			// Ignores the Camera's enabled flag, unlike Unity, which returns only an enabled
			// camera tagged MainCamera.
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
					if (go.GetComponent<Camera>() != null) return go.GetComponent<Camera>();
				return null;
			}
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			float t = (float)Math.Tan(fieldOfView * Math.PI / 360);
			Vector3 dir = new Vector3((2 * position.x / Screen.width - 1) * t * Screen.width / Screen.height, (2 * position.y / Screen.height - 1) * t, 1);
			// The ray starts at the camera's position, unlike Unity, where it starts on the near
			// clip plane.
			return new Ray(transform.position, transform.rotation * dir);
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Transform transform;
	}

	public static class Physics
	{
		/// <summary>The nearest hit of the ray against the active BoxColliders' boxes.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			bool any = false;
			// Only BoxColliders are tested, and scale and layers are ignored. A ray whose origin
			// lies inside a box hits it at distance 0, unlike Unity, which does not report
			// colliders that contain the origin.
			foreach (GameObject go in Loop.objects.ToArray())
				foreach (BoxCollider box in go.activeInHierarchy ? go.GetComponents(typeof(BoxCollider)) : new Component[0])
				{
					Quaternion inv = Quaternion.Inverse(box.transform.rotation);
					Vector3 o = inv * (ray.origin - box.transform.position) - box.center, d = inv * ray.direction;
					float near = 0, far = distance;
					float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, hs = { box.size.x / 2, box.size.y / 2, box.size.z / 2 };
					for (int i = 0; i < 3 && near <= far; i++)
					{
						if (Math.Abs(ds[i]) < 1e-8f) { if (Math.Abs(os[i]) > hs[i]) far = -1; continue; }
						float a = (-hs[i] - os[i]) / ds[i], b = (hs[i] - os[i]) / ds[i];
						near = Math.Max(near, Math.Min(a, b));
						far = Math.Min(far, Math.Max(a, b));
					}
					if (near > far || (any && near >= hitInfo.distance)) continue;
					any = true;
					hitInfo.point = ray.origin + ray.direction * near;
					hitInfo.distance = near;
					hitInfo.transform = box.transform;
				}
			return any;
		}
	}

	[AttributeUsage(AttributeTargets.Method)]
	public class RPC : Attribute { }
	[AttributeUsage(AttributeTargets.Class)]
	public class ExecuteInEditMode : Attribute { }
}
