// Stand-in for Unity's UI components (UnityEngine.UI): nothing is drawn, they keep what is set.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        private float fill = 1f;

        public Sprite sprite;
        public int fillOrigin;

        public float fillAmount { get => fill; set => fill = Mathf.Clamp(value, 0f, 1f); }
    }

    public class Button : Behaviour
    {
        public bool interactable = true;

        public Image image => GetComponent<Image>();
    }

    public class Text : Behaviour
    {
        public string text = "";
    }
}
