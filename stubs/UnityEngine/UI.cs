// Stand-in for the Unity engine's UI (UnityEngine.UI): plain texts, toggles and sliders that keep
// their values; nothing is drawn.
namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
        public int fontSize = 14;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }

    public class RawImage : Graphic
    {
        public Texture texture;
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable { }

    public class Toggle : Selectable
    {
        public bool isOn;
    }

    /// <summary>The value is kept within minValue and maxValue, as Unity does.</summary>
    public class Slider : Selectable
    {
        public float minValue, maxValue = 1f;
        public bool wholeNumbers;
        float valor;

        public float value
        {
            get => valor;
            set
            {
                float v = Mathf.Clamp(value, minValue, maxValue);
                valor = wholeNumbers ? Mathf.Round(v) : v;
            }
        }
    }
}
