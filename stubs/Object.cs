// Stand-in for the Unity engine: objects, components and the transform hierarchy. Not the real engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private static int _count;
        internal readonly int Id = ++_count;

        public virtual string name { get; set; }
        internal virtual bool Gone => false;

        public static implicit operator bool(Object obj) => !(obj is null) && !obj.Gone;
        public static bool operator ==(Object a, Object b) => a ? ReferenceEquals(a, b) : !b;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => Id;

        public static void Destroy(GameObject obj)
        {
            foreach (var g in obj.Hierarchy())
            {
                g.Doomed = true;
            }
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Engine.All.Where(g => g.InScene && g.activeInHierarchy).SelectMany(g => g.Components).OfType<T>().ToArray();
        }

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        /// <summary>
        /// Copies the whole hierarchy with its components' public fields; references into the copied
        /// hierarchy point at the copy's parts.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent = null)
        {
            var map = new Dictionary<Object, Object>();
            var copy = Copy(original, map);
            foreach (var pair in map)
            {
                foreach (var field in pair.Key.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    field.SetValue(pair.Value, Remap(field.GetValue(pair.Key), map));
                }
            }
            copy.transform.parent = parent;
            copy.transform.position = position;
            copy.transform.up = new Vector3(0, 1, 0);
            Engine.Toggle(copy, () =>
            {
                foreach (var g in copy.Hierarchy())
                {
                    g.IsPrefab = false;
                }
            });
            return copy;
        }

        private static GameObject Copy(GameObject original, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name) { IsPrefab = true };
            copy.SetActive(original.activeSelf);
            copy.transform.Angle = original.transform.Angle;
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (var component in original.Components.Skip(1))
            {
                var clone = (Component)Activator.CreateInstance(component.GetType());
                clone.gameObject = copy;
                copy.Components.Add(clone);
                map[component] = clone;
                if (component is Behaviour behaviour)
                {
                    ((Behaviour)clone).enabled = behaviour.enabled;
                }
            }
            foreach (var child in original.transform.Children)
            {
                Copy(child.gameObject, map).transform.parent = copy.transform;
            }
            return copy;
        }

        private static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object obj && map.TryGetValue(obj, out var copy))
            {
                return copy;
            }
            if (!(value is IList list))
            {
                return value;
            }
            var result = (IList)(value is Array array ? array.Clone() : Activator.CreateInstance(value.GetType()));
            for (int i = 0; i < list.Count; i++)
            {
                if (value is Array)
                {
                    result[i] = Remap(list[i], map);
                }
                else
                {
                    result.Add(Remap(list[i], map));
                }
            }
            return result;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> Components = new List<Component>();
        internal bool IsPrefab;
        internal bool Doomed;
        internal bool Destroyed;
        private bool _active = true;

        public string tag = "Untagged";
        public int layer;

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.All.Add(this);
        }

        public Transform transform => (Transform)Components[0];
        public bool activeSelf => _active;
        internal bool activeInHierarchy => _active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        internal bool InScene => !IsPrefab && !Destroyed;
        internal override bool Gone => Destroyed;

        public void SetActive(bool value) => Engine.Toggle(this, () => _active = value);

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            Components.Add(component);
            return component;
        }

        public T GetComponent<T>() => Components.OfType<T>().FirstOrDefault();

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.All.Where(g => g.InScene && g.activeInHierarchy && g.tag == tag).ToArray();
        }

        internal IEnumerable<GameObject> Hierarchy()
        {
            return new[] { this }.Concat(transform.Children.SelectMany(child => child.gameObject.Hierarchy()));
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public override string name => gameObject.name;
        internal override bool Gone => gameObject.Destroyed;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T GetComponentInChildren<T>()
        {
            return gameObject.Hierarchy().Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);
        }
    }

    public class Behaviour : Component
    {
        private bool _enabled = true;

        public bool enabled { get => _enabled; set => Engine.Toggle(gameObject, () => _enabled = value); }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool Started;

        public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);

        public void Invoke(string methodName, float time) => StartCoroutine(InvokeLater(methodName, time));

        private IEnumerator InvokeLater(string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            Engine.Call(this, methodName);
        }
    }

    /// <summary>
    /// Position and a turn about z, both relative to the parent; the parent's scale is not applied.
    /// </summary>
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        internal float Angle;
        internal readonly List<Transform> Children = new List<Transform>();
        private Transform _parent;

        public Transform parent
        {
            get => _parent;
            set
            {
                _parent?.Children.Remove(this);
                _parent = value;
                value?.Children.Add(this);
            }
        }

        private float WorldAngle => Angle + (_parent?.WorldAngle ?? 0);

        public Vector3 position
        {
            get => _parent == null ? localPosition : _parent.position + Turn(localPosition, _parent.WorldAngle);
            set => localPosition = _parent == null ? value : Turn(value - _parent.position, -_parent.WorldAngle);
        }

        public Vector3 up
        {
            get => Turn(new Vector3(0, 1, 0), WorldAngle);
            set => Angle = (float)(Math.Atan2(-value.x, value.y) * 180 / Math.PI) - (_parent?.WorldAngle ?? 0);
        }

        public void Rotate(float xAngle, float yAngle, float zAngle) => Angle += zAngle;

        private static Vector3 Turn(Vector3 v, float degrees)
        {
            double radians = degrees * Math.PI / 180, cos = Math.Cos(radians), sin = Math.Sin(radians);
            return new Vector3((float)(v.x * cos - v.y * sin), (float)(v.x * sin + v.y * cos), v.z);
        }
    }
}
