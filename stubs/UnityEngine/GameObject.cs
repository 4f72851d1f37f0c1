// Stand-in for UnityEngine.GameObject: a named holder of components in the scene (or a prefab).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool prefab, keep;
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			AddComponent(typeof(Transform));
			Engine.scene.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		/// <summary>In the scene and alive: gets messages and is seen by Find and physics.</summary>
		internal bool live { get { return !destroyed && !prefab; } }

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(req.m_Type0) == null) AddComponent(req.m_Type0);
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			Engine.FillDefaults(c, 0);
			components.Add(c);
			if (live) Engine.Wake(c);
			return c;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}

		public Component[] GetComponents(Type type)
		{
			return Engine.Collect(type, new List<Component>(), this, false);
		}

		public Component GetComponentInChildren(Type type)
		{
			Component[] found = GetComponentsInChildren(type);
			return found.Length > 0 ? found[0] : null;
		}

		public Component[] GetComponentsInChildren(Type type)
		{
			return Engine.Collect(type, new List<Component>(), this, true);
		}

		/// <summary>Calls the named message on every component that has it.</summary>
		internal void Send(string message, object arg)
		{
			foreach (Component c in components.ToArray())
				if (!c.destroyed) Engine.Call(c, message, arg);
		}
	}
}
