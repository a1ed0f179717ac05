// Stand-in for the uCPf colour-picker widget: it shows a colour and raises OnChange with the one the user picks.
using UnityEngine;
using UnityEngine.Events;

namespace uCPf
{
    public class ColorPicker : MonoBehaviour
    {
        public UnityEvent<Color> OnChange = new UnityEvent<Color>();

        public void Show(Color shown)
        {
        }

        /// <summary>
        /// The host's part: the user picks a colour on the widget, which only a shown widget takes.
        /// </summary>
        public void Pick(Color picked)
        {
            if (gameObject.activeInHierarchy)
            {
                OnChange.Invoke(picked);
            }
        }
    }
}
