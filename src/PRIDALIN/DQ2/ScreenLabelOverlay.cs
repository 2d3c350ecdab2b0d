/*
 * Shows one floating text label over the screen with either of two animations: a rise-and-fade, or
 * a scale slam followed by a hold and a fly-away. ShowText and ShowTextSlamFade share the
 * coroutine handle cr. Starting either one stops whatever animation is running, and the new
 * coroutine takes over the same label, resetting its parent, position, alpha and color. Component
 * references are filled by RunInstaFinder, which Awake calls only when the root transform is still
 * unassigned. Both animations advance by Game.dt each frame and hide the label when they finish.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

namespace PRIDALIN.DQ2
{
    public class ScreenLabelOverlay : UIBase
    {
        [SerializeField] public ScreenLabelOverlay ScreenLabelOverlay_ScreenLabelOverlay;
        [SerializeField] public TinyLabel ScreenLabelOverlay_LBL_TinyLabel;
        [SerializeField] public Transform ScreenLabelOverlay_T;
        [SerializeField] public Transform ScreenLabelOverlay_LBL_T;
        [SerializeField] public Transform SpriteBG_T;
        [SerializeField] public UILabel ScreenLabelOverlay_LBL_UILabel;
        [SerializeField] public UILabel DebugText_UILabel;
        [SerializeField] public UIPanel ScreenLabelOverlay_UIPanel;
        [SerializeField] public UISprite SpriteBG_UISprite;
        /// <summary>
        /// True once the root transform reference is set; Awake uses it to skip the name-based
        /// lookup when the references were already assigned and serialized.
        /// </summary>
        private bool isInstaFound { get { return ScreenLabelOverlay_T != null; } }
        public const float holdTime = .5f;
        public const float fadeTime = .5f;
        public const float travelDist = 3.0f;

        /// <summary>
        /// Handle of the running label animation, or null when none runs; each coroutine clears it
        /// when it completes, so the next call does not stop a finished routine.
        /// </summary>
        Coroutine cr;

        [HeaderAttribute("Slam Fade Options")]
        [SerializeField] public float slamTime = 0.3f;
        [SerializeField] public float slamMaxScale = 1.5f;
        [SerializeField] public float slamAfterWait = 1.0f;
        [SerializeField] public float flyAwayTime = 0.3f;
        [SerializeField] public float flyAwayHeight = 0.3f;
        [SerializeField] public AnimationCurve slamCurve;
        [SerializeField] public AnimationCurve slamFadeCurve;
        [SerializeField] public AnimationCurve flyAwayCurve;
        [SerializeField] public AnimationCurve flyAwayFadeCurve;

        float DebugTicker = 0;
        static float MemTicker = 0;
        static float SecTicker = 0;
        public static bool MemCleaned = false;
        public static bool SecSpawned = false;
        public static string TilemapCacheSize;
        public static string SectionWaitTime;

        public void Awake()
        {
            if (!isInstaFound)
            {
                RunInstaFinder();
            }

            DebugText_UILabel.SetActive(false);
        }

        [ContextMenu("RunInstaFinder")]
        public void RunInstaFinder()
        {
            // Collects the components under this game object into a dictionary, then assigns each
            // field from it by the field's own name; the ContextMenu attribute lets it be run from
            // the Inspector.
            Dictionary<string, Component> objs;
            InstaFinderUtils.DicAll(this.gameObject, out objs);
            ScreenLabelOverlay_ScreenLabelOverlay = InstaFinderUtils.SetField<ScreenLabelOverlay>
        ("ScreenLabelOverlay", nameof(ScreenLabelOverlay_ScreenLabelOverlay), objs);
            ScreenLabelOverlay_LBL_TinyLabel = InstaFinderUtils.SetField<TinyLabel>
        ("ScreenLabelOverlay", nameof(ScreenLabelOverlay_LBL_TinyLabel), objs);
            ScreenLabelOverlay_T = InstaFinderUtils.SetField<Transform>
        ("ScreenLabelOverlay", nameof(ScreenLabelOverlay_T), objs);
            ScreenLabelOverlay_LBL_T = InstaFinderUtils.SetField<Transform>
        ("ScreenLabelOverlay", nameof(ScreenLabelOverlay_LBL_T), objs);
            SpriteBG_T = InstaFinderUtils.SetField<Transform>
        ("ScreenLabelOverlay", nameof(SpriteBG_T), objs);
            ScreenLabelOverlay_LBL_UILabel = InstaFinderUtils.SetField<UILabel>
        ("ScreenLabelOverlay", nameof(ScreenLabelOverlay_LBL_UILabel), objs);
            ScreenLabelOverlay_UIPanel = InstaFinderUtils.SetField<UIPanel>
        ("ScreenLabelOverlay", nameof(ScreenLabelOverlay_UIPanel), objs);
            SpriteBG_UISprite = InstaFinderUtils.SetField<UISprite>
        ("ScreenLabelOverlay", nameof(SpriteBG_UISprite), objs);
            DebugText_UILabel = InstaFinderUtils.SetField<UILabel>
        ("ScreenLabelOverlay", nameof(DebugText_UILabel), objs);
        }

        public override void SetContent(UIRequest request) { }

        public override void Init()
        {
            base.Init();

            // Null-checked, unlike the Show paths; alpha 0 keeps the label invisible until a Show
            // call sets it to 1.
            if (ScreenLabelOverlay_LBL_UILabel != null)
                ScreenLabelOverlay_LBL_UILabel.alpha = 0;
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
            yield return null;
        }

        public void ShowText(string text, Vector3 pos, UILabelColorType color = UILabelColorType.White, Transform parent = null, int? depth = null)
        {
            // Stops any running animation first so that two coroutines never move or fade the same
            // label at once; the new one resets whatever state the old one left mid-way.
            if (cr != null)
                StopCoroutine(cr);

            cr = StartCoroutine(ShowTextCR(text, pos, color, parent, depth));
        }

        public void ShowTextSlamFade(string text, Vector3 pos, UILabelColorType color = UILabelColorType.White, Transform parent = null, int? depth = null)
        {
            if (cr != null)
                StopCoroutine(cr);

            cr = StartCoroutine(ShowTextSlamFadeCR(text, pos, color, parent, depth));
        }

        /// <summary>
        /// With no parent given, the label goes back under the overlay root. It is reparented
        /// before being positioned, so the X/Y are set under the new parent.
        /// </summary>
        IEnumerator ShowTextCR(string text, Vector3 pos, UILabelColorType color, Transform parent = null, int? depth = null)
        {
            if (parent == null)
                parent = ScreenLabelOverlay_T;

            this.ScreenLabelOverlay_LBL_UILabel.text = text;
            this.ScreenLabelOverlay_LBL_T.SetParent(parent);
            this.ScreenLabelOverlay_LBL_T.SetXY(pos.x, pos.y);
            ScreenLabelOverlay_LBL_T.localScale = Vector3.one;
            ScreenLabelOverlay_LBL_T.Show();
            ScreenLabelOverlay_LBL_UILabel.alpha = 1;

            // Runs after the text, position and scale are set; the slam-fade path has no such
            // call.
            this.ScreenLabelOverlay_LBL_UILabel.ClampWithinCamXBounds();

            if (depth != null)
                ScreenLabelOverlay_LBL_UILabel.depth = (int)depth;

            this.ScreenLabelOverlay_LBL_TinyLabel.Color = color;

            // With totalTime 2 and alpha starting at 1.5, alpha drops by Game.dt each frame. It
            // reaches 1 after 0.5 s, 0 after 1.5 s, and about -0.5 when the loop ends at 2 s. The
            // label rises 3 * dt * totalTime each frame, i.e. 6 units per second and about 12
            // units overall.
            float time = 0;
            float totalTime = 2f;
            float alpha = 1.5f ;

            // Progress depends on Game.dt, so while it stays 0 the loop keeps yielding without
            // advancing.
            while(time < totalTime)
            {
                this.ScreenLabelOverlay_LBL_T.IncLocalY((3f * Game.dt) * totalTime);
                time += Game.dt;
                alpha -= Game.dt;

                this.ScreenLabelOverlay_LBL_UILabel.alpha = alpha;

                yield return null;
            }

            ScreenLabelOverlay_LBL_T.Hide();
            this.cr = null;
        }

        IEnumerator ShowTextSlamFadeCR(string text, Vector3 pos, UILabelColorType color, Transform parent = null, int? depth = null)
        {
            if (parent == null)
                parent = ScreenLabelOverlay_T;

            // The fly-away moves from the given Y up by flyAwayHeight; for example, pos.y 0 with
            // flyAwayHeight 0.3 ends at Y 0.3.
            float startY = pos.y;
            float finalY = startY + flyAwayHeight;

            this.ScreenLabelOverlay_LBL_T.SetParent(parent);
            this.ScreenLabelOverlay_LBL_T.SetXY(pos.x, pos.y);
            ScreenLabelOverlay_LBL_T.Show();
            ScreenLabelOverlay_LBL_UILabel.alpha = 1;
            this.ScreenLabelOverlay_LBL_UILabel.text = text;

            if (depth != null)
                ScreenLabelOverlay_LBL_UILabel.depth = (int)depth;

            this.ScreenLabelOverlay_LBL_TinyLabel.Color = color;

            float t = 0;
            while (t < slamTime)
            {
                t += Game.dt;
                // Clamp01 makes the last frame evaluate the curves at exactly 1 even when t
                // overshoots: with slamTime 0.3 and dt 0.16, t becomes 0.32 and amount is 1, not
                // 1.07. Mathf.Lerp also clamps, so scale stays between 1 and slamMaxScale; a curve
                // value of 0.5 gives 1.25 with the default 1.5.
                float amount = Mathf.Clamp01(t / slamTime);
                float scaleAmount = Mathf.Lerp(1f, slamMaxScale, slamCurve.Evaluate(amount));
                float alphaAmount = slamFadeCurve.Evaluate(amount);

                // Scale is written before the first yield, so any scale left by an interrupted
                // animation is replaced on the first frame.
                this.ScreenLabelOverlay_LBL_T.localScale = new Vector3(scaleAmount, scaleAmount, 1.0f);
                this.ScreenLabelOverlay_LBL_UILabel.alpha = alphaAmount;

                yield return null;
            }

            // WaitForSeconds uses Unity's scaled time rather than Game.dt, so this hold follows a
            // different clock from the two loops.
            yield return new WaitForSeconds(slamAfterWait);

            t = 0;
            while(t < flyAwayTime)
            {
                t += Game.dt;
                float amount = Mathf.Clamp01(t / flyAwayTime);
                float currentY = Mathf.Lerp(startY, finalY, flyAwayCurve.Evaluate(amount));
                float alphaAmount = flyAwayFadeCurve.Evaluate(amount);

                this.ScreenLabelOverlay_LBL_UILabel.alpha = alphaAmount;

                this.ScreenLabelOverlay_LBL_T.SetY(currentY);

                yield return null;
            }

            ScreenLabelOverlay_LBL_T.Hide();
            this.cr = null;
        }
    }
}
