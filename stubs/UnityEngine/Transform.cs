// Stand-in for the Unity engine: Transform (the object tree and its positions) and RectTransform (UI layout values).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform m_Parent;
        internal readonly List<Transform> m_Children = new List<Transform>();
        internal Vector3 m_LocalPosition;
        internal Quaternion m_LocalRotation = new Quaternion(0, 0, 0, 1);
        internal Vector3 m_LocalScale = new Vector3(1, 1, 1);

        internal Transform() { }

        public Transform parent { get => m_Parent; set => SetParent(value, true); }
        public Transform root { get { var t = this; while (t.m_Parent != null) t = t.m_Parent; return t; } }
        public int childCount => m_Children.Count;
        public Transform GetChild(int index) => m_Children[index];
        public IEnumerator GetEnumerator() => m_Children.ToArray().GetEnumerator();
        public bool IsChildOf(Transform parent) { for (var t = this; t != null; t = t.m_Parent) if (t == parent) return true; return false; }

        public void SetParent(Transform parent) => SetParent(parent, true);
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (parent == m_Parent) return;
            for (var p = parent; p != null; p = p.m_Parent) if (p == this) return; // no cycles
            Vector3 wp = position, ls = lossyScale; Quaternion wr = rotation;
            var t = Engine.Reparent(this, parent); // may be a new RectTransform under a UI parent
            if (worldPositionStays)
            {
                t.position = wp; t.rotation = wr;
                var ps = parent != null ? parent.lossyScale : new Vector3(1, 1, 1);
                t.m_LocalScale = new Vector3(Div(ls.x, ps.x), Div(ls.y, ps.y), Div(ls.z, ps.z));
            }
        }

        public Transform Find(string n)
        {
            var t = this;
            foreach (var part in n.Split('/'))
            {
                if (part.Length == 0) continue;
                if (part == "..") { t = t.m_Parent; if (t == null) return null; continue; }
                Transform found = null;
                foreach (var c in t.m_Children) if (c.m_GameObject.name == part) { found = c; break; }
                if (found == null) return null;
                t = found;
            }
            return t;
        }

        public int GetSiblingIndex() => m_Parent != null ? m_Parent.m_Children.IndexOf(this) : Engine.RootIndex(this);
        public void SetSiblingIndex(int index)
        {
            // A root object keeps its place in this stub, which returns without change when there
            // is no parent; Unity's SetSiblingIndex also reorders root objects among the scene's
            // roots.
            if (m_Parent == null) return;
            var l = m_Parent.m_Children;
            l.Remove(this);
            l.Insert(Math.Max(0, Math.Min(index, l.Count)), this);
        }
        public void SetAsFirstSibling() => SetSiblingIndex(0);
        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);

        // Positions: world = parent.position + parent.rotation * (parent.lossyScale * local).
        public Vector3 localPosition { get => m_LocalPosition; set => m_LocalPosition = value; }
        public Vector3 localScale { get => m_LocalScale; set => m_LocalScale = value; }
        public Quaternion localRotation { get => m_LocalRotation; set => m_LocalRotation = value; }
        public Vector3 position
        {
            get => m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition);
            set => m_LocalPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => m_Parent == null ? m_LocalRotation : Mul(m_Parent.rotation, m_LocalRotation);
            set => m_LocalRotation = m_Parent == null ? value : Mul(Inv(m_Parent.rotation), value);
        }
        /// <summary>
        /// The per-axis product of the local scales up the chain. Unity's lossyScale also takes the
        /// parents' rotations into account, so the two differ under a rotated parent with unequal
        /// scale.
        /// </summary>
        public Vector3 lossyScale
        {
            get
            {
                if (m_Parent == null) return m_LocalScale;
                var p = m_Parent.lossyScale;
                return new Vector3(p.x * m_LocalScale.x, p.y * m_LocalScale.y, p.z * m_LocalScale.z);
            }
        }
        public Vector3 localEulerAngles { get => ToEuler(m_LocalRotation); set => m_LocalRotation = FromEuler(value); }
        public Vector3 eulerAngles { get => ToEuler(rotation); set => rotation = FromEuler(value); }
        public Vector3 right => Rotate(rotation, new Vector3(1, 0, 0));
        public Vector3 up => Rotate(rotation, new Vector3(0, 1, 0));
        public Vector3 forward => Rotate(rotation, new Vector3(0, 0, 1));

        public Vector3 TransformPoint(Vector3 p)
        {
            var s = lossyScale;
            var r = Rotate(rotation, new Vector3(p.x * s.x, p.y * s.y, p.z * s.z));
            var o = position;
            return new Vector3(o.x + r.x, o.y + r.y, o.z + r.z);
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            var o = position; var s = lossyScale;
            var r = Rotate(Inv(rotation), new Vector3(p.x - o.x, p.y - o.y, p.z - o.z));
            return new Vector3(Div(r.x, s.x), Div(r.y, s.y), Div(r.z, s.z));
        }

        internal virtual void CopyFrom(Transform s) { m_LocalPosition = s.m_LocalPosition; m_LocalRotation = s.m_LocalRotation; m_LocalScale = s.m_LocalScale; }

        // Small quaternion helpers (Unity's Euler order: Z, then X, then Y).
        static float Div(float a, float b) => b == 0 ? 0 : a / b;
        static Quaternion Mul(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
            a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        static Quaternion Inv(Quaternion q)
        {
            float n = q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w;
            return n == 0 ? new Quaternion(0, 0, 0, 1) : new Quaternion(-q.x / n, -q.y / n, -q.z / n, q.w / n);
        }
        static Vector3 Rotate(Quaternion q, Vector3 v)
        {
            if (q.x == 0 && q.y == 0 && q.z == 0) return v;
            var r = Mul(Mul(q, new Quaternion(v.x, v.y, v.z, 0)), Inv(q));
            return new Vector3(r.x, r.y, r.z);
        }
        static Quaternion Axis(float deg, float ax, float ay, float az)
        {
            double h = deg * Math.PI / 360.0; float s = (float)Math.Sin(h);
            return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(h));
        }
        internal static Quaternion FromEuler(Vector3 e) => Mul(Mul(Axis(e.y, 0, 1, 0), Axis(e.x, 1, 0, 0)), Axis(e.z, 0, 0, 1));
        internal static Vector3 ToEuler(Quaternion q)
        {
            if (q.x == 0 && q.y == 0 && q.z == 0) return new Vector3(0, 0, 0);
            float x = q.x, y = q.y, z = q.z, w = q.w;
            double m12 = 2 * (y * z - w * x), m02 = 2 * (x * z + w * y), m22 = 1 - 2 * (x * x + y * y);
            double m10 = 2 * (x * y + w * z), m11 = 1 - 2 * (x * x + z * z), m20 = 2 * (x * z - w * y), m00 = 1 - 2 * (y * y + z * z);
            double ex = Math.Asin(Math.Max(-1, Math.Min(1, -m12))), ey, ez;
            if (Math.Abs(m12) < 0.9999) { ey = Math.Atan2(m02, m22); ez = Math.Atan2(m10, m11); }
            else { ey = Math.Atan2(-m20, m00); ez = 0; }
            return new Vector3(Deg(ex), Deg(ey), Deg(ez));
        }
        static float Deg(double r) { double d = r * 180.0 / Math.PI % 360.0; if (d < 0) d += 360; if (d > 359.9999) d = 0; return (float)d; }
    }

    // Anchors are taken as meeting at the parent's centre, so anchoredPosition is localPosition's x/y.
    public sealed class RectTransform : Transform
    {
        public enum Axis { Horizontal, Vertical }
        internal Vector2 m_AnchorMin = new Vector2(0.5f, 0.5f), m_AnchorMax = new Vector2(0.5f, 0.5f), m_Pivot = new Vector2(0.5f, 0.5f), m_SizeDelta = new Vector2(100, 100);

        internal RectTransform() { }

        public Vector2 anchorMin { get => m_AnchorMin; set => m_AnchorMin = value; }
        public Vector2 anchorMax { get => m_AnchorMax; set => m_AnchorMax = value; }
        public Vector2 pivot { get => m_Pivot; set => m_Pivot = value; }
        public Vector2 sizeDelta { get => m_SizeDelta; set => m_SizeDelta = value; }
        public Vector2 anchoredPosition
        {
            get => new Vector2(m_LocalPosition.x, m_LocalPosition.y);
            set => m_LocalPosition = new Vector3(value.x, value.y, m_LocalPosition.z);
        }
        public Vector3 anchoredPosition3D { get => m_LocalPosition; set => m_LocalPosition = value; }

        public Vector2 offsetMin
        {
            get => new Vector2(m_LocalPosition.x - m_SizeDelta.x * m_Pivot.x, m_LocalPosition.y - m_SizeDelta.y * m_Pivot.y);
            set
            {
                var o = offsetMin; float dx = value.x - o.x, dy = value.y - o.y;
                m_SizeDelta = new Vector2(m_SizeDelta.x - dx, m_SizeDelta.y - dy);
                m_LocalPosition = new Vector3(m_LocalPosition.x + dx * (1 - m_Pivot.x), m_LocalPosition.y + dy * (1 - m_Pivot.y), m_LocalPosition.z);
            }
        }
        public Vector2 offsetMax
        {
            get => new Vector2(m_LocalPosition.x + m_SizeDelta.x * (1 - m_Pivot.x), m_LocalPosition.y + m_SizeDelta.y * (1 - m_Pivot.y));
            set
            {
                var o = offsetMax; float dx = value.x - o.x, dy = value.y - o.y;
                m_SizeDelta = new Vector2(m_SizeDelta.x + dx, m_SizeDelta.y + dy);
                m_LocalPosition = new Vector3(m_LocalPosition.x + dx * m_Pivot.x, m_LocalPosition.y + dy * m_Pivot.y, m_LocalPosition.z);
            }
        }

        // The size: the parent's size times the anchors' spread, plus sizeDelta (the screen for a top object).
        internal Vector2 Size
        {
            get
            {
                float pw, ph;
                if (m_Parent is RectTransform p) { var s = p.Size; pw = s.x; ph = s.y; }
                else { pw = Screen.width; ph = Screen.height; }
                return new Vector2(pw * (m_AnchorMax.x - m_AnchorMin.x) + m_SizeDelta.x, ph * (m_AnchorMax.y - m_AnchorMin.y) + m_SizeDelta.y);
            }
        }
        public Rect rect { get { var s = Size; return new Rect(-m_Pivot.x * s.x, -m_Pivot.y * s.y, s.x, s.y); } }

        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            var s = Size;
            if (axis == Axis.Horizontal) m_SizeDelta = new Vector2(m_SizeDelta.x + size - s.x, m_SizeDelta.y);
            else m_SizeDelta = new Vector2(m_SizeDelta.x, m_SizeDelta.y + size - s.y);
        }

        internal override void CopyFrom(Transform s)
        {
            base.CopyFrom(s);
            if (s is RectTransform r) { m_AnchorMin = r.m_AnchorMin; m_AnchorMax = r.m_AnchorMax; m_Pivot = r.m_Pivot; m_SizeDelta = r.m_SizeDelta; }
        }
    }
}
