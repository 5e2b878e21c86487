/*
 * Exercises the shop and its bank of answers and bronze, silver and gold medals. Rewarded ads fill
 * the bank, purchases spend from it, and Start runs the game again so later checks show what was
 * saved. Store.NextPaid and Advertisement.NextResult set the outcome of the next store purchase or
 * ad. Bank turns the four counters into one string, so a whole balance is compared in a single
 * assert. InShop wraps each shop visit.
 */
using System.IO;
using SchoolProject.Example;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

namespace SchoolProject.Tests
{
    public class ShopTests : GameTest
    {
        /// <summary>
        /// The four bank counters: answers, bronze, silver, gold.
        /// </summary>
        private string Bank()
        {
            // For example, "50 2 0 0" means 50 answers, 2 bronze and no silver or gold.
            return string.Join(" ", Scene.TextOf("BankAnswers"), Scene.TextOf("BankBronze"), Scene.TextOf("BankSilver"), Scene.TextOf("BankGold"));
        }

        /// <summary>
        /// From the main menu: opens the shop, clicks there, and goes back once the menu button shows.
        /// </summary>
        private void InShop(params string[] _buttons)
        {
            Click("Shop");
            foreach (string button in _buttons)
            {
                Click(button);
            }
            // The shop menu button only appears after a delay of between 0.5 and 1 second, as the
            // paging test shows. Running 1.1 seconds first lets ShopMenu be clicked.
            Scene.Run(1.1f);
            Click("ShopMenu");
        }

        private void AssertTheme(string _id)
        {
            // A theme counts as applied only when the background and edge sprites are named after
            // its ID and its character colour reaches both the equation and the title.
            Color color = Scene.Themes.Find(x => x.ID == _id).ColorChars;
            Assert.Equal(_id + "Background", Scene.ImageBackground.sprite.name);
            Assert.Equal(_id + "Edge", Scene.Find("Edge").GetComponent<Image>().sprite.name);
            Assert.Equal(color, Scene.Find("Question").GetComponent<EquationPositioner>().SpriteColor);
            Assert.Equal(color, Scene.Find("Title").GetComponent<Text>().color);
        }

        [Fact]
        public void ALockedSectionIsBoughtWith25AnswersAndOneGold()
        {
            StartAccepted();
            // One answers ad gives 50 answers. Clicking a locked note shows BuySection instead of
            // the exam. With no gold the purchase fails and the 50 answers stay.
            InShop("AdAnswers");
            Click("Play");
            Assert.True(Scene.IsActive("Note2Locked"));
            Assert.False(Scene.IsActive("BuySection"));
            Click("Note2");
            Assert.True(Scene.IsActive("BuySection"));
            Assert.False(Scene.IsActive("Exam"));
            Click("BuySection");
            Assert.True(Scene.IsActive("Note2Locked"));
            Assert.Equal("50 0 0 0", Bank());

            Click("BoardMenu");
            // Three page turns reach the last shop page, where AdGold sits. The gold ad gives 2
            // gold, so the bank is 50 0 0 2 before buying.
            InShop("ShopNext", "ShopNext", "ShopNext", "AdGold");
            Click("Play");
            Click("Note2");
            Click("BuySection");
            Assert.True(Scene.IsActive("Note2Unlocked"));
            Assert.False(Scene.IsActive("BuySection"));
            // Each section costs 25 answers and 1 gold: 50/2 goes to 25/1 after note 2 and to 0/0
            // after note 3.
            Assert.Equal("25 0 0 1", Bank());
            Click("Note3");
            Click("BuySection");
            Assert.True(Scene.IsActive("Note3Unlocked"));
            Assert.Equal("0 0 0 0", Bank());

            Click("BoardMenu");
            // Two gold with no answers still can't buy note 4, and the bank is left untouched, so
            // both currencies are required.
            InShop("AdGold");
            Click("Play");
            Click("Note4");
            Click("BuySection");
            Assert.True(Scene.IsActive("Note4Locked"));
            Assert.Equal("0 0 0 2", Bank());

            // After the restart, the balance and the bought sections are loaded from the save.
            Start();
            Assert.Equal("0 0 0 2", Bank());
            Click("Play");
            Assert.True(Scene.IsActive("Note2Unlocked"));
            Assert.True(Scene.IsActive("Note3Unlocked"));
            Assert.True(Scene.IsActive("Note4Locked"));
        }

        [Fact]
        public void TheLevelPackIsBoughtOnlyThroughAPaidStorePurchase()
        {
            // The true flag gives the development-build start, which has a full bank. The level
            // pack save text is kept so a failed purchase can be shown to leave it unchanged.
            StartAccepted(true);
            string save = Path.Combine(SavePath, SaveManager.pathLevelPack);
            string unbought = File.ReadAllText(save);
            Click("Play");
            Click("PageNext");
            Assert.False(Scene.IsActive("LecturePackInfo"));
            // Lecture 2 is the last page without the pack. The second PageNext stays on 2 and
            // shows LecturePackInfo instead.
            Click("PageNext");
            Assert.True(Scene.IsActive("LecturePackInfo"));
            Assert.Equal("2", Scene.TextOf("Lecture"));

            Click("BoardMenu");
            Click("Shop");
            // Without NextPaid, the store purchase doesn't complete: the button stays active and
            // the level pack save is unchanged.
            Click("BuyLevelPack");
            Scene.Run(1.1f);
            Assert.True(Scene.IsActive("BuyLevelPack"));
            Assert.Equal(unbought, File.ReadAllText(save));
            Click("ShopMenu");
            Click("Play");
            Click("PageNext");
            Click("PageNext");
            Assert.Equal("2", Scene.TextOf("Lecture"));
            Assert.True(Scene.IsActive("LecturePackInfo"));

            Click("BoardMenu");
            Click("Shop");
            // NextPaid makes the next store purchase succeed. The LevelPack notice shows and then
            // hides within 1.1 seconds, and lecture 3 becomes reachable.
            Store.NextPaid = true;
            Click("BuyLevelPack");
            Assert.True(Scene.IsActive("LevelPack"));
            Scene.Run(1.1f);
            Assert.False(Scene.IsActive("LevelPack"));
            Click("ShopMenu");
            Click("Play");
            Click("PageNext");
            Assert.Equal("3", Scene.TextOf("Lecture"));
            Assert.False(Scene.IsActive("LecturePackInfo"));

            // After the restart, two PageNext clicks from lecture 1 reach lecture 3, and the
            // LevelPack notice stays inactive, so the pack is loaded without being shown again.
            Start();
            Click("Play");
            Click("PageNext");
            Click("PageNext");
            Assert.Equal("3", Scene.TextOf("Lecture"));
            Assert.False(Scene.Find("LevelPack").activeSelf);
        }

        [Fact]
        public void TheTimeShopSellsTimeAndLevelsForAnswersAndMedals()
        {
            StartAccepted();
            Click("Shop");
            Assert.Equal("0s", Scene.TextOf("TimeAvailable"));
            // With an empty bank, buying time does nothing. After one ad, 5 seconds cost 10
            // answers, so the bank goes from 50 to 40.
            Click("BuyTime");
            Assert.Equal("0s", Scene.TextOf("TimeAvailable"));
            Click("AdAnswers");
            Click("BuyTime");
            Assert.Equal("5s", Scene.TextOf("TimeAvailable"));
            Assert.Equal("40 0 0 0", Bank());

            Start();
            Click("Shop");
            Assert.Equal("5s", Scene.TextOf("TimeAvailable"));
            Assert.Equal("40 0 0 0", Bank());
            // The upgrade lists 30 answers but fails with no bronze. With 40 answers and 2 bronze
            // it spends 30 answers and both medals, leaving 10. The next level asks for 60 answers
            // and silver, and buying time now gives 10s for 15 answers.
            Click("Upgrade");
            Assert.Equal("30", Scene.TextOf("UpgradeAnswers"));
            Assert.Equal("40 0 0 0", Bank());
            Click("AdBronze");
            Click("Upgrade");
            Assert.Equal("10 0 0 0", Bank());
            Assert.Equal("60", Scene.TextOf("UpgradeAnswers"));
            Assert.Equal("Silver", Scene.TextOf("UpgradeMedalKind"));
            Assert.Equal("15", Scene.TextOf("BuyTimeAnswers"));
            Assert.Equal("10s", Scene.TextOf("BuyTimeTime"));
            Click("AdAnswers");
            Click("AdSilver");
            // With 60 answers and 2 silver, the second upgrade empties the bank, hides the upgrade
            // entry and raises the time price to 20, which the restart keeps.
            Click("Upgrade");
            Assert.False(Scene.IsActive("UpgradeEntry"));
            Assert.Equal("0 0 0 0", Bank());
            Assert.Equal("20", Scene.TextOf("BuyTimeAnswers"));

            Start();
            Click("Shop");
            Assert.False(Scene.IsActive("UpgradeEntry"));
            Assert.Equal("20", Scene.TextOf("BuyTimeAnswers"));
            Assert.Equal("0 0 0 0", Bank());
        }

        [Fact]
        public void ThemesAreBoughtUsedPreviewedAndKept()
        {
            StartAccepted();
            AssertTheme("Classic");
            // With only 2 bronze, buying Ocean fails and Use does nothing for a theme not owned,
            // so the bank and the Classic theme stay unchanged.
            InShop("AdBronze");
            Click("Themes");
            Click("BuyOcean");
            Click("UseOcean");
            Assert.Equal("0 2 0 0", Bank());
            AssertTheme("Classic");

            Click("ThemesClose");
            InShop("AdAnswers", "AdAnswers");
            Click("Themes");
            // With 100 answers and 2 bronze, Night can't be bought. Ocean costs 30 answers and 2
            // bronze, so 100 2 becomes 70 0, and the theme applies at once.
            Click("BuyNight");
            Assert.Equal("100 2 0 0", Bank());
            AssertTheme("Classic");
            Click("BuyOcean");
            Assert.Equal("70 0 0 0", Bank());
            AssertTheme("Ocean");
            Click("UseClassic");
            AssertTheme("Classic");
            Click("UseOcean");
            AssertTheme("Ocean");

            // Preview changes only the background. Closing the panel restores the theme in use,
            // Ocean, which the restart also keeps.
            Click("PreviewNight");
            Assert.Equal("NightBackground", Scene.ImageBackground.sprite.name);
            Click("ThemesClose");
            AssertTheme("Ocean");

            Start();
            AssertTheme("Ocean");
        }

        [Fact]
        public void RewardedAdsFillTheBankAndAnExamUnlockAdCallsBack()
        {
            // Each ad is paired with the bank expected after it succeeds: 50 answers or 2 of a
            // medal, adding up round by round. A skipped ad raises ShownCount but adds nothing.
            // The count of 2 in every round shows that it starts over with each Start.
            string[] ads = { "AdAnswers", "AdBronze", "AdSilver", "AdGold" };
            string[] banks = { "50 0 0 0", "50 2 0 0", "50 2 2 0", "50 2 2 2" };
            StartAccepted();
            for (int i = 0; i < ads.Length; i++)
            {
                Click("Shop");
                for (int page = 0; ads[i] == "AdGold" && page < 3; page++)
                {
                    Click("ShopNext");
                }
                Click(ads[i]);
                Assert.Equal(banks[i], Bank());
                Advertisement.NextResult = ShowResult.Skipped;
                Click(ads[i]);
                Assert.Equal(banks[i], Bank());
                Assert.Equal(2, Advertisement.ShownCount);
                Start();
                Assert.Equal(banks[i], Bank());
            }

            int[] unlocked = null;
            // The callback gets the lecture and section only when the ad finishes. A skipped ad
            // leaves it uncalled, so unlocked stays null.
            Scene.ADManager.WatchUnlockExam((_lecture, _section) => unlocked = new[] { _lecture, _section }, 1, 3);
            Assert.Equal(new[] { 1, 3 }, unlocked);
            unlocked = null;
            Advertisement.NextResult = ShowResult.Skipped;
            Scene.ADManager.WatchUnlockExam((_lecture, _section) => unlocked = new[] { _lecture, _section }, 2, 0);
            Assert.Null(unlocked);
        }

        [Fact]
        public void OpeningTheBoardPlaysAnAdOnlyOnceConsentIsGiven()
        {
            Start();
            // Before consent, ads are initialised but WatchAD reports false, Play can't be clicked
            // and no ad is shown.
            Assert.True(Advertisement.isInitialized);
            Assert.False(Field<GDPRData>(Scene.ADManager, "gdpr").WatchAD());
            Assert.False(Scene.Click("Play"));
            Assert.Equal(0, Advertisement.ShownCount);

            Click("Accept");
            Click("Play");
            // After consent, opening the board shows an ad. ADsWatched counts only finished ads,
            // so the skipped second ad raises ShownCount but not ADsWatched. The restart loads 1,
            // and the next finished ad makes 2.
            Assert.Equal(1, Advertisement.ShownCount);
            Assert.Equal(1, Field<GDPRData>(Scene.SaveManager, "gdprData").ADsWatched);
            Click("BoardMenu");
            Advertisement.NextResult = ShowResult.Skipped;
            Click("Play");
            Assert.Equal(2, Advertisement.ShownCount);
            Assert.Equal(1, Field<GDPRData>(Scene.SaveManager, "gdprData").ADsWatched);

            Start();
            Assert.Equal(1, Field<GDPRData>(Scene.SaveManager, "gdprData").ADsWatched);
            Click("Play");
            Assert.Equal(2, Field<GDPRData>(Scene.SaveManager, "gdprData").ADsWatched);
        }

        [Fact]
        public void ShopPagesTurnByTheRulesAndTheMenuButtonComesAfterItsDelay()
        {
            StartAccepted();
            Click("Shop");
            // Next moves through pages 0 to 3 and hides on the last page; Previous hides on the
            // first. Between 0.5 and 1 second after the last turn, ShopMenu appears, and Shops
            // sits within one unit of Slot4 on x.
            Assert.False(Scene.IsActive("ShopPrevious"));
            Click("ShopNext");
            Click("ShopNext");
            Assert.True(Scene.IsActive("ShopNext"));
            Click("ShopNext");
            Assert.Equal(3, Field<int>(Scene.UIShop, "currentShop"));
            Assert.False(Scene.IsActive("ShopNext"));
            Assert.True(Scene.IsActive("ShopPrevious"));
            Scene.Run(0.5f);
            Assert.False(Scene.IsActive("ShopMenu"));
            Scene.Run(0.5f);
            Assert.True(Scene.IsActive("ShopMenu"));
            Assert.InRange(Scene.Find("Shops").transform.position.x - Scene.Find("Slot4").transform.position.x, -1f, 1f);

            Click("ShopPrevious");
            Click("ShopPrevious");
            Click("ShopPrevious");
            Assert.Equal(0, Field<int>(Scene.UIShop, "currentShop"));
            Assert.False(Scene.IsActive("ShopPrevious"));
            Assert.True(Scene.IsActive("ShopNext"));

            RuntimePlatform platform = Application.platform;
            try
            {
                // On Android the last page is 2. The original platform is restored in finally so
                // later tests aren't run as Android.
                Application.platform = RuntimePlatform.Android;
                Click("ShopNext");
                Click("ShopNext");
                Assert.Equal(2, Field<int>(Scene.UIShop, "currentShop"));
                Assert.False(Scene.IsActive("ShopNext"));
                Click("ShopPrevious");
                Assert.True(Scene.IsActive("ShopNext"));
            }
            finally
            {
                Application.platform = platform;
            }

            Click("ShopMenu");
            Assert.True(Scene.IsActive("MainMenu"));
            Assert.False(Scene.IsActive("ShopPanel"));
            Click("Shop");
            // Reopening the shop hides ShopMenu again, so its delay starts over on each visit.
            Assert.False(Scene.IsActive("ShopMenu"));
        }
    }
}
