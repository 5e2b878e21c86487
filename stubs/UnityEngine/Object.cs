// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform, RectTransform, ScriptableObject and a few small components), written
// from the game's calls. The life cycle itself is driven by Host.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Only a null reference is false in this stub; Unity also treats a destroyed object as
        /// false.
        /// </summary>
        public static implicit operator bool(Object _object)
        {
            return !ReferenceEquals(_object, null);
        }

        /// <summary>
        /// Only a GameObject can be copied here, as Host.Clone casts to one; Unity also clones a
        /// component or an asset.
        /// </summary>
        public static T Instantiate<T>(T _original) where T : Object
        {
            return (T)Host.Clone(_original);
        }

        internal Object ShallowCopy()
        {
            return (Object)MemberwiseClone();
        }
    }

    public class ScriptableObject : Object
    {
    }

    public class Sprite : Object
    {
    }

    public sealed class Coroutine
    {
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>() where T : class
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                isEnabled = value;
                if (this is MonoBehaviour behaviour)
                {
                    Host.Refresh(behaviour);
                }
            }
        }

        public bool isActiveAndEnabled { get { return isEnabled && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool live;

        public void Invoke(string _methodName, float _time)
        {
            Host.AddInvoke(this, _methodName, _time);
        }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool inScene = true;
        private bool active = true;

        public GameObject(string _name = "GameObject")
        {
            name = _name;
            // Every new GameObject gets a RectTransform in this stub, while Unity gives it a plain
            // Transform.
            transform = new RectTransform();
            transform.gameObject = this;
            transform.name = _name;
            components.Add(transform);
            Host.AddRoot(this);
        }

        public Transform transform { get; }
        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null ? inScene : transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool _value)
        {
            bool was = activeInHierarchy;
            active = _value;
            Host.HierarchyChanged(this, was);
        }

        public T GetComponent<T>() where T : class
        {
            return (T)(object)GetComponent(typeof(T));
        }

        internal Component GetComponent(Type _type)
        {
            return components.Find(_type.IsInstanceOfType);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        internal Component AddComponent(Type _type)
        {
            // As in the engine, the components a class requires are added before it.
            foreach (RequireComponent require in _type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(require.type) == null)
                {
                    AddComponent(require.type);
                }
            }
            Component component = (Component)Activator.CreateInstance(_type);
            component.gameObject = this;
            component.name = name;
            components.Add(component);
            if (component is MonoBehaviour behaviour && activeInHierarchy)
            {
                Host.Refresh(behaviour);
            }
            return component;
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 eulerAngles;

        public Transform parent { get { return parentTransform; } }
        public int childCount { get { return children.Count; } }

        public Vector3 position
        {
            // World position is the sum of local positions up the chain and ignores parent
            // rotation and scale, which Unity applies.
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public Vector3 lossyScale
        {
            get
            {
                Vector3 scale = parentTransform == null ? new Vector3(1, 1, 1) : parentTransform.lossyScale;
                return new Vector3(scale.x * localScale.x, scale.y * localScale.y, scale.z * localScale.z);
            }
        }

        public Transform GetChild(int _index)
        {
            return children[_index];
        }

        public void Rotate(float _x, float _y, float _z)
        {
            // Angles are added to eulerAngles directly; Unity rotates in local space through
            // quaternions.
            eulerAngles = new Vector3(eulerAngles.x + _x, eulerAngles.y + _y, eulerAngles.z + _z);
        }

        /// <summary>
        /// Keeps the world position, as the engine does by default.
        /// </summary>
        public void SetParent(Transform _parent)
        {
            bool was = gameObject.activeInHierarchy;
            Vector3 world = position;
            if (parentTransform == null)
            {
                Host.RemoveRoot(gameObject);
            }
            else
            {
                parentTransform.children.Remove(this);
            }
            parentTransform = _parent;
            if (_parent == null)
            {
                Host.AddRoot(gameObject);
            }
            else
            {
                _parent.children.Add(this);
            }
            position = world;
            Host.HierarchyChanged(gameObject, was);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }
}
