/*
 * Drives the caught-a-fish popup through its counting and closing animations by advancing frames,
 * then reads its labels, bars and sounds and the angler statistics. BuildPopup must run first: it
 * boots the game, gives FishingManager fresh angler data, creates the HUD and the top info bar
 * that the popup's close paths act on, and attaches the fish animation table. ShowCatch then opens
 * the popup with a fish of a given def, weight and length. Counters such as the leaderboard and
 * share counts are shared statics, so tests compare them against values read beforehand.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace PRIDALIN.DQ2.Tests
{
    public class FishingPopupTests : EngineTest
    {
        static PopupCaughtAFish BuildPopup()
        {
            Booted();
            FishingManager.anglerData = new AnglerData();
            new GameObject("HUD").AddComponent<ScreenHUD>();
            new GameObject("TopInfo").AddComponent<CmpTopInfo>();
            PopupCaughtAFish popup = Host.Build<PopupCaughtAFish>();
            // Animation frames are keyed by fish def id; the first frame of the matching clip
            // shows once a frame has run.
            popup.fishAnimations = new[]
            {
                new FishAnimLookup { id = 1, clip = new UITinyAnimClip { frames = new[] { "minnow_0", "minnow_1" } } },
                new FishAnimLookup { id = 2, clip = new UITinyAnimClip { frames = new[] { "pike_0", "pike_1" } } }
            };
            return popup;
        }

        static void ShowCatch(PopupCaughtAFish popup, int defId, float weight, float length)
        {
            popup.Open(new UICaughtAFishRequest { caught = new FishInstance { defId = defId, Weight = weight, Length = length } });
        }

        /// <summary>
        /// Name of the most recent clip played on the game object's AudioSource.
        /// </summary>
        static string LastSound()
        {
            return Game.instance.GetComponent<AudioSource>().played.Last().name;
        }

        [Fact]
        public void RareCatchFillsEveryBarAndPulsesANewBest()
        {
            PopupCaughtAFish popup = BuildPopup();
            ShowCatch(popup, 2, 50, 30);
            Assert.Equal(("Moon Pike", "icon_fish_2"), (popup.FishName_UILabel.text, popup.FishSprite_UISprite.spriteName));
            // Figures start at zero, the bars empty and the hook raised at y 463; they count up
            // over later frames.
            Assert.Equal(("0.0", "0"), (popup.FishWeightLabel_UILabel.text, popup.TotalSizeLabel_UILabel.text));
            Assert.Equal(0f, popup.RarityBarVal_UISprite.fillAmount);
            Assert.Equal(new Vector3(0, 463), popup.HookContainer_T.localPosition);
            Host.Frame(0.05f);
            Assert.Equal("pike_0", popup.FishSprite_UISprite.spriteName);

            Frames(80, 0.05f);
            Assert.Equal(("50.0", "30.0", "130"), (popup.FishWeightLabel_UILabel.text, popup.FishLengthLabel_UILabel.text, popup.TotalSizeLabel_UILabel.text));
            // The bars stack on one scale of 230. Weight 50 ends at 50/230, length adds 30 to end
            // at 80/230, and rarity adds 50 to reach the total of 130. Each bar may overshoot by
            // up to 0.04.
            Assert.InRange(popup.WeightBarVal_UISprite.fillAmount, 50f / 230, 50f / 230 + 0.04f);
            Assert.InRange(popup.LengthBarVal_UISprite.fillAmount, 80f / 230, 80f / 230 + 0.04f);
            Assert.InRange(popup.RarityBarVal_UISprite.fillAmount, 130f / 230, 130f / 230 + 0.04f);
            Assert.Equal(ItemRarity.Rare.GetRarityColor(), popup.RarityBarVal_UISprite.color);
            Assert.Equal(new Vector3(0, 33), popup.Content_T.localPosition);
            // With no best score stored, 130 is a record. The record sound plays and the New Best
            // label shows, with its TinyLabel off and its colour changing between frames.
            Assert.Equal("SFX_INT_FISHFINDER_RECORDNEW", LastSound());
            Assert.True(popup.NewBestLabel_T.gameObject.activeSelf && !popup.NewBestLabel_TinyLabel.enabled);
            Color pulse = popup.NewBestLabel_UILabel.color;
            Frames(3, 0.05f);
            Assert.NotEqual(pulse, popup.NewBestLabel_UILabel.color);

            // Okay counts the fish as landed. Once the close animation runs, the popup is hidden,
            // the overlay is transparent and admiringCatch is cleared. Fish control is set to
            // Leave and the total label's TinyLabel is back on.
            Host.Send(popup.OkayButton_T.gameObject, "OnClick");
            Assert.Equal(1, FishingManager.anglerData.fishLanded);
            Frames(30, 0.05f);
            Assert.False(popup.gameObject.activeSelf || PopupCaughtAFish.admiringCatch);
            Assert.Equal(0f, popup.Overlay_UISprite.alpha);
            Assert.Equal(FishControlState.Leave, ScreenHUD.instance.fishControl);
            Assert.True(popup.TotalSizeLabel_TinyLabel.enabled);
        }

        [Fact]
        public void VeryCommonCatchSkipsTheRarityPhaseAndIsNoRecord()
        {
            PopupCaughtAFish popup = BuildPopup();
            // A stored best of 35 beats this catch's total of 30 (20 weight + 10 length, with no
            // rarity part for this fish). So the no-record sound plays and the best is kept.
            FishingManager.anglerData.bestScores[1] = 35;
            ShowCatch(popup, 1, 20, 10);
            Frames(80, 0.05f);
            Assert.Equal("30", popup.TotalSizeLabel_UILabel.text);
            Assert.Equal(0f, popup.RarityBarVal_UISprite.fillAmount);
            Assert.Equal("SFX_INT_FISHFINDER_RECORDNONE", LastSound());
            Assert.False(popup.NewBestLabel_T.gameObject.activeSelf);
            Assert.Equal(35, FishingManager.anglerData.bestScores[1]);
        }

        [Fact]
        public void LeaderboardAndShareCloseThePopup()
        {
            PopupCaughtAFish popup = BuildPopup();
            ShowCatch(popup, 1, 20, 10);
            Frames(80, 0.05f);
            int shown = Social.leaderboardShown;
            // The leaderboard button shows the leaderboard once, still counts the fish and closes
            // the popup.
            Host.Send(popup.LeaderBoardButton_T.gameObject, "OnClick");
            Frames(20, 0.05f);
            Assert.Equal((shown + 1, 1), (Social.leaderboardShown, FishingManager.anglerData.fishLanded));
            Assert.False(popup.gameObject.activeSelf);

            ShowCatch(popup, 1, 20, 10);
            Frames(80, 0.05f);
            int shared = ShareSheet.shared.Count;
            // While sharing, the buttons, backing and top info bar are hidden. After the share,
            // the share count rises by one, the fish is counted and the top bar returns.
            Host.Send(popup.ShareButton_T.gameObject, "OnClick");
            Assert.False(popup.ButtonBin_T.gameObject.activeSelf || popup.Backing_T.gameObject.activeSelf);
            Assert.False(CmpTopInfo.instance.gameObject.activeSelf);
            Frames(20, 0.05f);
            Assert.Equal((shared + 1, 2), (ShareSheet.shared.Count, FishingManager.anglerData.fishLanded));
            Assert.True(CmpTopInfo.instance.gameObject.activeSelf);
            Assert.False(popup.gameObject.activeSelf);
        }

        [Fact]
        public void OkayBeforeAnyCatchExitsToTheFishingHud()
        {
            PopupCaughtAFish popup = BuildPopup();
            // Opened without a catch, Okay returns to the fishing HUD's rod controls, control and
            // buttons, and counts no fish.
            popup.gameObject.SetActive(true);
            Host.Send(popup.OkayButton_T.gameObject, "OnClick");
            Frames(20, 0.05f);
            Assert.False(popup.gameObject.activeSelf);
            Assert.Equal(ScreenHUD.HUDElementType.FishingRodControls | ScreenHUD.HUDElementType.FishingControl | ScreenHUD.HUDElementType.FishingHUDButtons,
                ScreenHUD.instance.shownElements);
            Assert.Equal(0, FishingManager.anglerData.fishLanded);
        }
    }
}
