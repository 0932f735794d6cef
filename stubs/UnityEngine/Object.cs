// A plain stand-in for the Unity engine, not the engine itself: objects, game objects, components
// and transforms, with only the members that this project calls.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        string objectName = "";
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

        public static implicit operator bool(Object exists) { return !IsNull(exists); }

        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public override bool Equals(object other) { return other is Object o ? this == o : IsNull(this) && other == null; }

        public override int GetHashCode() { return base.GetHashCode(); }

        public static void Destroy(Object obj) { Engine.Destroy(obj); }

        /// <summary>
        /// Copies the original's game object with copies of its components, active, at the given
        /// place, and returns the copy's component of the original's type.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            GameObject copy = new GameObject(source.name + "(Clone)");
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.transform.localScale = source.transform.localScale;
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Object result = copy;
            // Only the source object's own components are copied, with a shallow MemberwiseClone,
            // and none of its children, and the copy starts active; Unity clones the whole
            // hierarchy, gives arrays and lists in the copy their own copies, and keeps the
            // original's active state.
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                Component clone = (Component)c.MemberwiseClone();
                clone.gameObject = copy;
                clone.awoken = clone.started = false;
                copy.components.Add(clone);
                if (ReferenceEquals(c, original)) result = clone;
            }
            foreach (Component c in copy.components.ToArray()) Engine.Wake(c);
            return result;
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public int layer;
        public bool active = true;
        public Transform transform { get; private set; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            Engine.objects.Add(this);
        }

        internal bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            Engine.Added(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component c in components)
            {
                if (c is T found && !c.destroyed) return found;
            }
            return null;
        }

        /// <summary>Calls the named method, of any access, on each of this object's MonoBehaviours.</summary>
        public void SendMessage(string methodName) { SendMessage(methodName, null); }

        internal void SendMessage(string methodName, object argument)
        {
            foreach (Component c in components.ToArray())
            {
                if (c is MonoBehaviour) Engine.Call(c, methodName, argument);
            }
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject go in Engine.objects)
            {
                if (go.name == name && go.activeInHierarchy) return go;
            }
            return null;
        }

        public AudioSource audio { get { return GetComponent<AudioSource>(); } }

        public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
    }

    public class Component : Object
    {
        internal bool awoken, started;

        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        /// <summary>
        /// Any string is stored as the tag; Unity rejects a tag that is not defined in the project.
        /// </summary>
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

        public AudioSource audio { get { return GetComponent<AudioSource>(); } }

        public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
    }

    /// <summary>
    /// position is the parent's position plus localPosition scaled by the parent's scale; rotation
    /// is kept in world space.
    /// </summary>
    public class Transform : Component
    {
        Transform parentTransform;
        readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation = Quaternion.identity;

        Vector3 lossyScale
        {
            get
            {
                if (parentTransform == null) return localScale;
                Vector3 s = parentTransform.lossyScale;
                return new Vector3(s.x * localScale.x, s.y * localScale.y, s.z * localScale.z);
            }
        }

        /// <summary>
        /// The parent's rotation plays no part in the child's position here; in Unity a child's
        /// offset from its parent also turns with the parent.
        /// </summary>
        public Vector3 position
        {
            get
            {
                if (parentTransform == null) return localPosition;
                Vector3 s = parentTransform.lossyScale;
                return parentTransform.position + new Vector3(s.x * localPosition.x, s.y * localPosition.y, s.z * localPosition.z);
            }
            set
            {
                if (parentTransform == null) { localPosition = value; return; }
                Vector3 s = parentTransform.lossyScale, d = value - parentTransform.position;
                localPosition = new Vector3(d.x / s.x, d.y / s.y, d.z / s.z);
            }
        }

        /// <summary>Setting the parent keeps the world position, as Unity does.</summary>
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 world = position;
                if (parentTransform != null) parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null) value.children.Add(this);
                position = world;
            }
        }

        public Transform GetChild(int index) { return children[index]; }

        public void Translate(float x, float y, float z) { position += rotation * new Vector3(x, y, z); }

        public void Rotate(float xAngle, float yAngle, float zAngle) { rotation = rotation * Quaternion.Euler(xAngle, yAngle, zAngle); }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }
    }
}
