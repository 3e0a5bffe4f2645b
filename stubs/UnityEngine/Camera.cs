// Stand-in for Unity's Camera: an orthographic view centred on its transform (looking along +z, turned with the
// transform's rotation), orthographicSize = half the view height in world units, width from Screen's aspect.
// Converts between screen (pixels), viewport (0..1) and world points; Camera.main = the MainCamera-tagged one.
// Nothing is drawn: targetTexture is only remembered.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public RenderTexture targetTexture;

        // The enabled camera of the object tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
                {
                    Camera c = go.GetComponent<Camera>();
                    if (c != null && c.enabled && go.activeInHierarchy) return c;
                }
                return null;
            }
        }

        // Unity 3's old name for main.
        public static Camera mainCamera { get { return main; } }

        public float aspect
        {
            get { return Screen.height == 0 ? 1f : (float)Screen.width / Screen.height; }
        }

        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            float h = orthographicSize;
            Vector3 local = new Vector3((v.x - 0.5f) * 2f * h * aspect, (v.y - 0.5f) * 2f * h, v.z);
            return transform.position + transform.rotation * local;
        }

        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            float h = orthographicSize;
            Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            return new Vector3(local.x / (2f * h * aspect) + 0.5f, local.y / (2f * h) + 0.5f, local.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 s) { return ViewportToWorldPoint(ScreenToViewportPoint(s)); }

        public Vector3 WorldToScreenPoint(Vector3 p) { return ViewportToScreenPoint(WorldToViewportPoint(p)); }

        public Vector3 ScreenToViewportPoint(Vector3 s)
        {
            return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z);
        }

        public Vector3 ViewportToScreenPoint(Vector3 v)
        {
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }
    }
}
