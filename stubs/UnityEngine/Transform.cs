// Stand-in for Unity's Transform: parent/children, local position/rotation/scale and the world values made
// from them; FindChild/Find by name or "A/B" path; `foreach (Transform child in t)` walks the children.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTr;
        Vector3 localPos = new Vector3(0f, 0f, 0f);
        Quaternion localRot = new Quaternion(0f, 0f, 0f, 1f);
        Vector3 localScl = new Vector3(1f, 1f, 1f);

        public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
        public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
        public Vector3 localScale { get { return localScl; } set { localScl = value; } }

        public Vector3 position
        {
            get { return parentTr == null ? localPos : parentTr.TransformPoint(localPos); }
            set { localPos = parentTr == null ? value : parentTr.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentTr == null ? localRot : parentTr.rotation * localRot; }
            set { localRot = parentTr == null ? value : Quaternion.Inverse(parentTr.rotation) * value; }
        }

        /// <summary>
        /// The world scale here is the plain component-wise product of local scales up the parent
        /// chain, ignoring rotation, and it is internal. Unity's lossyScale is public and
        /// approximates the skew that rotated parents introduce.
        /// </summary>
        internal Vector3 lossyScale
        {
            get
            {
                if (parentTr == null) return localScl;
                Vector3 p = parentTr.lossyScale;
                return new Vector3(p.x * localScl.x, p.y * localScl.y, p.z * localScl.z);
            }
        }

        // keeps the world position, rotation and scale, as Unity's parent setter does
        public Transform parent
        {
            get { return parentTr; }
            set { SetParent(value, true); }
        }

        internal void SetParent(Transform newParent, bool keepWorld)
        {
            if (newParent == parentTr) return;
            Vector3 wp = position;
            Quaternion wr = rotation;
            Vector3 ws = lossyScale;
            bool before = go.activeInHierarchy;
            if (parentTr != null) parentTr.children.Remove(this);
            parentTr = newParent;
            if (newParent != null)
            {
                newParent.children.Add(this);
                SetInScene(newParent.go.inScene);
            }
            if (keepWorld)
            {
                position = wp;
                rotation = wr;
                Vector3 ps = newParent == null ? new Vector3(1f, 1f, 1f) : newParent.lossyScale;
                localScl = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
            }
            Player.ActiveChanged(go, before);
        }

        static float Div(float a, float b) { return b == 0f ? a : a / b; }

        internal void SetInScene(bool inScene)
        {
            go.inScene = inScene;
            foreach (Transform c in children) c.SetInScene(inScene);
        }

        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

        // a direct child by name, or a path "A/B/C" of names below this transform
        public Transform Find(string name)
        {
            Transform t = this;
            foreach (string part in name.Split('/'))
            {
                Transform found = null;
                foreach (Transform c in t.children)
                    if (c.go.name == part) { found = c; break; }
                if (found == null) return null;
                t = found;
            }
            return t;
        }

        public Transform FindChild(string name) { return Find(name); }

        public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }

        /// <summary>
        /// TransformPoint and InverseTransformPoint are internal here, but public in Unity.
        /// </summary>
        internal Vector3 TransformPoint(Vector3 p)
        {
            Vector3 s = lossyScale;
            Vector3 r = rotation * new Vector3(p.x * s.x, p.y * s.y, p.z * s.z);
            Vector3 w = position;
            return new Vector3(w.x + r.x, w.y + r.y, w.z + r.z);
        }

        internal Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 w = position;
            Vector3 r = Quaternion.Inverse(rotation) * new Vector3(p.x - w.x, p.y - w.y, p.z - w.z);
            Vector3 s = lossyScale;
            return new Vector3(Div(r.x, s.x), Div(r.y, s.y), Div(r.z, s.z));
        }
    }
}
