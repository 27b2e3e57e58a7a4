// Stand-in for the Unity engine's RectTransform: a Transform with a size, its pivot at the centre and its anchors at the parent's centre (no layout).
namespace UnityEngine
{
    public class RectTransform : Transform
    {
        Vector2 m_SizeDelta = new Vector2(100, 100);

        public Vector2 sizeDelta
        {
            get => m_SizeDelta;
            set => m_SizeDelta = value;
        }

        public Rect rect => new Rect(-m_SizeDelta.x / 2f, -m_SizeDelta.y / 2f, m_SizeDelta.x, m_SizeDelta.y);

        /// <summary>With the anchors at the parent's centre, the local position's x and y.</summary>
        public Vector2 anchoredPosition
        {
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
    }
}
