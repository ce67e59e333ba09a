// Stand-in for the Unity engine's object model: objects, game objects, components and behaviours.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        string _name;
        internal bool destroyed;

        public virtual string name
        {
            get { return _name; }
            set { _name = value; }
        }

        // A destroyed object reads as false, as in the engine.
        public static implicit operator bool(Object obj)
        {
            return obj is object && !obj.destroyed;
        }

        // Done at once here; nothing the game destroys this way is used later in the frame.
        public static void Destroy(Object obj)
        {
            DestroyImmediate(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (!obj)
            {
                return;
            }
            GameObject _go = obj as GameObject;
            if (_go != null)
            {
                _go.DestroyTree();
            }
            else if (obj is Component)
            {
                ((Component)obj).gameObject.RemoveComponent((Component)obj);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        /// <summary>
        /// Empty body: Unity keeps the object through scene loads, while this stub does nothing
        /// with it.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> All = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        bool active = true;
        readonly Transform _transform;

        public GameObject(string name)
        {
            this.name = name;
            _transform = new Transform();
            _transform.Attach(this);
            components.Add(_transform);
            All.Add(this);
        }

        public GameObject() : this("New Game Object")
        {
        }

        public Transform transform
        {
            get { return _transform; }
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get { return active && !destroyed && (_transform.parent == null || _transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (active == value || destroyed)
            {
                return;
            }
            bool _was = activeInHierarchy;
            active = value;
            if (_was != activeInHierarchy)
            {
                EngineHost.ActivationChanged(this, !_was);
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T _c = new T();
            _c.Attach(this);
            components.Add(_c);
            if (activeInHierarchy)
            {
                EngineHost.Activate(_c as MonoBehaviour);
            }
            return _c;
        }

        public T GetComponent<T>() where T : class
        {
            foreach (Component _c in components)
            {
                if (_c is T)
                {
                    return _c as T;
                }
            }
            return null;
        }

        internal void RemoveComponent(Component c)
        {
            if (activeInHierarchy)
            {
                EngineHost.Deactivate(c as MonoBehaviour);
            }
            EngineHost.Send(c as MonoBehaviour, "OnDestroy");
            components.Remove(c);
            c.destroyed = true;
        }

        internal void DestroyTree()
        {
            if (activeInHierarchy)
            {
                EngineHost.ActivationChanged(this, false);
            }
            foreach (Transform _child in new List<Transform>(_transform.children))
            {
                _child.gameObject.DestroyTree();
            }
            foreach (Component _c in components)
            {
                EngineHost.Send(_c as MonoBehaviour, "OnDestroy");
                _c.destroyed = true;
            }
            if (_transform.parent != null)
            {
                _transform.parent.children.Remove(_transform);
            }
            All.Remove(this);
            destroyed = true;
        }
    }

    public class Component : Object
    {
        GameObject _gameObject;

        internal void Attach(GameObject owner)
        {
            _gameObject = owner;
        }

        public GameObject gameObject
        {
            get { return _gameObject; }
        }

        public Transform transform
        {
            get { return _gameObject.transform; }
        }

        public override string name
        {
            get { return _gameObject.name; }
            set { _gameObject.name = value; }
        }

        public T GetComponent<T>() where T : class
        {
            return _gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field here, so changing it calls neither OnEnable nor OnDisable, as Unity's
        /// enabled property does.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;
        internal readonly List<Coroutine> routines = new List<Coroutine>();
        internal readonly List<KeyValuePair<string, float>> invokes = new List<KeyValuePair<string, float>>();

        // Runs the routine up to its first yield at once, as the engine does.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine _co = new Coroutine(routine);
            routines.Add(_co);
            _co.Advance();
            return _co;
        }

        // Calls the named method after the given seconds of scaled time.
        public void Invoke(string methodName, float time)
        {
            invokes.Add(new KeyValuePair<string, float>(methodName, Time.time + time));
        }

        internal void Tick()
        {
            for (int i = 0; i < invokes.Count; i++)
            {
                if (Time.time >= invokes[i].Value)
                {
                    string _method = invokes[i].Key;
                    invokes.RemoveAt(i--);
                    EngineHost.Send(this, _method);
                }
            }
            foreach (Coroutine _co in routines.ToArray())
            {
                _co.Tick();
            }
            routines.RemoveAll(c => c.done);
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        readonly IEnumerator routine;
        object waitFor;
        float resumeAt;
        int lastFrame;
        internal bool done;

        internal Coroutine(IEnumerator routine)
        {
            this.routine = routine;
        }

        internal void Advance()
        {
            lastFrame = EngineHost.frameCount;
            if (!routine.MoveNext())
            {
                done = true;
                return;
            }
            waitFor = routine.Current;
            if (waitFor is WaitForSeconds)
            {
                resumeAt = Time.time + ((WaitForSeconds)waitFor).seconds;
            }
        }

        // Resumes at most once a frame, once what it waits for is over.
        internal void Tick()
        {
            if (done || lastFrame == EngineHost.frameCount)
            {
                return;
            }
            if (waitFor is WaitForSeconds && Time.time < resumeAt)
            {
                return;
            }
            if (waitFor is Coroutine && !((Coroutine)waitFor).done)
            {
                return;
            }
            if (waitFor is WWW && !((WWW)waitFor).isDone)
            {
                return;
            }
            // Any value not checked above, such as null or a yielded IEnumerator, resumes on the
            // next frame. Unity would run such an IEnumerator as a nested coroutine instead.
            Advance();
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class HideInInspector : Attribute
    {
    }

    public class UnityException : Exception
    {
        public UnityException()
        {
        }

        public UnityException(string message) : base(message)
        {
        }
    }
}
