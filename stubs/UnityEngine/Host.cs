// Stand-in for the engine's player loop: the host program starts a scene, activates what it
// built, and calls Frame; Frame sets Time.deltaTime, calls Update on every enabled component of
// an active object and runs the Invoke calls that have come due. Awake and OnEnable are sent when a
// component becomes active in the hierarchy, OnDisable when it stops being so.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        private class Pending
        {
            public MonoBehaviour Target;
            public string Method;
            public float Due;
        }

        private static readonly List<GameObject> roots = new List<GameObject>();
        private static readonly List<Pending> invokes = new List<Pending>();
        internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();

        public static IReadOnlyList<GameObject> Roots { get { return roots; } }

        /// <summary>
        /// Starts a new, empty scene: objects, pending Invoke calls and resources of the last one are
        /// dropped, and the engine's own statics return to their start values.
        /// </summary>
        public static void NewScene()
        {
            roots.Clear();
            invokes.Clear();
            resources.Clear();
            Time.Reset();
            Application.Reset();
            AudioListener.volume = 1f;
            Advertisements.Advertisement.Reset();
            Purchasing.Store.Reset();
        }

        /// <summary>
        /// Puts an object under a path for Resources.Load; a GameObject becomes an asset outside the
        /// scene, as a prefab is.
        /// </summary>
        public static void AddResource(string _path, Object _asset)
        {
            if (_asset is GameObject gameObject)
            {
                RemoveRoot(gameObject);
                gameObject.inScene = false;
            }
            resources[_path] = _asset;
        }

        public static void Frame(float _deltaTime)
        {
            Time.Advance(_deltaTime);
            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            foreach (GameObject root in roots.ToArray())
            {
                Collect(root, behaviours);
            }
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (behaviour.live)
                {
                    Send(behaviour, "Update");
                }
            }
            foreach (Pending pending in invokes.ToArray())
            {
                if (pending.Due <= Time.time)
                {
                    invokes.Remove(pending);
                    Send(pending.Target, pending.Method);
                }
            }
        }

        private static void Collect(GameObject _gameObject, List<MonoBehaviour> _behaviours)
        {
            if (!_gameObject.activeInHierarchy)
            {
                return;
            }
            foreach (Component component in _gameObject.components)
            {
                if (component is MonoBehaviour behaviour && behaviour.live)
                {
                    _behaviours.Add(behaviour);
                }
            }
            foreach (Transform child in _gameObject.transform.children)
            {
                Collect(child.gameObject, _behaviours);
            }
        }

        internal static void AddRoot(GameObject _gameObject)
        {
            if (!roots.Contains(_gameObject))
            {
                roots.Add(_gameObject);
            }
        }

        internal static void RemoveRoot(GameObject _gameObject)
        {
            roots.Remove(_gameObject);
        }

        internal static void AddInvoke(MonoBehaviour _target, string _method, float _delay)
        {
            invokes.Add(new Pending { Target = _target, Method = _method, Due = Time.time + _delay });
        }

        /// <summary>
        /// Sends what a change of an object's active state in the hierarchy calls for, to it and to
        /// its children.
        /// </summary>
        internal static void HierarchyChanged(GameObject _gameObject, bool _wasActive)
        {
            if (_wasActive != _gameObject.activeInHierarchy)
            {
                Walk(_gameObject);
            }
        }

        private static void Walk(GameObject _gameObject)
        {
            foreach (Component component in _gameObject.components.ToArray())
            {
                if (component is MonoBehaviour behaviour)
                {
                    Refresh(behaviour);
                }
            }
            foreach (Transform child in _gameObject.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf)
                {
                    Walk(child.gameObject);
                }
            }
        }

        /// <summary>
        /// Brings one component's life cycle in line with its state: Awake the first time its object
        /// is active, then OnEnable or OnDisable as it turns on or off.
        /// </summary>
        internal static void Refresh(MonoBehaviour _behaviour)
        {
            bool active = _behaviour.gameObject.activeInHierarchy;
            if (active && !_behaviour.awoken)
            {
                _behaviour.awoken = true;
                Send(_behaviour, "Awake");
            }
            bool shouldLive = active && _behaviour.enabled && _behaviour.awoken;
            if (shouldLive && !_behaviour.live)
            {
                _behaviour.live = true;
                Send(_behaviour, "OnEnable");
            }
            else if (!shouldLive && _behaviour.live)
            {
                _behaviour.live = false;
                Send(_behaviour, "OnDisable");
            }
        }

        private static void Send(MonoBehaviour _behaviour, string _method)
        {
            for (Type type = _behaviour.GetType(); type != null && type != typeof(MonoBehaviour); type = type.BaseType)
            {
                MethodInfo method = type.GetMethod(_method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (method != null)
                {
                    try
                    {
                        method.Invoke(_behaviour, null);
                    }
                    catch (TargetInvocationException exception)
                    {
                        System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(exception.InnerException).Throw();
                    }
                    return;
                }
            }
        }

        /// <summary>
        /// Instantiate: copies a GameObject with its children and components; references between
        /// them point at the copies.
        /// </summary>
        internal static Object Clone(Object _original)
        {
            GameObject original = (GameObject)_original;
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(original, copies);
            foreach (Object component in copies.Values)
            {
                for (Type type = component.GetType(); type != typeof(Object); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (field.GetValue(component) is Object value && copies.TryGetValue(value, out Object mapped))
                        {
                            field.SetValue(component, mapped);
                        }
                    }
                }
            }
            copy.SetActive(false);
            copy.inScene = true;
            AddRoot(copy);
            copy.SetActive(original.activeSelf);
            return copy;
        }

        private static GameObject CopyTree(GameObject _original, Dictionary<Object, Object> _copies)
        {
            GameObject copy = new GameObject(_original.name);
            RemoveRoot(copy);
            copy.inScene = false;
            copy.transform.localPosition = _original.transform.localPosition;
            copy.transform.localScale = _original.transform.localScale;
            copy.transform.eulerAngles = _original.transform.eulerAngles;
            ((RectTransform)copy.transform).sizeDelta = ((RectTransform)_original.transform).sizeDelta;
            _copies[_original] = copy;
            _copies[_original.transform] = copy.transform;
            foreach (Component component in _original.components)
            {
                if (component is Transform)
                {
                    continue;
                }
                Component clone = (Component)component.ShallowCopy();
                clone.gameObject = copy;
                if (clone is MonoBehaviour behaviour)
                {
                    behaviour.awoken = false;
                    behaviour.live = false;
                }
                copy.components.Add(clone);
                _copies[component] = clone;
            }
            foreach (Transform child in _original.transform.children)
            {
                GameObject childCopy = CopyTree(child.gameObject, _copies);
                childCopy.transform.SetParent(copy.transform);
                childCopy.transform.localPosition = child.localPosition;
                childCopy.SetActive(child.gameObject.activeSelf);
            }
            return copy;
        }
    }

    public static class Resources
    {
        public static T Load<T>(string _path) where T : Object
        {
            Object asset;
            return Host.resources.TryGetValue(_path, out asset) ? asset as T : null;
        }
    }
}
