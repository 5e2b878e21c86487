/*
 * Plays exams end to end through the scene: each test starts the game, clicks buttons by name and
 * lets game time pass, then checks screens, medals, bank counters, saved results and banked time.
 * Helpers read private fields by reflection (RightId for the correct answer, Banked for the saved
 * time), so a test can answer right or wrong on purpose. Start loads a new scene over the same
 * save folder, so checks made after it read what was saved. The static helpers at the end
 * recompute each question independently (arithmetic, comparisons, primes and fractions) to check
 * that the right button holds the right value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using SchoolProject.Example;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

namespace SchoolProject.Tests
{
    public class ExamTests : GameTest
    {
        /// <summary>
        /// The field holds a 0-based index, while the buttons are named Answer1 to Answer3, so
        /// callers add 1. It is read anew on each use, so each click in a loop sees the current
        /// question's answer.
        /// </summary>
        private int RightId { get { return Field<int>(Scene.Find("Question").GetComponent<ExamPart>(), "correctAnswerID"); } }
        /// <summary>
        /// It is read through the current Scene, so after a new Start it reflects the reloaded
        /// save.
        /// </summary>
        private TimeData Banked { get { return Field<TimeData>(Scene.SaveManager, "timeData"); } }

        private void AnswerRight(int _times = 1)
        {
            for (int i = 0; i < _times; i++)
            {
                Click("Answer" + (RightId + 1));
            }
        }

        private void AnswerWrong()
        {
            // Picks Answer2 when the right index is 0 or 2, and Answer1 when it is 1: (0+1)%2+1 =
            // 2, (1+1)%2+1 = 1, (2+1)%2+1 = 2. The wrong click therefore always lands on one of
            // the first two buttons, which stay shown even when Answer3 is hidden for true/false
            // questions.
            Click("Answer" + ((RightId + 1) % 2 + 1));
        }

        // The end screen shows only the given medal's icon (none for null).
        private void AssertEndScreen(string _correct, string _medal)
        {
            Assert.True(Scene.IsActive("EndGame") && !Scene.IsActive("Gameplay"));
            // Joining both texts checks the right count and the total of 5 in one assert, for
            // example "3/5".
            Assert.Equal(_correct + "/5", Scene.TextOf("CorrectAnswers") + "/" + Scene.TextOf("QuestionCount"));
            foreach (string medal in new[] { "Bronze", "Silver", "Gold" })
            {
                Assert.Equal(medal == _medal, Scene.IsActive("Passed" + medal));
            }
        }

        // Answers, bronze, silver and gold.
        private void AssertBank(string _counts)
        {
            // For example, "3 1 0 0" means three answers and one bronze medal banked.
            Assert.Equal(_counts, string.Join(" ", new[] { "Answers", "Bronze", "Silver", "Gold" }.Select(c => Scene.TextOf("Bank" + c))));
        }

        private void BuyTimeAndPlay()
        {
            // A development build is started and no paid answer is set. Later tests still expect 5
            // s banked when Note1 opens, so the 1.1 s passed in the shop spends none of it.
            StartAccepted(true);
            Click("Shop");
            Click("BuyTime");
            Assert.Equal("5s", Scene.TextOf("TimeAvailable"));
            Scene.Run(1.1f);
            Click("ShopMenu");
            Click("Play");
            Click("Note1");
        }

        [Fact]
        public void ANoteStartsItsExamWhichScoresFallsShowsTheMedalAndSavesTheResult()
        {
            StartAccepted();
            Click("Play");
            Click("Note1");

            Assert.True(Scene.IsActive("Gameplay") && !Scene.IsActive("Board"));
            Assert.NotEmpty(Scene.TextOf("QuestionText"));
            Assert.True(Scene.IsActive("Answer1") && Scene.IsActive("Answer2") && Scene.IsActive("Answer3"));
            Assert.Equal("5", Scene.TextOf("TotalQuestions"));

            AnswerRight();
            Assert.Equal("2", Scene.TextOf("QuestionNumber"));
            Assert.Equal("1", Scene.TextOf("CorrectQuestions"));
            AnswerWrong();

            // Nothing banked: the third question falls at the normal pace, in the section's 10 s.
            Scene.Run(9.5f);
            // At 9.5 s, question 3 has not yet reached the bottom and no slowdown applies.
            Assert.Equal(1f, Scene.QuestionScript.SlowDownTime);
            Assert.Equal("3", Scene.TextOf("QuestionNumber"));
            Assert.InRange(Scene.Find("Question").transform.position.y, Scene.Find("Bottom").transform.position.y, Scene.Find("Top").transform.position.y - 1f);
            Assert.Equal(0.6f, Scene.Find("Fill").GetComponent<Image>().fillAmount, 2);
            // One more second passes the 10 s, so question 3 falls unanswered: the number moves to
            // 4 and the right count stays 1.
            Scene.Run(1f);
            Assert.Equal("4", Scene.TextOf("QuestionNumber"));
            Assert.Equal("1", Scene.TextOf("CorrectQuestions"));

            // Two more right answers make 3 of 5, a bronze. Restart is not offered after a medal.
            AnswerRight(2);
            AssertEndScreen("3", "Bronze");
            Assert.False(Scene.IsActive("Restart"));

            // A new scene reads the saved result: note 1 carries its medal, note 2 opens and note
            // 3 stays locked.
            Start();
            Click("Play");
            Assert.True(Scene.IsActive("Note1MedalBronze") && Scene.IsActive("Note2Unlocked") && Scene.IsActive("Note3Locked"));
            Assert.Equal("3", Scene.TextOf("Note1Answers"));
            AssertBank("3 1 0 0");
        }

        [Fact]
        public void BankCountersFollowAnExamsAnswersAndMedalAtOnce()
        {
            StartAccepted();
            Click("Play");
            Click("Note1");
            AnswerRight(3);
            // Quitting with questions left still ends the exam, and the bank shows the 3 answers
            // and the bronze without a new scene.
            Click("Quit");

            AssertEndScreen("3", "Bronze");
            AssertBank("3 1 0 0");
        }

        [Fact]
        public void AMedalBelowTheSectionsPassPercentageIsNotRecorded()
        {
            StartAccepted();
            SectionScr first = Scene.Curriculum.Lectures[0].Sections[0];
            // The field is set through reflection to 80, above the 60 % that 3 of 5 right gives,
            // so the bronze shows but is neither recorded nor banked.
            Scene.SerializedField(first, "passPercentage").SetValue(first, 80f);
            Click("Play");
            Click("Note1");
            AnswerRight(3);
            Click("Quit");

            AssertEndScreen("3", "Bronze");
            Click("ExamBoard");
            Assert.True(Scene.IsActive("Note1Unlocked") && Scene.IsActive("Note2Locked"));
            AssertBank("0 0 0 0");
        }

        [Fact]
        public void AComparisonWithItsOwnRangeDrawsBothSidesFromIt()
        {
            StartAccepted(true);
            // Sections[3] is the fourth section, the one Note4 opens.
            ComparisonScr comparison = (ComparisonScr)Scene.Curriculum.Lectures[0].Sections[3].Assignments[0];
            comparison.OverrideArithmeticRandomMixMax = true;
            comparison.RandomMin = 20;
            comparison.RandomMax = 30;
            Click("Play");
            Click("Note4");

            // Every run of digits in the question must fall in 20 to 29; the maximum of 30 is
            // never drawn.
            Assert.All(Regex.Matches(Scene.TextOf("QuestionText"), @"\d+"), number => Assert.InRange(int.Parse(number.Value), 20, 29));
        }

        [Fact]
        public void QuittingWithTooManyMissesEarnsNothingAndOffersARestart()
        {
            StartAccepted();
            Click("Play");
            Click("Note1");
            AnswerRight();
            // One right answer of five earns no medal.
            Click("Quit");

            AssertEndScreen("1", null);
            Assert.True(Scene.IsActive("Restart") && !Scene.IsActive("ChallengeExplanation"));

            // Restart starts the same exam again at question 1.
            Click("Restart");
            Assert.True(Scene.IsActive("Gameplay"));
            Assert.Equal("1", Scene.TextOf("QuestionNumber"));
            Click("Quit");
            Click("ExamBoard");
            Assert.True(Scene.IsActive("Note1Unlocked") && Scene.IsActive("Note2Locked"));
            // Nothing was saved: note 2 stays locked and note 1 shows 0 answers.
            Assert.Equal("0", Scene.TextOf("Note1Answers"));

            Start();
            AssertBank("0 0 0 0");
        }

        [Fact]
        public void TheChallengeIsPlayableAndReplayedForMoreAnswers()
        {
            StartAccepted();
            Click("Play");
            Click("Note5");
            AnswerRight(5);

            AssertEndScreen("5", "Gold");
            // A challenge offers Restart and its explanation even after a gold.
            Assert.True(Scene.IsActive("Restart") && Scene.IsActive("ChallengeExplanation"));

            Click("Restart");
            Assert.True(Scene.IsActive("Gameplay"));
            // One wrong answer then four right gives 4 of 5, a silver.
            AnswerWrong();
            AnswerRight(4);
            AssertEndScreen("4", "Silver");

            Start();
            Click("Play");
            // The best answer count stays; both plays went into the bank; no section opened.
            Assert.Equal("5", Scene.TextOf("Note5Answers"));
            // 9 is the 5 + 4 answers of both plays; one silver and one gold were banked.
            AssertBank("9 0 1 1");
            Assert.True(Scene.IsActive("Note2Locked"));

            // Five plays of the challenge count it once, so its lecture is not passed by them.
            for (int play = 0; play < 3; play++)
            {
                // The first play opens Note5 from the board; later plays use Restart on the end
                // screen, making five challenge wins in all.
                Click(play == 0 ? "Note5" : "Restart");
                AnswerRight(5);
            }
            Assert.False(Scene.SaveManager.IsLecturePassed(0, 0));
        }

        [Fact]
        public void EveryQuestionKindShowsItsRightAnswerAmongTheButtons()
        {
            StartAccepted(true);
            Click("Shop");
            // The paid answer covers only this one purchase. The test then waits 1.1 s before
            // leaving the shop.
            Store.NextPaid = true;
            Click("BuyLevelPack");
            Wait(1.1f);
            Click("ShopMenu");
            Click("Play");
            // Three lecture pages of five notes each are played, with all five questions of every
            // exam checked.
            for (int page = 1; page <= 3; page++)
            {
                Assert.Equal(page.ToString(), Scene.TextOf("Lecture"));
                for (int note = 1; note <= 5; note++)
                {
                    Click("Note" + note);
                    for (int question = 0; question < 5; question++)
                    {
                        string text = Scene.TextOf("QuestionText");
                        string right = Scene.TextOf("Answer" + (RightId + 1));
                        Assert.True(text.Length > 0 && right.Length > 0 && Scene.IsActive("Answer" + (RightId + 1)));
                        // Comparison and composite with an equation answer true or false; a
                        // challenge (note 5) draws from its lecture's kinds.
                        int kind = page * 10 + note;
                        // These two kinds answer true or false, so Answer3 must be hidden for them
                        // and shown for the other first four notes. For example, page 1 note 4
                        // gives 14 and page 3 note 2 gives 32.
                        if (note < 5)
                        {
                            Assert.Equal(kind != 14 && kind != 32, Scene.IsActive("Answer3"));
                        }
                        switch (kind)
                        {
                            case 11:
                                // Strips " = ?" and evaluates the rest, so "2 + 3 × 4 = ?" needs
                                // the right button to read 14.
                                Assert.Equal(Evaluate(text.Replace(" = ?", string.Empty)).ToString(), right);
                                break;
                            case 14:
                                Assert.Equal(Compare(text) ? "True" : "False", right);
                                break;
                            case 31:
                                for (int i = 0; i < 3; i++)
                                {
                                    // Only the right button may hold a prime.
                                    Assert.Equal(i == RightId, IsPrime(long.Parse(Scene.TextOf("Answer" + (i + 1)))));
                                }
                                break;
                            case 32:
                                // The first line of the text holds the expression; the right
                                // answer is True when its value is not prime.
                                Assert.Equal(IsPrime(Evaluate(text.Split('\n')[0])) ? "False" : "True", right);
                                break;
                        }
                        AnswerRight();
                    }
                    AssertEndScreen("5", "Gold");
                    Click("ExamBoard");
                }
                if (page < 3)
                {
                    // Pages 1 and 2 move on; page 3 is the last.
                    Click("PageNext");
                }
            }
        }

        [Fact]
        public void PassedSectionsGradeTheLectureAndTheLastOneOpensTheNextLecture()
        {
            StartAccepted();
            Click("Play");
            for (int note = 1; note <= 4; note++)
            {
                Click("Note" + note);
                // Note 2 gets one wrong then four right, 80 %; the other notes get 5 of 5.
                if (note == 2)
                {
                    AnswerWrong();
                }
                AnswerRight(note == 2 ? 4 : 5);
                Click("ExamBoard");
            }
            // After the lecture's fourth section, the next page shows its first note open and the
            // second locked.
            Click("PageNext");
            Assert.True(Scene.IsActive("Note1Unlocked") && Scene.IsActive("Note2Locked"));

            Start();
            // 100 % gives 5 and 80 % gives 3; the lecture's GPA is the mean of its sections'.
            Assert.Equal(new[] { 5, 3, 5, 5 }, new[] { 0, 1, 2, 3 }.Select(section => Scene.SaveManager.GetSectionGrade(0, section, 0)));
            // (5 + 3 + 5 + 5) / 4 = 18 / 4 = 4.5.
            Assert.Equal(4.5f, Scene.SaveManager.GetLectureGPA(0, 0));
        }

        [Fact]
        public void GraderGradesByThresholdsAndAListByItsMean()
        {
            // Each threshold is met exactly at 100, 90 and 80. Just below, 99.9 drops to 4, 89.9
            // to 3 and 79.9 straight to 1, so no grade 2 appears.
            float[] percentages = { 100f, 99.9f, 90f, 89.9f, 80f, 79.9f, 0f };
            Assert.Equal(new[] { 5f, 4f, 4f, 3f, 3f, 1f, 1f }, percentages.Select(Grader.GetGrade));
            // A list is graded by its mean: 100, 90 and 80 by 90.
            Assert.Equal(new[] { 5f, 4f, 1f }, new[] { new List<int> { 100, 100 }, new List<int> { 100, 90, 80 }, new List<int> { 80, 79 } }.Select(Grader.GetGPA));
        }

        [Fact]
        public void BankedTimeSlowsTheQuestionRunsDownAndTheRestIsSavedAfterTheExam()
        {
            BuyTimeAndPlay();
            // After 3 s in the exam, the question falls at half speed and about 2 of the 5 banked
            // seconds remain.
            Scene.Run(3f);
            Assert.Equal(2f, Scene.QuestionScript.SlowDownTime);
            Assert.InRange(Banked.TimeAvailable, 1.8f, 2.2f);

            // 5 s slowed cover a quarter of the way, 6 s more at the normal pace 0.6.
            Scene.Run(8f);
            // The two runs total 11 s: 5 s slowed plus 6 s at normal pace. That covers 0.25 + 0.6
            // = 0.85 of the way, so question 1 is still up while the bank is empty and the pace is
            // back to 1.
            Assert.Equal("1", Scene.TextOf("QuestionNumber"));
            Assert.Equal(1f, Scene.QuestionScript.SlowDownTime);
            Assert.Equal(0f, Banked.TimeAvailable);

            AnswerRight(5);
            AssertEndScreen("5", "Gold");
            // A new development-build scene reads the save, and nothing banked remains.
            Start(true);
            Assert.Equal(0f, Banked.TimeAvailable);
            Assert.Equal("0s", Scene.TextOf("TimeAvailable"));
        }

        [Fact]
        public void TimeSpentInAnExamWithoutAMedalIsSavedToo()
        {
            BuyTimeAndPlay();
            // 2 of the 5 s are spent before quitting with no right answer, leaving about 3 s.
            Scene.Run(2f);
            Click("Quit");
            AssertEndScreen("0", null);
            float left = Banked.TimeAvailable;
            Assert.InRange(left, 2.8f, 3.2f);

            Start(true);
            // The reloaded value must match the one left at quitting to three decimals.
            Assert.Equal(left, Banked.TimeAvailable, 3);
        }

        [Fact]
        public void AFractionQuestionShowsItsValueOnlyOnTheRightButton()
        {
            StartAccepted(true);
            Click("Play");
            Click("Note3");
            // 100 exams of 5 questions sample many random fractions. Each question is answered
            // wrong to move on, and the exam, ending with no medal, offers Restart.
            for (int exam = 0; exam < 100; exam++)
            {
                for (int question = 0; question < 5; question++)
                {
                    // "3/4 + n = ?"
                    double value = 0.75 + int.Parse(Scene.TextOf("QuestionText").Split(' ')[2]);
                    for (int i = 0; i < 3; i++)
                    {
                        string answer = Scene.TextOf("Answer" + (i + 1));
                        // == binds left to right, so (i == RightId) must equal whether the
                        // button's value lies within 1e-9 of the question's value; only the right
                        // button may hold it.
                        Assert.True(i == RightId == (System.Math.Abs(Value(answer) - value) < 1e-9), Scene.TextOf("QuestionText") + ": " + answer);
                    }
                    AnswerWrong();
                }
                Click("Restart");
            }
        }

        // "a", "p/q" or "a p/q"
        private static double Value(string _text)
        {
            string[] parts = _text.Split(' ');
            string[] fraction = parts[parts.Length - 1].Split('/');
            double value = double.Parse(fraction[0]) / (fraction.Length == 2 ? double.Parse(fraction[1]) : 1);
            // For a mixed number, the fraction takes the whole part's sign: "-1 1/2" gives -1 -
            // 0.5 = -1.5, and "2 1/3" gives 2.333….
            return parts.Length == 1 ? value : double.Parse(parts[0]) + (parts[0].StartsWith("-") ? -value : value);
        }

        // Whole numbers joined by " + ", " - " and " × ", products first.
        private static long Evaluate(string _expression)
        {
            string[] tokens = _expression.Split(' ');
            long sum = 0, term = long.Parse(tokens[0]), sign = 1;
            // Tokens alternate number and operator. A × multiplies into the current term; a + or -
            // adds the finished term, with its sign, to the sum and starts a new term.
            for (int i = 1; i < tokens.Length; i += 2)
            {
                long value = long.Parse(tokens[i + 1]);
                if (tokens[i] == "×")
                {
                    term *= value;
                    continue;
                }
                (sum, sign, term) = (sum + sign * term, tokens[i] == "+" ? 1 : -1, value);
            }
            return sum + sign * term;
        }

        /// <summary>
        /// Splits at the first token holding &lt; or &gt; or equal to =, evaluates both sides, and
        /// returns whether the sign holds. For equal sides, only a sign ending in = holds, so "3 +
        /// 4 &gt;= 7" is true and "7 &gt; 7" is false.
        /// </summary>
        private static bool Compare(string _question)
        {
            string[] tokens = _question.Split(' ');
            int at = Array.FindIndex(tokens, t => t.Contains('<') || t.Contains('>') || t == "=");
            long a = Evaluate(string.Join(" ", tokens, 0, at));
            long b = Evaluate(string.Join(" ", tokens, at + 1, tokens.Length - at - 1));
            string sign = tokens[at];
            return a < b ? sign.Contains('<') : a > b ? sign.Contains('>') : sign.EndsWith("=");
        }

        /// <summary>
        /// Uses trial division up to the square root, so for 9 the loop stops at i = 3. Numbers 0,
        /// 1 and below are not prime, since the last line requires a value above 1.
        /// </summary>
        private static bool IsPrime(long _number)
        {
            for (long i = 2; i * i <= _number; i++)
            {
                if (_number % i == 0)
                {
                    return false;
                }
            }
            return _number > 1;
        }
    }
}
