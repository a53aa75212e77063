/*
 * Tests the practice page on the first three questions, picked in a row on the settings page:
 * answer highlighting, moving between questions, zoom, the clock, the score page and review. Each
 * test gets a fresh Drive from the constructor and reads questions back from the page's
 * SelectedQuestions, so expectations follow whatever the database holds.
 */
using System.Threading;
using Xunit;

namespace Prep.Tests
{
    public class PracticePageTests
    {
        readonly Drive App = new Drive();
        readonly PracticePage Page;

        // Practice on the first three questions, in a row.
        public PracticePageTests()
        {
            App.Do("tap Start Practice");
            App.Do("pick SelectionModePicker 1");
            App.Do("type SelectionNumberEDT 3");
            // This Start Practice is the settings page's button; the earlier one was the main
            // page's.
            App.Do("tap Start Practice");
            Page = (PracticePage)App.ThePhone.Top;
        }

        QuestionClass Question(int Index)
        {
            return Page.SelectedQuestions[Index];
        }

        string Tap(int Answer)
        {
            // Answer buttons are found by their text, a letter and a dot, so 2 sends tap B.
            return App.Do("tap " + QuestionClass.AnswerInt2Letter(Answer) + ".");
        }

        [Fact]
        public void AnswersMoveAndZoom()
        {
            // A chosen answer's label prints on a LightGray background, and the choice is stored
            // on the question as its Answer.
            Assert.Contains("  Label (16 on LightGray) " + Question(0).Answer_2 + "\n", Tap(2));
            Assert.Equal(2, Question(0).Answer);

            var Second = App.Do("tap >>");
            Assert.Contains("  Label (16) " + Question(1).Question + "\n", Second);
            Assert.DoesNotContain("LightGray", Second);
            Assert.Contains("  Button <<\n", Second);
            Assert.Contains("  Button >> (disabled)\n", App.Do("tap >>"));

            App.Do("tap <<");
            var First = App.Do("tap <<");
            Assert.Contains("  Label (16 on LightGray) " + Question(0).Answer_2 + "\n", First);
            Assert.Contains("  Button << (disabled)\n", First);

            Assert.Contains("  Label (17) " + Question(0).Question + "\n", App.Do("tap ZoomInBTN"));
            // An empty command acts on nothing and only reprints the page, here showing the answer
            // label zoomed to 17 as well.
            Assert.Contains("  Label (17 on LightGray) " + Question(0).Answer_2 + "\n", App.Do(""));
            Assert.Contains("  Label (16) " + Question(0).Question + "\n", App.Do("tap ZoomOutBTN"));
            Assert.Contains("[PracticeSettingPage]", App.Do("tap ReturnBTN"));
        }

        string Clock()
        {
            var Shown = App.Do("");
            // Finds the newline that ends the PauseBTN line, then skips it plus the indent and
            // Label (16) prefix, so the clock must be the next printed view and a 16-point label;
            // for example, a next line of "  Label (16) 5s" gives 5s.
            var Start = Shown.IndexOf("\n", Shown.IndexOf("Button PauseBTN")) + "\n  Label (16) ".Length;
            return Shown.Substring(Start, Shown.IndexOf("\n", Start) - Start);
        }

        [Fact]
        public void ClockTicksAndPauses()
        {
            // A quick pause and resume keeps one clock.
            App.Do("tap PauseBTN");
            App.Do("tap PauseBTN");
            Thread.Sleep(6000);
            Assert.Equal("5s", Clock());

            // Paused, it stops at its next tick.
            Assert.Contains("PauseBTN [Play10by16.png]", App.Do("tap PauseBTN"));
            Thread.Sleep(10000);
            Assert.Equal("10s", Clock());
        }

        [Fact]
        public void ScoreCountsAnsweredAndCorrect()
        {
            Tap(Question(0).Correct_Answer);
            App.Do("tap >>");
            // For a correct answer from 1 to 5, this always gives another letter: 5 becomes 1, 2
            // becomes 3.
            Tap(Question(1).Correct_Answer % 5 + 1);
            // One correct out of three questions gives 33, so an unanswered question counts as not
            // correct.
            Assert.Contains("[ScorePage]\n  Label (22) Practice Scores\n  Button ReturnBTN [Return24by18.png]\n"
                + "  Label (18) Total Questions:\n  Label (18) 3\n  Label (18) Total Time Spent:\n  Label (18) 0s\n"
                + "  Label (18) Answered Questions:\n  Label (18) 2\n  Label (18) Correct Answers:\n  Label (18) 1\n"
                + "  Label (18) Total Score (%):\n  Label (18) 33\n", App.Do("tap Get Score"));
            Assert.Contains("[PracticePage]", App.Do("tap ReturnBTN"));
        }

        [Fact]
        public void ReviewStartsFromTheFirstQuestion()
        {
            Tap(4);
            App.Do("tap >>");
            App.Do("tap Get Score");
            var Review = App.Do("tap Review");
            Assert.Contains("  Label (16) " + Question(0).Question + "\n", Review);
            // Review opens on the first question with its chosen D still highlighted, and disables
            // the answer, pause and score buttons.
            Assert.Contains("  Label (16 on LightGray) " + Question(0).Answer_4 + "\n", Review);
            Assert.Contains("  Label (16) The Correct answer is: " + QuestionClass.AnswerInt2Letter(Question(0).Correct_Answer)
                + "\n  Label (16) " + Question(0).Note + "\n  Button << (disabled)\n  Button Get Score (disabled)\n  Button >>\n", Review);
            Assert.Contains("  Button PauseBTN [Pause10by16.png] (disabled)\n", Review);
            for (var Answer = 1; Answer <= 5; Answer++)
            {
                Assert.Contains("  Button " + QuestionClass.AnswerInt2Letter(Answer) + ". (disabled)\n", Review);
            }
            Assert.Contains("  Label (16) " + Question(1).Question + "\n", App.Do("tap >>"));
        }
    }
}
