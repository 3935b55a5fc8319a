// Stand-in for the engine's UI images and texts: their state only, no renderer.
using System;

namespace UnityEngine.UI
{
    public class Image : Component
    {
        float fill = 1f;
        public Color color = new Color(1f, 1f, 1f, 1f);

        public float fillAmount { get => fill; set => fill = Math.Clamp(value, 0f, 1f); }
    }

    public class Text : Component
    {
        public string text = "";
    }
}
