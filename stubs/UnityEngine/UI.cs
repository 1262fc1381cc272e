// Stand-in for the Unity engine's UI (UnityEngine.UI): plain texts, toggles and sliders that keep
// their values; nothing is drawn.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Toggle : MonoBehaviour
    {
        public bool isOn;
    }

    /// <summary>The value is kept within minValue and maxValue, as Unity does.</summary>
    public class Slider : MonoBehaviour
    {
        public float minValue, maxValue = 1f;
        float valor;

        public float value
        {
            get => valor;
            set => valor = Mathf.Clamp(value, minValue, maxValue);
        }
    }
}
