using UnityEngine;

namespace PRIDALIN.DQ2
{
    /// <summary>
    /// Styles its UILabel: the colour of its UILabelColorType from the UIStyle, applied while
    /// enabled, and the text of its localization token.
    /// </summary>
    [RequireComponent(typeof(UILabel))]
    public class TinyLabel : MonoBehaviour
    {
        public string token;
        public UILabelColorType colorType;

        UILabel _label;

        UILabel Label
        {
            get
            {
                if (_label == null)
                {
                    _label = GetComponent<UILabel>();
                }
                return _label;
            }
        }

        public UILabelColorType Color
        {
            set
            {
                colorType = value;
                ApplyColor();
            }
        }

        void Update()
        {
            ApplyColor();
        }

        /// <summary>
        /// The label keeps its own alpha, since fades set it.
        /// </summary>
        void ApplyColor()
        {
            UnityEngine.Color color = Game.style.GetLabelColor(colorType).color;
            color.a = Label.alpha;
            Label.color = color;
        }

        public void LocalizationChanged()
        {
            if (!string.IsNullOrEmpty(token))
            {
                Label.text = LocalizationManager.GetText(token);
            }
        }
    }
}
