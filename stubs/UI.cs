// Stand-in for Unity's UI (UnityEngine.UI): Button, Image and Text with the members the scripts use. Nothing is
// drawn; a Text measures itself plainly from its characters (a line is 34 high; a character 34 wide, 17 if ASCII)
// and wraps at its RectTransform's width when that is set.
using System.Linq;
using UnityEngine;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public RectTransform rectTransform => (RectTransform)transform;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Text : Graphic
    {
        const float LineHeight = 34;
        public string text = "";
        public TextAnchor alignment;

        static float Width(string line) => line.Sum(ch => ch < 128 ? LineHeight / 2 : LineHeight);
        string[] Lines => (text ?? "").Split('\n');
        public float preferredWidth => Lines.Max(Width);
        public float preferredHeight
        {
            get
            {
                float wrap = rectTransform.sizeDelta.x;
                return LineHeight * Lines.Sum(l => wrap > 0 ? System.Math.Max(1, (int)System.Math.Ceiling(Width(l) / wrap)) : 1);
            }
        }
    }

    public class AnimationTriggers
    {
        public string normalTrigger = "Normal";
        public string highlightedTrigger = "Highlighted";
        public string pressedTrigger = "Pressed";
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public AnimationTriggers animationTriggers = new AnimationTriggers();
    }
}

namespace UnityEngine.SceneManagement
{
    // the scripts name this namespace and call nothing in it (scenes load through Application.LoadLevel)
    public static class SceneManager { }
}
