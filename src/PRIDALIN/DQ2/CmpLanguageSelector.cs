/*
 * Builds the menu in code. Spawn makes a panel object with one child button per language, and each
 * click goes through Select to the caller's callback. SetSortOrder changes only the panel that
 * Spawn created.
 */
using System;
using System.Linq;
using UnityEngine;

namespace PRIDALIN.DQ2
{
    /// <summary>
    /// One button per available language; a click loads that language and reports it.
    /// </summary>
    public class CmpLanguageSelector : MonoBehaviour
    {
        UIPanel _panel;
        Action<LocalizedLanguage> _onSelected;

        public static CmpLanguageSelector Spawn(Transform parent, Action<LocalizedLanguage> onSelected)
        {
            GameObject go = new GameObject("CmpLanguageSelector");
            go.transform.SetParent(parent, false);
            CmpLanguageSelector selector = go.AddComponent<CmpLanguageSelector>();
            selector._panel = go.AddComponent<UIPanel>();
            selector._onSelected = onSelected;

            // Distinct gives one button per language even when several keys of availableLanguages
            // share a value.
            foreach (LocalizedLanguage language in LocalizationManager.availableLanguages.Values.Distinct())
            {
                GameObject button = new GameObject(language.ToString());
                button.transform.SetParent(go.transform, false);
                button.AddComponent<UILabel>().text = language.ToString();
                // The lambda captures this pass's own foreach variable, so each button selects its
                // own language.
                button.AddComponent<TinyButton>().clickCallback = () => selector.Select(language);
            }
            return selector;
        }

        void Select(LocalizedLanguage language)
        {
            // Loading first means the callback already runs with the new language.
            LocalizationManager.LoadLanguage(language, false);
            _onSelected(language);
        }

        public void SetSortOrder(int order)
        {
            _panel.sortingOrder = order;
        }
    }
}
