/*
 * Drives the loading screen: a fill bar that tracks a count of loaded items, a random tip, version
 * and player id labels, and a language picker shown when the system language has no localization.
 * Awake registers the instance in a static field, fills references if needed, and puts the screen
 * into its initial state with the bar at 5%. DetectLanguage ends in LanguageSelected, either
 * directly or through the picker's callback, which reveals the loading content. StartLoading must
 * set the item total before ItemLoaded calls advance the bar, and EndLoading closes the screen,
 * whose out-transition deactivates the object at once.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PRIDALIN.DQ2
{
    public class ScreenLoad : UIBase
    {
        [HideInInspector][SerializeField] public ScreenLoad ScreenLoad_ScreenLoad;
        [SerializeField] [HideInInspector] public TinyLabel TipTitle_TinyLabel;
        [SerializeField] [HideInInspector] public TinyLabel TipDesc_TinyLabel;
        [HideInInspector][SerializeField] public TinyLabel PlayerId_TinyLabel;
        [HideInInspector][SerializeField] public TinyLabel Version_TinyLabel;
        [HideInInspector][SerializeField] public TinyLabel LoadingLabel_TinyLabel;
        [HideInInspector][SerializeField] public TinyLabel Handbook_L_TinyLabel;
        [HideInInspector][SerializeField] public TinyUIAnim PlayerAnimation_TinyUIAnim;
        [SerializeField] [HideInInspector] public Transform ScreenLoad_T;
        [HideInInspector][SerializeField] public Transform BG_T;
        [HideInInspector][SerializeField] public Transform ContentContainer_T;
        [HideInInspector][SerializeField] public Transform TipArea_T;
        [HideInInspector][SerializeField] public Transform TipTitle_T;
        [HideInInspector][SerializeField] public Transform TipDesc_T;
        [SerializeField] [HideInInspector] public Transform TipMiniIcon_T;
        [SerializeField] [HideInInspector] public Transform PlayerAnimation_T;
        [HideInInspector][SerializeField] public Transform DisplayCharacter_T;
        [HideInInspector][SerializeField] public Transform PlayerId_T;
        [SerializeField] [HideInInspector] public Transform Version_T;
        [SerializeField] [HideInInspector] public Transform LoadingContainer_T;
        [SerializeField] [HideInInspector] public Transform LoadingBG_T;
        [SerializeField] [HideInInspector] public Transform BarBG_T;
        [SerializeField] [HideInInspector] public Transform BarFill_T;
        [SerializeField] [HideInInspector] public Transform LoadingLabel_T;
        [HideInInspector][SerializeField] public Transform Handbook_L_T;
        [HideInInspector][SerializeField] public Transform LanguageSelectorContainer_T;
        [SerializeField] [HideInInspector] public Transform BGScene_T;
        [SerializeField] [HideInInspector] public UILabel TipTitle_UILabel;
        [SerializeField] [HideInInspector] public UILabel TipDesc_UILabel;
        [HideInInspector][SerializeField] public UILabel PlayerId_UILabel;
        [HideInInspector][SerializeField] public UILabel Version_UILabel;
        [SerializeField] [HideInInspector] public UILabel LoadingLabel_UILabel;
        [SerializeField] [HideInInspector] public UILabel Handbook_L_UILabel;
        [SerializeField] [HideInInspector] public UIPanel ScreenLoad_UIPanel;
        [SerializeField] [HideInInspector] public UISprite BG_UISprite;
        [SerializeField] [HideInInspector] public UISprite TipArea_UISprite;
        [HideInInspector][SerializeField] public UISprite TipMiniIcon_UISprite;
        [SerializeField] [HideInInspector] public UISprite PlayerAnimation_UISprite;
        [SerializeField] [HideInInspector] public UISprite LoadingBG_UISprite;
        [HideInInspector][SerializeField] public UISprite BarBG_UISprite;
        [SerializeField] [HideInInspector] public UISprite BarFill_UISprite;
        [SerializeField] [HideInInspector] public UISprite BGScene_UISprite;
        [HideInInspector][SerializeField] public UITexture DisplayCharacter_UITexture;
        [HideInInspector][SerializeField] public UIWidget ContentContainer_UIWidget;
        [HideInInspector][SerializeField] public UIWidget LoadingContainer_UIWidget;
        public float contentFadeInTime = .5f;
        public AnimationCurve contentFadeInCurve = new AnimationCurve();
        public float contentFadeInDelay;

        /// <summary>
        /// Progress counters kept out of serialization so they never persist in the scene or
        /// prefab; StartLoading must set the total before ItemLoaded divides by it.
        /// </summary>
        [NonSerialized] public int itemsToLoad;
        [NonSerialized] public int itemsLoaded;

        /// <summary>
        /// Set by every Awake, so with more than one instance the last one awakened is the one
        /// referenced.
        /// </summary>
        public static ScreenLoad instance;

        public void Awake()
        {
            instance = this;

            // The serialized flag is set by RunInstaFinder, so a lookup run and saved in the
            // editor is not repeated at startup; otherwise the lookup runs here and logs that it
            // did.
            if (!isInstaFound)
            {
                Debug.Log(subType + " wasn't insta found. Running now");
                RunInstaFinder();
            }

            // Stays empty until SetPlayerIdLabel fills it, which happens only for a positive id.
            PlayerId_UILabel.text = string.Empty;

            SetLoadingToken("ui_loading_initial_0");

            // A small starting fill keeps the bar from looking empty before the first ItemLoaded;
            // StartLoading does not touch the bar, so this value stays until an item reports.
            BarFill_UISprite.fillAmount = 0.05f;
            // Version text comes from BuildVersion.VersionString and is set once here.
            Version_UILabel.text = BuildVersion.VersionString;

            // The player animation and character texture start hidden; nothing in this class shows
            // them again.
            PlayerAnimation_UISprite.gameObject.SetActive(false);
            DisplayCharacter_UITexture.gameObject.SetActive(false);
        }

        [ContextMenu("RunInstaFinder")]
        public void RunInstaFinder()
        {
            Dictionary<string, Component> objs;
            InstaFinderUtils.DicAll(this.gameObject, out objs);
            ScreenLoad_ScreenLoad = InstaFinderUtils.SetField<ScreenLoad>
        ("ScreenLoad", nameof(ScreenLoad_ScreenLoad), objs);
            TipTitle_TinyLabel = InstaFinderUtils.SetField<TinyLabel>
        ("ScreenLoad", nameof(TipTitle_TinyLabel), objs);
            TipDesc_TinyLabel = InstaFinderUtils.SetField<TinyLabel>
        ("ScreenLoad", nameof(TipDesc_TinyLabel), objs);
            PlayerId_TinyLabel = InstaFinderUtils.SetField<TinyLabel>
        ("ScreenLoad", nameof(PlayerId_TinyLabel), objs);
            Version_TinyLabel = InstaFinderUtils.SetField<TinyLabel>
        ("ScreenLoad", nameof(Version_TinyLabel), objs);
            LoadingLabel_TinyLabel = InstaFinderUtils.SetField<TinyLabel>
        ("ScreenLoad", nameof(LoadingLabel_TinyLabel), objs);
            Handbook_L_TinyLabel = InstaFinderUtils.SetField<TinyLabel>
        ("ScreenLoad", nameof(Handbook_L_TinyLabel), objs);
            PlayerAnimation_TinyUIAnim = InstaFinderUtils.SetField<TinyUIAnim>
        ("ScreenLoad", nameof(PlayerAnimation_TinyUIAnim), objs);
            ScreenLoad_T = InstaFinderUtils.SetField<Transform>
        ("ScreenLoad", nameof(ScreenLoad_T), objs);
            BG_T = InstaFinderUtils.SetField<Transform>
        ("ScreenLoad", nameof(BG_T), objs);
            ContentContainer_T = InstaFinderUtils.SetField<Transform>
        ("ScreenLoad", nameof(ContentContainer_T), objs);
            TipArea_T = InstaFinderUtils.SetField<Transform>
        ("ScreenLoad", nameof(TipArea_T), objs);
            TipTitle_T = InstaFinderUtils.SetField<Transform>
        ("ScreenLoad", nameof(TipTitle_T), objs);
            TipDesc_T = InstaFinderUtils.SetField<Transform>
        ("ScreenLoad", nameof(TipDesc_T), objs);
            TipMiniIcon_T = InstaFinderUtils.SetField<Transform>
        ("ScreenLoad", nameof(TipMiniIcon_T), objs);
            PlayerAnimation_T = InstaFinderUtils.SetField<Transform>
        ("ScreenLoad", nameof(PlayerAnimation_T), objs);
            DisplayCharacter_T = InstaFinderUtils.SetField<Transform>
        ("ScreenLoad", nameof(DisplayCharacter_T), objs);
            PlayerId_T = InstaFinderUtils.SetField<Transform>
        ("ScreenLoad", nameof(PlayerId_T), objs);
            Version_T = InstaFinderUtils.SetField<Transform>
        ("ScreenLoad", nameof(Version_T), objs);
            LoadingContainer_T = InstaFinderUtils.SetField<Transform>
        ("ScreenLoad", nameof(LoadingContainer_T), objs);
            LoadingBG_T = InstaFinderUtils.SetField<Transform>
        ("ScreenLoad", nameof(LoadingBG_T), objs);
            BarBG_T = InstaFinderUtils.SetField<Transform>
        ("ScreenLoad", nameof(BarBG_T), objs);
            BarFill_T = InstaFinderUtils.SetField<Transform>
        ("ScreenLoad", nameof(BarFill_T), objs);
            LoadingLabel_T = InstaFinderUtils.SetField<Transform>
        ("ScreenLoad", nameof(LoadingLabel_T), objs);
            Handbook_L_T = InstaFinderUtils.SetField<Transform>
        ("ScreenLoad", nameof(Handbook_L_T), objs);
            LanguageSelectorContainer_T = InstaFinderUtils.SetField<Transform>
        ("ScreenLoad", nameof(LanguageSelectorContainer_T), objs);
            BGScene_T = InstaFinderUtils.SetField<Transform>
        ("ScreenLoad", nameof(BGScene_T), objs);
            TipTitle_UILabel = InstaFinderUtils.SetField<UILabel>
        ("ScreenLoad", nameof(TipTitle_UILabel), objs);
            TipDesc_UILabel = InstaFinderUtils.SetField<UILabel>
        ("ScreenLoad", nameof(TipDesc_UILabel), objs);
            PlayerId_UILabel = InstaFinderUtils.SetField<UILabel>
        ("ScreenLoad", nameof(PlayerId_UILabel), objs);
            Version_UILabel = InstaFinderUtils.SetField<UILabel>
        ("ScreenLoad", nameof(Version_UILabel), objs);
            LoadingLabel_UILabel = InstaFinderUtils.SetField<UILabel>
        ("ScreenLoad", nameof(LoadingLabel_UILabel), objs);
            Handbook_L_UILabel = InstaFinderUtils.SetField<UILabel>
        ("ScreenLoad", nameof(Handbook_L_UILabel), objs);
            ScreenLoad_UIPanel = InstaFinderUtils.SetField<UIPanel>
        ("ScreenLoad", nameof(ScreenLoad_UIPanel), objs);
            BG_UISprite = InstaFinderUtils.SetField<UISprite>
        ("ScreenLoad", nameof(BG_UISprite), objs);
            TipArea_UISprite = InstaFinderUtils.SetField<UISprite>
        ("ScreenLoad", nameof(TipArea_UISprite), objs);
            TipMiniIcon_UISprite = InstaFinderUtils.SetField<UISprite>
        ("ScreenLoad", nameof(TipMiniIcon_UISprite), objs);
            PlayerAnimation_UISprite = InstaFinderUtils.SetField<UISprite>
        ("ScreenLoad", nameof(PlayerAnimation_UISprite), objs);
            LoadingBG_UISprite = InstaFinderUtils.SetField<UISprite>
        ("ScreenLoad", nameof(LoadingBG_UISprite), objs);
            BarBG_UISprite = InstaFinderUtils.SetField<UISprite>
        ("ScreenLoad", nameof(BarBG_UISprite), objs);
            BarFill_UISprite = InstaFinderUtils.SetField<UISprite>
        ("ScreenLoad", nameof(BarFill_UISprite), objs);
            BGScene_UISprite = InstaFinderUtils.SetField<UISprite>
        ("ScreenLoad", nameof(BGScene_UISprite), objs);
            DisplayCharacter_UITexture = InstaFinderUtils.SetField<UITexture>
        ("ScreenLoad", nameof(DisplayCharacter_UITexture), objs);
            ContentContainer_UIWidget = InstaFinderUtils.SetField<UIWidget>
        ("ScreenLoad", nameof(ContentContainer_UIWidget), objs);
            LoadingContainer_UIWidget = InstaFinderUtils.SetField<UIWidget>
        ("ScreenLoad", nameof(LoadingContainer_UIWidget), objs);
            isInstaFound = true;
        }

        /// <summary>
        /// Created on first need and reused, so repeated DetectLanguage calls with an unsupported
        /// system language spawn only one selector.
        /// </summary>
        CmpLanguageSelector _languageSelector;
        public void DetectLanguage()
        {
            SystemLanguage systemLanguage = Application.systemLanguage;

            // A supported system language is loaded and accepted directly, skipping the picker;
            // LanguageSelected itself loads nothing, so this load must come first.
            if (LocalizationManager.availableLanguages.TryGetValue(systemLanguage, out LocalizedLanguage newlang))
            {
                LocalizationManager.LoadLanguage(newlang, false);
                LanguageSelected(newlang);
            }
            else
            {
                if (_languageSelector == null)
                {
                    // LanguageSelected is passed as the selector's callback, so the flow continues
                    // there once the selector invokes it.
                    _languageSelector = CmpLanguageSelector.Spawn(LanguageSelectorContainer_T, LanguageSelected);
                }

                // Sorted 10 above this screen's panel so the picker draws over the loading screen;
                // it is set on every call, not just at spawn, so it follows the panel's current
                // order.
                _languageSelector.SetSortOrder(this.ScreenLoad_UIPanel.sortingOrder + 10);
                LanguageSelectorContainer_T.gameObject.SetActive(true);
            }
        }

        public bool languageSelected = false;

        /// <summary>
        /// Records that the initial language was set and writes the settings to disk before
        /// hiding the selector and revealing the loading content. The public flag is raised last, so
        /// anything polling it sees the settings already saved.
        /// </summary>
        void LanguageSelected(LocalizedLanguage newLanguage)
        {
            Game.gameSettings.initialLanguageSet = true;
            Game.SaveGameSettingsToDisk();

            LanguageSelectorContainer_T.gameObject.SetActive(false);
            ShowLoadingContent(true);

            languageSelected = true;
        }

        public void ShowLoadingContent(bool show)
        {
            LoadingContainer_T.gameObject.SetActive(show);
            ContentContainer_T.gameObject.SetActive(show);
            // Showing draws a new random tip into the title and description labels; hiding clears
            // only the title text, leaving the description as it was.
            if (show)
            {
                Game.SetRandomTip(TipTitle_UILabel, TipDesc_UILabel);
            }
            else
            {
                TipTitle_UILabel.text = string.Empty;
            }
        }

        public void SetPlayerIdLabel()
        {
            // Only positive ids are shown, so 0 or a negative id leaves the label unchanged. For
            // id 42, the localized text has its {PLAYERID} placeholder replaced by "42".
            if (PlayerManager.PlayerId > 0)
                PlayerId_UILabel.text = LocalizationManager.GetText("ui_screen_load_player_id").Replace("{PLAYERID}",
                    PlayerManager.PlayerId.ToString());
        }

        public override void SetAlternateSortOrder()
        {
            // Uses a fixed sorting order of 50 on the base class's panel.
            panel.sortingOrder = 50;
        }

        public void StartLoading(int itemsToLoad)
        {
            // Resets the count but not the bar, which keeps its previous fill until the first
            // ItemLoaded.
            this.itemsToLoad = itemsToLoad;
            this.itemsLoaded = 0;
        }

        public void EndLoading()
        {
            Close();
        }

        public void ItemLoaded()
        {
            // Each call counts one item and redraws the bar at once; calls beyond itemsToLoad push
            // the ratio above 1.
            itemsLoaded += 1;
            UpdateLoading();
        }

        public void UpdateLoading()
        {
            // The cast makes this float division: 3 of 12 gives 0.25. With itemsToLoad at 0 it
            // yields infinity, or NaN when itemsLoaded is also 0, rather than throwing.
            BarFill_UISprite.fillAmount = (float)itemsLoaded / itemsToLoad;
        }

        public void SetLoadingToken(string token)
        {
            // Shows the localized text for a token; Awake uses it for the initial loading message.
            Handbook_L_UILabel.text = LocalizationManager.GetText(token);
        }

        public override void Init()
        {
            base.Init();
        }

        public override void Tick(float dt)
        {
            base.Tick(dt);
        }

        public override IEnumerator TransInCR()
        {
            yield return null;
        }

        public override IEnumerator TransOutCR()
        {
            // Deactivates before the first yield, so the screen vanishes at once with no out
            // animation.
            gameObject.SetActive(false);
            yield return null;
        }

        /// <summary>
        /// Serialized so the result of an editor lookup carries into play; Awake reads it and
        /// RunInstaFinder sets it.
        /// </summary>
        [SerializeField] public bool isInstaFound;
    }
}
