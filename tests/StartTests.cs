/*
 * Checks startup: the first run, damaged or empty saves, and the development build. Each test
 * starts the game through GameTest and inspects the save folder and the scene.
 */
using System.Collections.Generic;
using System.IO;
using CustomUtilities;
using UnityEngine;
using Xunit;

namespace SchoolProject.Tests
{
    public class StartTests : GameTest
    {
        [Fact]
        public void FirstRunWritesTheSavesAndAsksForConsentUntilAccepted()
        {
            // A first start writes seven files matching the save pattern and shows the privacy
            // panel instead of the menu. Accepting opens the menu, and a restart skips the panel.
            Start();

            Assert.Equal(7, Directory.GetFiles(SavePath, "unityBuiltInExtra_*.data").Length);
            Assert.True(Scene.IsActive("PrivacyPanel"));
            Assert.False(Scene.IsActive("MainMenu"));
            Assert.False(Scene.IsActive("DevelopmentBuild"));

            Click("Accept");
            Assert.True(Scene.IsActive("MainMenu"));

            Start();
            Assert.False(Scene.IsActive("PrivacyPanel"));
            Assert.True(Scene.IsActive("MainMenu"));
        }

        [Fact]
        public void UnreadableSavesAndEmptyProgressStillOpenTheMainMenu()
        {
            StartAccepted();
            // One save holds text that isn't a save, one is empty, and slot 0 gets progress with
            // no entries. Startup still reaches the menu with an empty bank and section 0,0,0
            // locked.
            File.WriteAllText(Path.Combine(SavePath, "unityBuiltInExtra_1.data"), "not a save");
            File.WriteAllText(Path.Combine(SavePath, "unityBuiltInExtra_2.data"), string.Empty);
            Curriculums noProgress = new Curriculums();
            Dictionary<string, SaveData> none = new Dictionary<string, SaveData>();
            noProgress.SetupForSaving(none, none, none);
            SaveUtility.SaveData(SavePath, "unityBuiltInExtra_0.data", noProgress);

            Start();
            Assert.True(Scene.IsActive("MainMenu"));
            Assert.Equal("0", Scene.TextOf("BankAnswers"));
            Assert.False(Scene.SaveManager.IsSectionUnlocked(0, 0, 0));
        }

        [Fact]
        public void DevelopmentBuildShowsItsBannerAFullBankAndEverySection()
        {
            // The true flag starts the development build, which shows its banner, 100 answers and
            // 100 gold, with notes 1 to 4 unlocked.
            StartAccepted(true);

            Assert.True(Scene.IsActive("DevelopmentBuild"));
            Assert.Equal("100", Scene.TextOf("BankAnswers"));
            Assert.Equal("100", Scene.TextOf("BankGold"));
            Click("Play");
            for (int i = 1; i <= 4; i++)
            {
                Assert.True(Scene.IsActive("Note" + i + "Unlocked"));
            }
        }
    }
}
