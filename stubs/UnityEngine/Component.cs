// Stand-in for Unity's Component: something attached to a GameObject; forwards the GameObject's lookups and
// has Unity 4's shortcut properties (camera, collider2D, rigidbody2D, guiText) = GetComponent of that type.
namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject { get { return go; } }

        public Transform transform { get { return go == null ? null : go.transform; } }

        public override string name
        {
            get { return go == null ? base.name : go.name; }
            set { if (go == null) base.name = value; else go.name = value; }
        }

        public string tag
        {
            get { return go.tag; }
            set { go.tag = value; }
        }

        /// <summary>
        /// Any string is compared here; Unity reports an error when the tag is not defined in the
        /// project.
        /// </summary>
        public bool CompareTag(string tag) { return go.tag == tag; }

        public Camera camera { get { return go.GetComponent<Camera>(); } }
        public Collider2D collider2D { get { return go.GetComponent<Collider2D>(); } }
        public Rigidbody2D rigidbody2D { get { return go.GetComponent<Rigidbody2D>(); } }
        public GUIText guiText { get { return go.GetComponent<GUIText>(); } }

        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public Component GetComponent(string type) { return go.GetComponent(type); }
        public T[] GetComponents<T>() { return go.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
        public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }

        public void SendMessage(string methodName) { go.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
    }
}
