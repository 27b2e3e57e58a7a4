// Stand-in for the Unity engine's UI Image: the sprite, colour and fill amount the scripts set.
namespace UnityEngine.UI
{
    public class Image : Graphic
    {
        public Sprite sprite;
        float m_FillAmount = 1f;

        public float fillAmount
        {
            get => m_FillAmount;
            set => m_FillAmount = Mathf.Clamp01(value);
        }

        /// <summary>Sizes the object's RectTransform to the sprite's pixel size.</summary>
        public void SetNativeSize()
        {
            if (sprite != null && transform is RectTransform rt) rt.sizeDelta = sprite.rect.size;
        }
    }
}
