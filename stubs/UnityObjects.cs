// Stand-in for the engine's (Unity's) scene objects and components: only the members the game's
// scripts call, with Unity's names and meanings. Not the engine; see README.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name = string.Empty;

		/// <summary>
		/// This stub only tests for null, whereas Unity's bool conversion is also false for a
		/// destroyed object.
		/// </summary>
		public static implicit operator bool(Object o)
		{
			return !ReferenceEquals(o, null);
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			IEnumerable<Object> all = Engine.objects.Cast<Object>().Concat(Engine.objects.SelectMany(go => go.components));
			return all.Where(type.IsInstanceOfType).ToArray();
		}
	}

	public class GameObject : Object
	{
		public List<Component> components = new List<Component>();
		public Transform transform;

		public GameObject(string aName)
		{
			name = aName;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public static GameObject Find(string aName)
		{
			return Engine.objects.FirstOrDefault(go => go.name == aName);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			c.name = name;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			return components.FirstOrDefault(type.IsInstanceOfType);
		}

		/// <summary>Calls the method on every script of this object that has it.</summary>
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToList())
				Engine.Call(mb, methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		public Component GetComponent(Type type)
		{
			return gameObject.GetComponent(type);
		}
	}

	public class MonoBehaviour : Component
	{
		public bool useGUILayout = true;

		/// <summary>Calls the named method of this script after the given seconds.</summary>
		public void Invoke(string methodName, float time)
		{
			Engine.invokes.Add(new KeyValuePair<float, Action>(Time.time + time, () => Engine.Call(this, methodName, null)));
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
		/// <summary>Only the yaw (y, degrees) is used.</summary>
		public Vector3 eulerAngles;
		public List<Transform> children = new List<Transform>();
		private Transform parentTransform;

		public Transform parent
		{
			get { return parentTransform; }
			// Unlike Unity, this stub leaves the transform in its old parent's children, and a
			// null value throws instead of unparenting.
			set { parentTransform = value; value.children.Add(this); }
		}

		public Vector3 forward { get { return Quaternion.Euler(0, eulerAngles.y, 0) * Vector3.forward; } }

		public Transform FindChild(string aName)
		{
			return children.FirstOrDefault(t => t.gameObject.name == aName);
		}

		public void Translate(Vector3 translation, Space relativeTo)
		{
			position += relativeTo == Space.World ? translation : Quaternion.Euler(0, eulerAngles.y, 0) * translation;
		}

		/// <summary>Rotates about a vertical axis through point (the only axis the game uses).</summary>
		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			position = point + Quaternion.Euler(0, angle, 0) * (position - point);
			eulerAngles.y = (eulerAngles.y + angle) % 360f;
		}

		/// <summary>
		/// This stub sets only the yaw; Unity's LookAt also tilts toward a target that is above or
		/// below.
		/// </summary>
		public void LookAt(Transform target)
		{
			Vector3 d = target.position - position;
			eulerAngles.y = (float)(Math.Atan2(d.x, d.z) * 180 / Math.PI);
		}
	}

	public class Renderer : Component
	{
		public Material[] materials = { new Material() };
		public bool active = true;

		public Material material { get { return materials[0]; } set { materials[0] = value; } }
	}

	public class Material : Object
	{
		public Texture mainTexture;
		public Shader shader;
	}

	public class Shader : Object
	{
		public static Shader Find(string aName)
		{
			return new Shader { name = aName };
		}
	}

	public class AnimationState
	{
		public string name;
		public float speed = 1f;
	}

	public class Animation : Component, IEnumerable
	{
		public List<AnimationState> states = new List<AnimationState>();

		public void AddClip(string clipName)
		{
			states.Add(new AnimationState { name = clipName });
		}

		/// <summary>
		/// Always returns true and plays nothing in this stub; Unity returns false for a clip it
		/// does not have.
		/// </summary>
		public bool Play(string clipName)
		{
			return true;
		}

		public void CrossFade(string clipName)
		{
		}

		public IEnumerator GetEnumerator()
		{
			return states.GetEnumerator();
		}
	}

	public class AudioSource : Component
	{
		public bool isPlaying;

		public void Play()
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}

	public class Camera : Component
	{
	}

	public class Collider : Component
	{
	}

	/// <summary>An axis-aligned box of the given size centred on its transform.</summary>
	public class BoxCollider : Collider
	{
		public Vector3 size = new Vector3(1, 1, 1);
		public bool isTrigger;
	}

	public class Collision
	{
		public GameObject gameObject;
	}
}
