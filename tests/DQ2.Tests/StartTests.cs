/*
 * Covers start-up through ScreenLoad: the progress bar and labels, closing after loading, and how
 * the first language is chosen. Boot takes the system language and optionally a data path. Passing
 * the path from an earlier run, after Host.Reset, simulates a second launch that reads the
 * GameSettings.json saved by the first run.
 */
using System.IO;
using UnityEngine;
using Xunit;

namespace PRIDALIN.DQ2.Tests
{
    public class StartTests : EngineTest
    {
        [Fact]
        public void LoadingScreenShowsProgressAndCloses()
        {
            // With player ID 0, the player ID label must stay empty.
            PlayerManager.PlayerId = 0;
            ScreenLoad screen = Boot();
            Assert.Equal(BuildVersion.VersionString, screen.Version_UILabel.text);
            Assert.Equal("Waking the heroes...", screen.Handbook_L_UILabel.text);
            Assert.Equal(0.05f, screen.BarFill_UISprite.fillAmount);

            Host.Frame(0.1f);
            Assert.Equal(string.Empty, screen.PlayerId_UILabel.text);
            Assert.StartsWith("tip_title_", LocalizationManager.GetText("tip_title_3"));
            Assert.Contains(screen.TipTitle_UILabel.text, new[] { "Lanes", "Fishing", "Monsters" });
            Assert.True(screen.itemsToLoad > 2);

            // With 12 items, three ItemLoaded calls give a fill of 3 / 12 = 0.25.
            screen.StartLoading(12);
            for (int i = 0; i < 3; i++)
            {
                screen.ItemLoaded();
            }
            Assert.Equal(0.25f, screen.BarFill_UISprite.fillAmount);

            screen.SetLoadingToken("tip_title_1");
            Assert.Equal("Fishing", screen.Handbook_L_UILabel.text);
            PlayerManager.PlayerId = 42;
            screen.SetPlayerIdLabel();
            Assert.Equal("Player ID: 42", screen.PlayerId_UILabel.text);
            PlayerManager.PlayerId = 0;

            // Hiding the loading content must hide both containers and clear the tip title.
            screen.ShowLoadingContent(false);
            Assert.False(screen.ContentContainer_T.gameObject.activeSelf || screen.LoadingContainer_T.gameObject.activeSelf);
            Assert.Equal(string.Empty, screen.TipTitle_UILabel.text);

            screen.EndLoading();
            Host.Frame(0.1f);
            Assert.False(screen.gameObject.activeSelf);
        }

        [Fact]
        public void FirstRunTakesTheSystemLanguageAndLaterRunsTheSavedOne()
        {
            // On a first run with German as the system language, the game picks German without
            // asking, closes the screen and saves initialLanguageSet to GameSettings.json.
            ScreenLoad screen = Boot(SystemLanguage.German);
            string dataPath = Application.persistentDataPath;
            Frames(20);
            Assert.True(screen.languageSelected);
            Assert.False(screen.gameObject.activeSelf);
            Assert.Equal("Grünwald", ((Areas)0).Name());
            Assert.Contains("\"initialLanguageSet\":true", File.ReadAllText(Path.Combine(dataPath, "GameSettings.json")));

            Host.Reset();
            LocalizationManager.LoadLanguage(LocalizedLanguage.English, false);
            // Booting again with the same data path but English as the system language keeps
            // German. The saved setting wins, and no language is selected on this run.
            screen = Boot(SystemLanguage.English, dataPath);
            Frames(20);
            Assert.False(screen.languageSelected);
            Assert.False(screen.gameObject.activeSelf);
            Assert.Equal(LocalizedLanguage.German, LocalizationManager.currentLanguage);
        }

        [Fact]
        public void WithoutATableTheSelectorAsksForTheLanguage()
        {
            // With French as the system language, the screen stays open and shows the language
            // selector instead of picking a language.
            ScreenLoad screen = Boot(SystemLanguage.French);
            screen.ScreenLoad_UIPanel.sortingOrder = 5;
            Frames(5);
            Assert.False(screen.languageSelected);
            Assert.True(screen.gameObject.activeSelf && screen.LanguageSelectorContainer_T.gameObject.activeSelf);
            CmpLanguageSelector selector = screen.LanguageSelectorContainer_T.GetComponentInChildren<CmpLanguageSelector>();
            // The selector's panel must sort at 15, ten above the screen panel's 5.
            Assert.Equal(15, selector.GetComponent<UIPanel>().sortingOrder);

            // Clicking German must select the language, close the selector, load the German texts,
            // and after loading completes, set initialLanguageSet.
            Host.Send(selector.transform.Find("German").gameObject, "OnClick");
            Assert.True(screen.languageSelected && !screen.LanguageSelectorContainer_T.gameObject.activeSelf);
            Assert.Equal("Spuren", LocalizationManager.GetText("tip_title_0"));
            Frames(20);
            Assert.False(screen.gameObject.activeSelf);
            Assert.True(Game.gameSettings.initialLanguageSet);
        }
    }
}
