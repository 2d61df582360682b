/*
 * Stand-in for the Unity engine, not Unity itself: objects, components and the transform hierarchy,
 * with only the members that the game's scripts, the example and the tests call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    public class Object {
        static int count;
        internal readonly int id = ++count;
        internal bool destroyed;
        public string name;

        // A component of that type or a subtype on an active object.
        public static Object FindObjectOfType(Type type) {
            return Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).FirstOrDefault(type.IsInstanceOfType);
        }

        // A copy of a GameObject with its components, active and running at once.
        public static Object Instantiate(Object original) {
            GameObject source = (GameObject)original;
            GameObject copy = new GameObject(source.name + "(Clone)");
            copy.transform.position = source.transform.position;
            // Only the components are copied, shallowly, and no child objects, rotation or scale,
            // unlike Unity, which clones the whole hierarchy with its transforms.
            foreach(Component component in source.components.Skip(1)) {
                copy.components.Add(component.CopyTo(copy));
            }
            Engine.Activate(copy);
            return copy;
        }

        public static void Destroy(Object obj) {
            ((GameObject)obj).Remove();
            Engine.StopRoutines();
        }

        // A destroyed object equals null.
        public static bool operator ==(Object a, Object b) {
            bool aNull = a is null || a.destroyed;
            bool bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) {
            return !(a == b);
        }

        public override bool Equals(object other) {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode() {
            return id;
        }
    }

    public class GameObject : Object {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelf = true;
        public int layer;

        public GameObject(string name) {
            this.name = name;
            components.Add(new Transform { gameObject = this });
            Engine.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];

        public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) {
            bool was = activeInHierarchy;
            activeSelf = value;
            if(Engine.building || was == activeInHierarchy) {
                return;
            }
            if(value) {
                Engine.Activate(this);
            }else {
                Engine.StopRoutines();
            }
        }

        public T GetComponent<T>() {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new() {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        internal void Remove() {
            destroyed = true;
            components.ForEach(c => c.destroyed = true);
            Engine.objects.Remove(this);
            foreach(Transform child in transform.children) {
                child.gameObject.Remove();
            }
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() {
            return gameObject.GetComponent<T>();
        }

        internal Component CopyTo(GameObject owner) {
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    // Positions are world positions; a child keeps its offset from its parent and moves with it.
    public class Transform : Component {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        Vector3 localPosition;
        public Quaternion rotation;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Vector3 position {
            // A parent's rotation and scale play no part, unlike Unity, where a local position is
            // turned and scaled by the parent's transform.
            get { return parentTransform is null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform is null ? value : value - parentTransform.position; }
        }

        // Set, the world position stays.
        public Transform parent {
            get { return parentTransform; }
            set {
                Vector3 world = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                parentTransform?.children.Add(this);
                position = world;
            }
        }

        public void Translate(Vector3 translation) {
            position = position + translation;
        }

        // A direct child by name.
        public Transform FindChild(string name) {
            return children.FirstOrDefault(c => c.gameObject.name == name);
        }
    }

    public class Behaviour : Component {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour {
        internal bool awoken, started;

        // Runs the coroutine at once up to its first yield.
        public Coroutine StartCoroutine(IEnumerator routine) {
            Coroutine coroutine = new Coroutine(this, routine);
            Engine.routines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }
    }
}
