// Stand-in for the Unity engine: objects and components, only the members that the scripts and
// the host call. Nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        /// <summary>
        /// Marks the object, and a game object's components, as destroyed at once, so it tests
        /// false straight away. Unity finishes a Destroy only after the current frame's update
        /// loop.
        /// </summary>
        public static void Destroy(Object obj)
        {
            obj.destroyed = true;
            if (obj is GameObject gameObject)
            {
                foreach (Component component in gameObject.components)
                {
                    component.destroyed = true;
                }
            }
        }

        // As in Unity, a reference tests false once it is null or destroyed.
        public static implicit operator bool(Object obj)
        {
            return obj != null && !obj.destroyed;
        }
    }

    public class GameObject : Object
    {
        public Transform transform;
        public bool activeSelf = true;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            PlayerLoop.objects.Add(this);
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        /// <summary>
        /// Calls no Awake or OnEnable, unlike Unity's AddComponent. The loop first calls only
        /// Start, on the next step.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)components.Find(c => c is T);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        // Unity's log; the screen is what the host prints.
        public static void print(object message)
        {
            Console.Error.WriteLine(message);
        }

        public void StartCoroutine(string methodName)
        {
            PlayerLoop.Resume(this, (System.Collections.IEnumerator)PlayerLoop.Call(this, methodName));
        }

        public void Invoke(string methodName, float time)
        {
            PlayerLoop.jobs.Add((this, methodName, null, PlayerLoop.step + PlayerLoop.Steps(time)));
        }

        public void CancelInvoke(string methodName)
        {
            PlayerLoop.jobs.RemoveAll(j => j.owner == this && j.method == methodName);
        }
    }

    public class WaitForSeconds
    {
        public float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
