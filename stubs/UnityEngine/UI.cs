// Stand-in for Unity's engine: the UI components (uGUI and TextMeshPro) as state, and UnityEvent.
// A tap is the host's onClick.Invoke().
namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public class UnityEvent
    {
        UnityAction calls;

        public void AddListener(UnityAction call) => calls += call;
        public void Invoke() => calls?.Invoke();
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text { get; set; } = "";
    }

    public class Image : MonoBehaviour
    {
        public Color color { get; set; }
    }

    public class Slider : MonoBehaviour
    {
        /// <summary>
        /// Stored as given in this stub, while Unity's Slider clamps value between its minValue and
        /// maxValue.
        /// </summary>
        public float value { get; set; }
    }

    public class Scrollbar : MonoBehaviour
    {
        public float value { get; set; }
    }

    public class Button : MonoBehaviour
    {
        public Events.UnityEvent onClick { get; } = new Events.UnityEvent();
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.MonoBehaviour
    {
        public string text { get; set; } = "";
    }
}
