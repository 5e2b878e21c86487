/*
 * Drives the menu scene through the GameTest helpers. StartAccepted starts the game with consent
 * already given, Click presses a named object, and Scene reports which objects are active and what
 * text they show. Start runs the game again, so checks made after it show what was saved. The
 * tests cover the privacy links, panel navigation, board paging, settings persistence, the
 * animated background and building assignments from the current language.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SchoolProject.Languages;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace SchoolProject.Tests
{
    public class MenuTests : GameTest
    {
        [Fact]
        public void PrivacyPageOpensClosesAndOpensThePolicyLinks()
        {
            StartAccepted();
            Click("Privacy");
            Assert.True(Scene.IsActive("ClosePrivacy"));
            Assert.False(Scene.IsActive("Accept"));

            // The policy links are detected by sending Console.Out into a StringWriter and
            // searching what the three clicks write. The finally block restores the original
            // writer, so a throwing click doesn't leave later output captured in this buffer.
            TextWriter output = Console.Out;
            StringWriter opened = new StringWriter();
            Console.SetOut(opened);
            try
            {
                Click("Cookies");
                Click("Terms");
                Click("OptOut");
            }
            finally
            {
                Console.SetOut(output);
            }
            Assert.Contains("cookie-policy", opened.ToString());
            Assert.Contains("terms-and-conditions", opened.ToString());
            Assert.Contains("legal/gdpr", opened.ToString());

            Click("ClosePrivacy");
            Assert.False(Scene.IsActive("PrivacyPanel"));
            Assert.True(Scene.IsActive("MainMenu"));
        }

        [Fact]
        public void MainMenuOpensAndClosesItsPanelsAndExits()
        {
            StartAccepted();
            // Each row names the button that opens a panel, the object that must then be active,
            // and the button that closes it. Play and BoardMenu open and leave the board, so the
            // board is checked the same way as a panel.
            string[][] panels =
            {
                new[] { "Settings", "SettingsPanel", "SettingsClose" },
                new[] { "Credits", "CreditsPanel", "CreditsClose" },
                new[] { "Themes", "ThemesPanel", "ThemesClose" },
                new[] { "Play", "Board", "BoardMenu" },
            };
            foreach (string[] panel in panels)
            {
                Click(panel[0]);
                // The panel name is passed as the assertion message, so a failure shows which row
                // broke.
                Assert.True(Scene.IsActive(panel[1]), panel[1]);
                Assert.False(Scene.IsActive("MainMenu"));
                Click(panel[2]);
                Assert.False(Scene.IsActive(panel[1]), panel[1]);
                Assert.True(Scene.IsActive("MainMenu"));
            }

            // Exit is verified through Application.isQuitting rather than by the process ending.
            Click("Exit");
            Assert.True(Application.isQuitting);
        }

        [Fact]
        public void BoardShowsTheFirstLectureAndTurnsItsPages()
        {
            StartAccepted();
            Click("Play");

            // A fresh board shows lecture 1 with only note 1 unlocked. Notes 2 to 5 are locked
            // with 0 answers, and the first page has no back button.
            Assert.Equal("1", Scene.TextOf("Lecture"));
            Assert.True(Scene.IsActive("Note1Unlocked"));
            for (int i = 2; i <= 5; i++)
            {
                Assert.True(Scene.IsActive("Note" + i + "Locked"));
                Assert.Equal("0", Scene.TextOf("Note" + i + "Answers"));
            }
            Assert.False(Scene.IsActive("PageBack"));

            Click("PageNext");
            Assert.Equal("2", Scene.TextOf("Lecture"));
            // On lecture 2, note 1 is locked again, so the unlocked state belongs to the lecture
            // shown and not to the note slot.
            Assert.True(Scene.IsActive("Note1Locked"));
            Assert.True(Scene.IsActive("PageBack"));

            Click("PageBack");
            Assert.Equal("1", Scene.TextOf("Lecture"));
            Assert.True(Scene.IsActive("Note1Unlocked"));
        }

        [Fact]
        public void SettingsChangeLanguageAndMusicAndKeepThemOnlyOnceClosed()
        {
            StartAccepted();
            Click("Settings");
            // Language and music apply at once while the panel is open: the label reads Croatian
            // and the volume is 0. Restarting without pressing SettingsClose brings back English
            // and full volume, so nothing was saved.
            Click("Croatian");
            Click("Music");

            Assert.Equal("Glazba", Scene.TextOf("MusicLabel"));
            Assert.Equal(0f, AudioListener.volume);

            Start();
            Assert.Equal("Math practice", Scene.TextOf("Title"));
            Assert.Equal(1f, AudioListener.volume);

            Click("Settings");
            Click("Spanish");
            Click("Music");
            // Closing the panel is what keeps the choice. After the restart, the Spanish language,
            // the zero volume and the unticked Music toggle all come back.
            Click("SettingsClose");
            Assert.Equal("Práctica de matemáticas", Scene.TextOf("Title"));

            Start();
            Assert.Equal("Práctica de matemáticas", Scene.TextOf("Title"));
            Assert.Equal(LanguageInput.Spanish, LanguageManager.GetLanguage());
            Assert.Equal(0f, AudioListener.volume);
            Assert.False(Scene.Find("Music").GetComponent<Toggle>().isOn);
        }

        [Fact]
        public void BackgroundFunctionsFloatFadeAndChange()
        {
            StartAccepted();
            Transform container = Scene.Find("FunctionsContainer").transform;
            // Each of the three to five function objects gets its own sets. Because a set keeps
            // only distinct values, its size counts how many different states were seen.
            Assert.InRange(container.childCount, 3, 5);
            HashSet<Vector2>[] positions = new HashSet<Vector2>[container.childCount];
            HashSet<string>[] texts = new HashSet<string>[container.childCount];
            HashSet<float>[] alphas = new HashSet<float>[container.childCount];
            for (int i = 0; i < container.childCount; i++)
            {
                positions[i] = new HashSet<Vector2>();
                texts[i] = new HashSet<string>();
                alphas[i] = new HashSet<float>();
            }

            // Samples are taken once a second for 20 seconds. More than three distinct positions
            // and alphas per function show that it floats and fades. Texts only need to change for
            // at least one function.
            for (int second = 0; second < 20; second++)
            {
                Wait(1f);
                for (int i = 0; i < container.childCount; i++)
                {
                    texts[i].Add(container.GetChild(i).GetChild(0).GetComponent<Text>().text);
                    alphas[i].Add(container.GetChild(i).GetComponent<CanvasGroup>().alpha);
                    positions[i].Add(container.GetChild(i).localPosition);
                }
            }

            for (int i = 0; i < container.childCount; i++)
            {
                Assert.True(positions[i].Count > 3, "function " + i + " floats");
                Assert.True(alphas[i].Count > 3, "function " + i + " fades");
            }
            Assert.Contains(texts, seen => seen.Count > 1);
        }

        [Fact]
        public void TextSectionBuildsItsAssignmentsFromTheCurrentLanguage()
        {
            // The assignment and section are built in memory with English and Croatian
            // translations. The assignment has no question of its own, so with OverrideQuestions
            // on, the question comes from the section's translation.
            AssignmentScr assignment = new AssignmentScr { CorrectAnswerID = 2 };
            assignment.Translations.Add(new TranslationAssignment(LanguageInput.English) { AnswerA = "one", AnswerB = "two", AnswerC = "three" });
            assignment.Translations.Add(new TranslationAssignment(LanguageInput.Croatian) { AnswerA = "jedan", AnswerB = "dva", AnswerC = "tri" });
            SectionTextScr section = new SectionTextScr { OverrideQuestions = true, Assignments = new List<UnityEngine.Object> { assignment } };
            section.Translations.Add(new TranslationSection(LanguageInput.English) { Question = "Which is three?" });
            section.Translations.Add(new TranslationSection(LanguageInput.Croatian) { Question = "Koji je tri?" });

            // GetAssignments reads the language at the moment it is called. The assignment built
            // under Croatian keeps its Croatian text after switching back, while GetAssignment(0)
            // called afterwards returns English answers.
            LanguageManager.SetLanguage(LanguageInput.Croatian);
            Assignment built = section.GetAssignments()[0];
            LanguageManager.SetLanguage(LanguageInput.English);

            Assert.Equal("Koji je tri?", built.Question);
            Assert.Equal(new[] { "jedan", "dva", "tri" }, built.Answers);
            // CorrectAnswerID 2 passes through unchanged as CorrectAnswerId.
            Assert.Equal(2, built.CorrectAnswerId);
            Assert.Equal("one", section.GetAssignment(0).Answers[0]);

            // Looping repeats the authored assignments up to the loop count.
            section.LoopAssignment = true;
            // With one authored assignment and a loop count of 3, the list holds three entries.
            section.LoopAssignmentCount = 3;
            Assert.Equal(3, section.GetAssignments().Count);
        }
    }
}
