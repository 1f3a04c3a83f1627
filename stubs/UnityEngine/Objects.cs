// Stand-in for the Unity engine's objects and components: only the members the game calls, doing the real work.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Each new GameObject joins the current scene list, Destroy queues it for removal at the end
	/// of the frame, and Instantiate copies an object and its components' fields, then wakes the
	/// copy at once.
	/// </summary>
	public class Object
	{
		public string name;

		/// <summary>
		/// Only a GameObject is queued; passing a component does nothing here, unlike Unity, which
		/// removes that component.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj is GameObject gameObject && !Engine.doomed.Contains(gameObject))
			{
				Engine.doomed.Add(gameObject);
			}
		}

		public static Object Instantiate(Object original) => Instantiate(original, ((GameObject)original).transform.position, ((GameObject)original).transform.rotation);

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// A copy of the object and of its components' fields, placed in the scene and woken at once.
			var source = (GameObject)original;
			var copy = new GameObject(source.name + "(Clone)") { tag = source.tag, layer = source.layer, activeSelf = source.activeSelf };
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (Component component in source.components)
			{
				var clone = (Component)component.MemberwiseClone();
				clone.gameObject = copy;
				if (clone is MonoBehaviour behaviour)
				{
					behaviour.awoken = behaviour.started = false;
				}
				copy.components.Add(clone);
			}
			Engine.Say("appears " + copy.name);
			copy.Wake();
			return copy;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		public Transform transform;
		internal bool activeSelf = true;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			Engine.scene.Add(this);
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
			Wake();
		}

		public T GetComponent<T>() where T : class => components.Find(c => c is T) as T;

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public static GameObject Find(string name) => Engine.scene.Find(o => o.activeSelf && o.name == name);

		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.scene.FindAll(o => o.activeSelf && o.tag == tag).ToArray();

		internal void Wake()
		{
			// Awake runs once, when an object of the loaded scene is first active.
			if (!activeSelf || Engine.building || !Engine.scene.Contains(this))
			{
				return;
			}
			foreach (MonoBehaviour behaviour in components.FindAll(c => c is MonoBehaviour))
			{
				if (!behaviour.awoken)
				{
					behaviour.awoken = true;
					Engine.Send(behaviour, "Awake");
				}
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform => gameObject.transform;

		public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;

		public Vector3 forward => rotation * Vector3.forward;

		public void Rotate(Vector3 eulers) => rotation = rotation * Quaternion.Euler(eulers);

		public void Rotate(Vector3 axis, float angle) => rotation = rotation * Quaternion.AngleAxis(angle, axis);

		public void Translate(Vector3 translation) => position = position + rotation * translation;

		public void LookAt(Vector3 worldPosition)
		{
			if (Vector3.Distance(worldPosition, position) > 0f)
			{
				rotation = Quaternion.LookRotation(worldPosition - position, Vector3.up);
			}
		}
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// Frames send Start, Update and the other messages to a MonoBehaviour whether or not it is
		/// enabled, unlike Unity, which skips disabled scripts.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public static void print(object message) => Engine.Say(message.ToString());

		public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0f);

		public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.invokes.Add(new Engine.Timer { behaviour = this, method = methodName, due = Engine.time + time, rate = repeatRate });

		public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(t => t.behaviour == this && t.method == methodName);

		public void StartCoroutine(IEnumerator routine) => Engine.Resume(new Engine.Timer { behaviour = this, routine = routine });
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;
		internal Vector3 force, torque, angularVelocity;

		public void AddForce(Vector3 force) => this.force = this.force + force;

		public void AddTorque(Vector3 torque) => this.torque = this.torque + torque;
	}

	public struct ContactPoint
	{
		public Vector3 point;
	}

	public class Collision
	{
		public GameObject gameObject;
		public ContactPoint[] contacts;

		public Transform transform => gameObject.transform;
	}

	public class Animator : Behaviour
	{
		internal string state;

		public void Play(string stateName) => state = stateName;
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public void PlayOneShot(AudioClip clip) => Engine.Say("sound " + clip.name);
	}

	public class Camera : Behaviour
	{
		public float orthographicSize;
		public float aspect;

		public static Camera main => System.Array.Find(GameObject.FindGameObjectsWithTag("MainCamera"), o => o.GetComponent<Camera>()?.enabled == true)?.GetComponent<Camera>();
	}

	public class MeshRenderer : Behaviour
	{
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}
}
