using System.IO;
using UnityEngine;
using Xunit;

namespace SchoolProject.Tests
{
    public class StartTests : GameTest
    {
        [Fact]
        public void FirstRunWritesTheSavesAndAsksForConsentUntilAccepted()
        {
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
        public void DevelopmentBuildShowsItsBannerAFullBankAndEverySection()
        {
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
