// Stand-in for UnityEngine.UI.Image: a picture, or a bar filled to fillAmount.
namespace UnityEngine.UI
{
    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }
}
