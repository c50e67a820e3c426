// Stand-in of the Unity engine, not the engine: only the members that this project's code calls,
// doing what that code relies on. This file: objects, components and behaviours.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        /// <summary>
        /// As in Unity, a destroyed object compares equal to null.
        /// </summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed;
            bool bNull = (object)b == null || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return (object)a == (object)b;
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return (object)this == other;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// The object goes at the end of the frame, with OnDestroy.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj != null && !Host.Doomed.Contains(obj)) Host.Doomed.Add(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            go.kept = true;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (GameObject go in Host.Objects)
            {
                foreach (Component c in go.components)
                {
                    if (c is T && !c.destroyed) found.Add((T)(object)c);
                }
            }
            return found.ToArray();
        }

        /// <summary>
        /// Makes an active scene copy named "NAME(Clone)" with its components' fields copied, then
        /// wakes it as a new object.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = original as GameObject;
            if (source == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject copy = new GameObject(source.name + "(Clone)");
            copy.transform.position = position;
            foreach (Component c in source.components)
            {
                Component clone = (Component)c.MemberwiseClone();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            foreach (Component c in copy.components.ToArray()) Host.Awaken(c);
            return copy;
        }
    }

    public sealed class GameObject : Object
    {
        public Transform transform = new Transform();
        internal List<Component> components = new List<Component>();
        internal bool asset;
        internal bool kept;

        public GameObject(string name)
        {
            this.name = name;
            transform.gameObject = this;
            Host.Objects.Add(this);
        }

        /// <summary>
        /// Runs the constructor, then Awake and OnEnable (after the whole scene while one loads).
        /// </summary>
        public T AddComponent<T>() where T : Component
        {
            Screen.InConstructor = true;
            T c;
            try
            {
                c = (T)Activator.CreateInstance(typeof(T));
            }
            finally
            {
                Screen.InConstructor = false;
            }
            c.gameObject = this;
            components.Add(c);
            if (!asset) Host.Awaken(c);
            return c;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component c in components)
            {
                if (c is T && !c.destroyed) return (T)c;
            }
            return null;
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject go in Host.Objects)
            {
                if (go.name == name && !go.destroyed) return go;
            }
            return null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        /// <summary>
        /// The stand-in has no hierarchy, so only this object is searched.
        /// </summary>
        public T GetComponentInChildren<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Runs at once up to the first yield; Host.Frame resumes it.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Host.Routine r = new Host.Routine();
            r.Owner = this;
            r.Body = routine;
            Host.Routines.Add(r);
            Host.Advance(r);
        }

        public void StopAllCoroutines()
        {
            Host.Routines.RemoveAll(r => (object)r.Owner == this);
        }

        /// <summary>
        /// Calls the method of that name after that many scaled seconds.
        /// </summary>
        public void Invoke(string methodName, float time)
        {
            if (Host.Message(GetType(), methodName) == null)
            {
                Debug.LogError("Trying to Invoke method: " + GetType().Name + "." + methodName + " couldn't be called.");
                return;
            }
            Host.Routine r = new Host.Routine();
            r.Owner = this;
            r.Wait = methodName;
            r.Due = Host.Now + time;
            Host.Invokes.Add(r);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }
}
