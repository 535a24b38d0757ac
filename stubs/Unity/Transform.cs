// Stand-in for the Unity engine: Transform and RectTransform as plain hierarchy nodes. A rect is
// kept as offsetMin/offsetMax around its position (anchors at one point, pivot in the centre).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        [SerializeField] Vector3 m_LocalPosition;
        [SerializeField] Vector3 m_LocalScale = new Vector3(1, 1, 1);
        [NonSerialized] internal Transform m_Parent;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();

        public Transform parent { get { return m_Parent; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }
        public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }

        public Vector3 position
        {
            // Unlike Unity, the parent's scale and rotation are not applied: world position is
            // just the parent's position plus the local one.
            get { return m_Parent == null ? m_LocalPosition : m_Parent.position + m_LocalPosition; }
            set { m_LocalPosition = m_Parent == null ? value : value - m_Parent.position; }
        }

        public void SetParent(Transform p) { SetParent(p, true); }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 world = position;
            if (m_Parent != null) m_Parent.children.Remove(this);
            m_Parent = p;
            if (p != null) p.children.Add(this);
            if (worldPositionStays) position = world;
        }
    }

    public class RectTransform : Transform
    {
        public enum Edge { Left = 0, Right = 1, Top = 2, Bottom = 3 }

        [SerializeField] Vector2 m_OffsetMin = new Vector2(-50, -50);
        [SerializeField] Vector2 m_OffsetMax = new Vector2(50, 50);

        public Vector2 offsetMin { get { return m_OffsetMin; } set { m_OffsetMin = value; } }
        public Vector2 offsetMax { get { return m_OffsetMax; } set { m_OffsetMax = value; } }

        public Vector2 sizeDelta
        {
            get { return new Vector2(m_OffsetMax.x - m_OffsetMin.x, m_OffsetMax.y - m_OffsetMin.y); }
            set
            {
                Vector2 c = new Vector2((m_OffsetMin.x + m_OffsetMax.x) / 2, (m_OffsetMin.y + m_OffsetMax.y) / 2);
                m_OffsetMin = new Vector2(c.x - value.x / 2, c.y - value.y / 2);
                m_OffsetMax = new Vector2(c.x + value.x / 2, c.y + value.y / 2);
            }
        }

        public Rect rect
        {
            get
            {
                Vector2 s = sizeDelta;
                return new Rect(-s.x / 2, -s.y / 2, s.x, s.y);
            }
        }

        /// <summary>Places the rect at inset from the parent's edge and sets its size along that axis.</summary>
        public void SetInsetAndSizeFromParentEdge(Edge edge, float inset, float size)
        {
            // Unity also moves the anchors to that edge of the parent; here the anchor stays where
            // it is and only the offsets change, so the inset counts from the anchor.
            switch (edge)
            {
                case Edge.Left: m_OffsetMin.x = inset; m_OffsetMax.x = inset + size; break;
                case Edge.Right: m_OffsetMax.x = -inset; m_OffsetMin.x = -inset - size; break;
                case Edge.Top: m_OffsetMax.y = -inset; m_OffsetMin.y = -inset - size; break;
                case Edge.Bottom: m_OffsetMin.y = inset; m_OffsetMax.y = inset + size; break;
            }
        }
    }

    public static class RectTransformUtility
    {
        /// <summary>True when the point lies inside the rect centred on the transform's world position.</summary>
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
        {
            // The camera is ignored and the screen point is compared with the world position
            // without projection, unlike Unity.
            Vector3 p = rect.position;
            Rect r = rect.rect;
            return Math.Abs(screenPoint.x - p.x) <= r.width / 2 && Math.Abs(screenPoint.y - p.y) <= r.height / 2;
        }

        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint)
        {
            return RectangleContainsScreenPoint(rect, screenPoint, null);
        }
    }
}
