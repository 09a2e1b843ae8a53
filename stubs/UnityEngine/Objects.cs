// Stands in for the Unity engine: objects, game objects, components and their transforms.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name = "";

		/// <summary>Removes a game object, with the objects parented under it, from the scene.</summary>
		public static void Destroy(Object obj)
		{
			GameObject go = obj as GameObject;
			// A component or any other non-GameObject is left untouched here, unlike Unity, which
			// destroys it too. Removal here is also immediate, while Unity delays it until after
			// the current Update loop.
			if (go == null)
			{
				return;
			}
			foreach (GameObject other in Engine.objects.ToArray())
			{
				for (Transform t = other.transform; t != null; t = t.parent)
				{
					if (t == go.transform)
					{
						Engine.objects.Remove(other);
						break;
					}
				}
			}
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		public readonly Transform transform;
		public bool active = true;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			transform = (Transform)AddComponent(typeof(Transform));
			Engine.objects.Add(this);
		}

		public Component AddComponent(Type componentType)
		{
			Component c = (Component)Activator.CreateInstance(componentType);
			c.gameObject = this;
			c.name = name;
			components.Add(c);
			if (c is MonoBehaviour)
			{
				((MonoBehaviour)c).Send("Awake");
			}
			return c;
		}

		internal Component Get(Type componentType)
		{
			return components.Find(c => componentType.IsInstanceOfType(c));
		}

		internal bool Has(Type componentType)
		{
			return Get(componentType) != null;
		}

		public Renderer renderer
		{
			get { return (Renderer)Get(typeof(Renderer)); }
		}

		public GUIText guiText
		{
			get { return (GUIText)Get(typeof(GUIText)); }
		}

		public static GameObject CreatePrimitive(PrimitiveType type)
		{
			// Only a Transform and a Renderer are attached here, unlike Unity, which also gives
			// the primitive a mesh filter and a collider.
			GameObject go = new GameObject(type.ToString());
			go.AddComponent(typeof(Renderer));
			return go;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public AudioSource audio
		{
			get { return (AudioSource)gameObject.Get(typeof(AudioSource)); }
		}

		public Component GetComponent(Type type)
		{
			return gameObject.Get(type);
		}
	}

	public class Behaviour : Component
	{
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		/// <summary>Calls the script's message method of that name, if it has one.</summary>
		internal void Send(string message)
		{
			MethodInfo method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
			if (method != null)
			{
				method.Invoke(this, null);
			}
		}

		public void StartCoroutine(string methodName)
		{
			Engine.StartRoutine(this, methodName, null);
		}

		public void StartCoroutine(string methodName, object value)
		{
			Engine.StartRoutine(this, methodName, new object[] { value });
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Transform parent;
		System.Numerics.Quaternion rotation = System.Numerics.Quaternion.Identity;

		/// <summary>Moves along the object's own axes.</summary>
		public void Translate(float x, float y, float z)
		{
			position = position + TransformDirection(new Vector3(x, y, z));
		}

		/// <summary>Turns about the object's own axes by Euler angles in degrees, z first, then x, then y.</summary>
		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			const float degrees = MathF.PI / 180.0f;
			rotation = rotation * System.Numerics.Quaternion.CreateFromYawPitchRoll(yAngle * degrees, xAngle * degrees, zAngle * degrees);
		}

		public Vector3 TransformDirection(Vector3 direction)
		{
			System.Numerics.Vector3 v = System.Numerics.Vector3.Transform(new System.Numerics.Vector3(direction.x, direction.y, direction.z), rotation);
			return new Vector3(v.X, v.Y, v.Z);
		}
	}
}
