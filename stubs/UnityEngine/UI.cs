// Stand-in for the Unity engine's UI (UnityEngine.UI): the fields the game's scripts set, and a
// dropdown whose change fires onValueChanged, as in Unity. Also the two namespaces the scripts
// import but use nothing from (UnityEngine.Advertisements, UnityStandardAssets.ImageEffects).
using System;

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Image : MonoBehaviour
    {
        public float fillAmount = 1;
    }

    public class Slider : MonoBehaviour
    {
        public float value;
    }

    public class Dropdown : MonoBehaviour
    {
        public class DropdownEvent
        {
            event Action<int> listeners;
            public void AddListener(Action<int> call) => listeners += call;
            internal void Invoke(int value) => listeners?.Invoke(value);
        }

        int selected;
        public DropdownEvent onValueChanged = new DropdownEvent();

        public int value
        {
            get => selected;
            set
            {
                if (selected == value) return;
                selected = value;
                onValueChanged.Invoke(value);
            }
        }
    }
}

namespace UnityEngine.Advertisements
{
    internal static class Empty { }
}

namespace UnityStandardAssets.ImageEffects
{
    internal static class Empty { }
}
