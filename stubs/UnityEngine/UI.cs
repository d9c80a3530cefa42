// Stand-in for Unity's UI (the renderer is not rebuilt): Text, Image, Button and their colours
// hold their values; CrossFadeAlpha moves the CanvasRenderer's alpha over the duration.
namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        float fadeFrom, fadeTo, fadeTime, fadeDuration;

        public CanvasRenderer canvasRenderer => GetComponent<CanvasRenderer>();

        void Awake()
        {
            if (!canvasRenderer) gameObject.AddComponent<CanvasRenderer>();
        }

        /// <summary>
        /// ignoreTimeScale is ignored here and the fade always steps by Time.deltaTime, while Unity
        /// uses unscaled time when it is true.
        /// </summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            fadeFrom = canvasRenderer.GetAlpha();
            fadeTo = alpha;
            fadeTime = 0;
            fadeDuration = duration;
        }

        void Update()
        {
            if (fadeTime >= fadeDuration) return;
            fadeTime += Time.deltaTime;
            canvasRenderer.SetAlpha(fadeFrom + (fadeTo - fadeFrom) * Mathf.Clamp01(fadeTime / fadeDuration));
        }
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        [SerializeField] float m_FillAmount = 1;
        public float fillAmount { get => m_FillAmount; set => m_FillAmount = Mathf.Clamp01(value); }
    }

    public struct ColorBlock
    {
        public Color normalColor;
    }

    public class Button : MonoBehaviour
    {
        public ColorBlock colors;
    }
}
