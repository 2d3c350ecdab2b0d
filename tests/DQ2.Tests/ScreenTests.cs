/*
 * Exercises the label overlay, guide hand, inner screen, texture mover and skill tree inside the
 * booted test engine, one fact per component. Each test calls Booted first, builds its objects by
 * hand or through Host.Build, then either advances the engine with Frames and Host.Frame or calls
 * Tick directly, and asserts on the visible state that results. Messages such as OnHover and
 * OnClick are delivered through Host.Send, so input reaches components the same way the engine
 * would send it.
 */
using System.Collections;
using System.Collections.Generic;
using PRIDALIN.DQ2.Utils;
using UnityEngine;
using Xunit;

namespace PRIDALIN.DQ2.Tests
{
    public class ScreenTests : EngineTest
    {
        /// <summary>
        /// Builds a linear two-key curve that returns from at time 0 and to at time 1, which keeps
        /// the animated values in these tests easy to predict.
        /// </summary>
        static AnimationCurve Curve(float from, float to)
        {
            return new AnimationCurve(new Keyframe(0, from), new Keyframe(1, to));
        }

        /// <summary>
        /// Gives the overlay rising slam and fly-away curves, a fade-in for the slam and a fade-out
        /// for the fly-away, then opens it. The slam and fly-away fields are assigned the same
        /// curve instance.
        /// </summary>
        static ScreenLabelOverlay OpenOverlay()
        {
            ScreenLabelOverlay overlay = Host.Build<ScreenLabelOverlay>();
            overlay.slamCurve = overlay.flyAwayCurve = Curve(0, 1);
            overlay.slamFadeCurve = Curve(0, 1);
            overlay.flyAwayFadeCurve = Curve(1, 0);
            overlay.Open(null);
            return overlay;
        }

        [Fact]
        public void LabelOverlayShowsTextRisingAndFading()
        {
            Booted();
            ScreenLabelOverlay overlay = OpenOverlay();
            // Before any text is shown, the debug label must be hidden and the main label fully
            // transparent.
            UILabel label = overlay.ScreenLabelOverlay_LBL_UILabel;
            Assert.False(overlay.DebugText_UILabel.gameObject.activeSelf);
            Assert.Equal(0f, label.alpha);

            var parent = new GameObject("Parent");
            parent.transform.position = new Vector3(0, 5);
            // This call passes a parent transform and a depth of 3. The asserts that follow check
            // that the label is reparented under that transform and takes the text, the depth and
            // a color whose green channel is 0.6.
            overlay.ShowText("Crit!", new Vector3(80, 10), UILabelColorType.WaterBlue, parent.transform, 3);
            Assert.Equal(("Crit!", 3, 0.6f), (label.text, label.depth, label.color.g));
            Assert.Same(parent.transform, label.transform.parent);
            Assert.Equal(35f, label.transform.position.x);
            Assert.InRange(label.transform.position.y, 15f, 16f);

            Frames(10);
            Assert.True(label.transform.localPosition.y > 10 && label.alpha < 1);
            Frames(5);
            // A second ShowText with no parent must move the label back under the overlay's own
            // transform.
            overlay.ShowText("Again", Vector3.zero);
            Assert.Same(overlay.ScreenLabelOverlay_T, label.transform.parent);
            // Across 17 and then 4 more frames, the label must still be active and must then
            // switch off once the animation has run out.
            Frames(17);
            Assert.True(label.gameObject.activeSelf);
            Frames(4);
            Assert.False(label.gameObject.activeSelf);
        }

        [Fact]
        public void LabelOverlaySlamsThenFliesAway()
        {
            Booted();
            ScreenLabelOverlay overlay = OpenOverlay();
            Transform label = overlay.ScreenLabelOverlay_LBL_T;
            // The checks below follow the slam phase (scale 1.5 after 3 frames), then the rest at
            // y 20, then the fly-away, which lifts y to 20.3 while alpha falls to 0, and finally
            // deactivation one frame later.
            overlay.ShowTextSlamFade("Level up", new Vector3(0, 20));
            Frames(3);
            Assert.Equal(1.5f, label.localScale.x, 3);
            Frames(10);
            Assert.Equal(20f, label.localPosition.y);
            Frames(3);
            Assert.Equal(20.3f, label.localPosition.y, 3);
            Assert.Equal(0f, overlay.ScreenLabelOverlay_LBL_UILabel.alpha, 3);
            Frames(1);
            Assert.False(label.gameObject.activeSelf);
        }

        /// <summary>
        /// Wraps a coroutine so that the callback runs only after the routine has finished. This
        /// lets a test see exactly when PointAt returns.
        /// </summary>
        static IEnumerator Then(IEnumerator routine, System.Action after)
        {
            yield return routine;
            after();
        }

        /// <summary>
        /// Builds the Hand/Background/ClickArea hierarchy that UIGuideHand.Init is given. The click
        /// area carries the button and the collider that the tests drive and inspect.
        /// </summary>
        static (UIGuideHand, TinyButton, CircleCollider2D) GuideHand()
        {
            var hand = new GameObject("Hand");
            var background = new GameObject("Background");
            background.transform.SetParent(hand.transform);
            var clickArea = new GameObject("ClickArea");
            clickArea.transform.SetParent(background.transform);
            TinyButton clickButton = clickArea.AddComponent<TinyButton>();
            CircleCollider2D collider = clickArea.AddComponent<CircleCollider2D>();
            var guide = new UIGuideHand();
            guide.Init(hand.transform);
            return (guide, clickButton, collider);
        }

        [Fact]
        public void GuideHandPointsAtTargetUntilClickedThrough()
        {
            Booted();
            // A hand that has only a Background child, with no click area, must still end up with
            // a shield after Init.
            var bare = new GameObject("Bare");
            new GameObject("Background").transform.SetParent(bare.transform);
            var bareGuide = new UIGuideHand();
            bareGuide.Init(bare.transform);
            Assert.NotNull(bareGuide.shieldBG);
            (UIGuideHand guide, TinyButton clickArea, CircleCollider2D collider) = GuideHand();
            Assert.True(guide.shieldBG.GetComponent<BoxCollider2D>().isTrigger);
            Assert.Equal(8192, guide.shieldBG.width);

            var target = new GameObject("Target");
            target.transform.position = new Vector3(30, 40);
            TinyButton targetButton = target.AddComponent<TinyButton>();
            int targetClicks = 0;
            targetButton.clickCallback = () => targetClicks++;
            // The hand is given half a second to travel to the target.
            guide.travelDuration = 0.5f;

            bool ended = false;
            Game.Run(Then(guide.PointAt(targetButton), () => ended = true));
            // Straight after PointAt starts, the hand is moving, its click collider is off, and
            // activeOnPress on the target is cleared.
            Assert.True(guide.IsMoving && !collider.enabled && !targetButton.activeOnPress);
            Frames(6);
            // Once the hand arrives, its collider is enabled, it sits on the target, and the
            // shield alpha is 0.3.
            Assert.True(guide.HasReachedTarget && collider.enabled);
            Assert.Equal(new Vector3(30, 40), guide.transform.position);
            Assert.Equal(0.3f, guide.shieldBG.alpha, 3);

            // A Tick after the target moves must snap the hand to the new position. The hand keeps
            // following the target and does not stay at the old point.
            target.transform.position = new Vector3(0, 5);
            guide.Tick(0.1f);
            Assert.Equal(new Vector3(0, 5), guide.transform.position);

            Host.Send(clickArea.gameObject, "OnHover", true);
            Assert.True(guide.IsActive);
            // Clicking the hand's area must forward exactly one click to the target. It must also
            // hide the hand, restore activeOnPress on the target and let the wrapped coroutine
            // finish.
            Host.Send(clickArea.gameObject, "OnClick");
            Frames(2);
            Assert.Equal(1, targetClicks);
            Assert.False(guide.IsActive || guide.transform.gameObject.activeSelf);
            Assert.True(targetButton.activeOnPress);
            Assert.True(ended);
        }

        [Fact]
        public void GuideHandFlagsEndOnHoverHideShieldAndFromCenter()
        {
            Booted();
            (UIGuideHand guide, TinyButton clickArea, _) = GuideHand();
            guide.transform.localPosition = new Vector3(9, 9);
            Vector3? spot = null;
            // With a null spot and FromCenter set, the hand starts at the origin instead of its
            // local (9, 9). HideShield must switch the shield off, and EndOnHover must make a
            // hover end the guide instead of activating it.
            Game.Run(guide.PointAt(() => spot, null, GuideHandFlags.EndOnHover | GuideHandFlags.HideShield | GuideHandFlags.FromCenter));
            Assert.False(guide.shieldBG.gameObject.activeSelf);
            Assert.Equal(Vector3.zero, guide.transform.position);

            Frames(1);
            Host.Send(clickArea.gameObject, "OnHover", true);
            Assert.False(guide.IsActive);
        }

        [Fact]
        public void InnerScreenSwitchesWithVisibility()
        {
            Booted();
            UIInnerScreen inner = new GameObject("Inner").AddComponent<UIInnerScreen>();
            // At x 400 the screen is not visible, yet it stays active because it has not been
            // initialized yet.
            inner.transform.position = new Vector3(400, 0);
            inner.Tick(0.1f);
            Assert.False(inner.isVisible);
            Assert.True(inner.gameObject.activeSelf);

            // Once the screen is initialized, being the selected inner screen keeps it active
            // while off-screen, and losing the selection deactivates it.
            inner.initialized = true;
            ScreenGame.selectedInnerScreen = inner;
            inner.Tick(0.1f);
            Assert.True(inner.gameObject.activeSelf);
            ScreenGame.selectedInnerScreen = null;
            inner.Tick(0.1f);
            Assert.False(inner.gameObject.activeSelf);

            // Moving the screen to x 100 makes it visible and active again, with bounds of 170 by
            // 270.
            inner.transform.position = new Vector3(100, 0);
            inner.Tick(0.1f);
            Assert.True(inner.isVisible && inner.gameObject.activeSelf);
            Assert.Equal(new Vector3(170, 270), inner.bounds.size);

            inner.main = inner.gameObject.AddComponent<UIWidget>();
            inner.SetAlpha(0.4f);
            Assert.Equal(0.4f, inner.main.alpha);

            var labelObject = new GameObject("Label");
            labelObject.transform.SetParent(inner.transform);
            labelObject.SetActive(false);
            TinyLabel label = labelObject.AddComponent<TinyLabel>();
            label.token = "tip_title_1";
            // The child label is inactive, but LocalizationChanged must still reach it and apply
            // the German text for tip_title_1.
            LocalizationManager.LoadLanguage(LocalizedLanguage.German, false);
            inner.LocalizationChanged(LocalizedLanguage.German);
            Assert.Equal("Angeln", labelObject.GetComponent<UILabel>().text);
        }

        [Fact]
        public void TextureMoverScrollsWithRealTime()
        {
            Booted();
            // The assert expects uvRect x to advance by delta time × 1 × 0.05 and y by delta time
            // × 0.5 × 0.05. For the 0.2 s frame that is 0.01 and 0.005.
            UITexture texture = new GameObject("BG").AddComponent<UITextureMover>().GetComponent<UITexture>();
            Host.Frame(0.1f);
            float x = texture.uvRect.x, y = texture.uvRect.y;
            Host.Frame(0.2f);
            Assert.Equal(x + 0.2f * 1f * 0.05f, texture.uvRect.x, 5);
            Assert.Equal(y + 0.2f * 0.5f * 0.05f, texture.uvRect.y, 5);
        }

        [Fact]
        public void SkillTreeSpawnsUsableSlotsAndParentLines()
        {
            Booted();
            var panel = new GameObject("Panel").AddComponent<UIPanel>();
            var treeObject = new GameObject("Tree");
            treeObject.transform.SetParent(panel.transform);
            UISkillTree tree = treeObject.AddComponent<UISkillTree>();
            // Adding the tree must switch its parent panel to soft clipping.
            Assert.Equal(UIDrawCall.Clipping.SoftClip, panel.clipping);

            SkillTreeDef def = ScriptableObject.CreateInstance<SkillTreeDef>();
            def.nodes.Add(new SkillTreeNodeDef { skillDefId = 1, positionY = 10 });
            def.nodes.Add(new SkillTreeNodeDef { skillDefId = 2, parentSkillDefId = 1, positionX = 30 });
            // Node 3 requires level 31 and node 4 is disabled, so only nodes 1 and 2 are expected
            // to become slots.
            def.nodes.Add(new SkillTreeNodeDef { skillDefId = 3, parentSkillDefId = 1, requiredLevel = 31 });
            def.nodes.Add(new SkillTreeNodeDef { skillDefId = 4, parentSkillDefId = 2, disabled = true });
            tree.SetContent(def);
            Assert.Equal(new[] { 1, 2 }, tree.currentSkills.ConvertAll(s => s.treeNodeDef.skillDefId));
            Assert.Same(tree.currentSkills[0].skillDef, DefManager.GetSkillDef((Skill)1));
            // The only line joins node 2 at (30, 0) to its parent at (0, 10). It sits at their
            // midpoint (15, 5), and its angle is atan2(10, −30) ≈ 161.6°, which rounds to 162.
            CmpLine line = Assert.Single(tree.currentLines);
            Assert.Equal((new Vector2(30, 0), new Vector2(0, 10)), (line.from, line.to));
            Assert.Equal((new Vector3(15, 5, 0), 162), (line.transform.localPosition, Mathf.RoundToInt(line.transform.localEulerAngles.z)));

            List<CmpSkillSlot> old = new List<CmpSkillSlot>(tree.currentSkills);
            // Setting the content again must destroy the old slots, so Unity's == reports them as
            // null. The tree is then left with three children instead of accumulating more.
            tree.SetContent(def);
            Assert.True(old[0] == null && old[1] == null);
            Assert.Equal(3, treeObject.transform.childCount);
        }
    }
}
