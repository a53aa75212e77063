/*
 * Tests how the settings page turns the mode picker and the two entries into a set of questions,
 * comparing the chosen IDs with the question count read from the database. It also checks that
 * each bad input raises an alert and leaves the settings page on top.
 */
using System.Linq;
using Xunit;

namespace Prep.Tests
{
    public class PracticeSettingPageTests
    {
        readonly Drive App = new Drive();
        readonly int Total = new SQLiteDB().TotalQuestionNumber;

        // Every test starts on the settings page.
        public PracticeSettingPageTests()
        {
            App.Do("tap Start Practice");
        }

        int[] ShownIDs()
        {
            return ((PracticePage)App.ThePhone.Top).SelectedQuestions.Select(q => q.ID).ToArray();
        }

        [Fact]
        public void RandomSelectionPicksDistinctQuestions()
        {
            App.Do("type SelectionNumberEDT 3");
            Assert.Contains("[PracticePage]", App.Do("tap Start Practice"));
            var IDs = ShownIDs();
            Assert.Equal(3, IDs.Distinct().Count());
            // IDs run from 1 to Total, as SQLiteDBTests checks.
            Assert.All(IDs, id => Assert.InRange(id, 1, Total));

            App.Do("tap ReturnBTN");
            App.Do("type SelectionNumberEDT " + (Total + 1));
            App.Do("tap Start Practice");
            // Asking for more questions than Total gives every question once, in ID order, rather
            // than an alert.
            Assert.Equal(Enumerable.Range(1, Total), ShownIDs());
        }

        [Fact]
        public void ContinuousSelectionStopsAtTheLastQuestion()
        {
            App.Do("pick SelectionModePicker 1");
            App.Do("type FromQuestionNumerEDT " + (Total - 1));
            App.Do("type SelectionNumberEDT 5");
            App.Do("tap Start Practice");
            // Starting one before the last question and asking for five yields only the last two.
            Assert.Equal(new[] { Total - 1, Total }, ShownIDs());
        }

        [Fact]
        public void ErrorsAlertAndKeepThePage()
        {
            void Alerts(string Line, string Message)
            {
                App.Do(Line);
                // The alert prints before the page, which shows that the settings page is still on
                // top after Start Practice.
                Assert.Contains("ALERT Error: " + Message + "\n[PracticeSettingPage]\n", App.Do("tap Start Practice"));
            }
            Alerts("type SelectionNumberEDT", "The 'Total Question Number' should be an integer.");
            Alerts("type SelectionNumberEDT 0", "No question is selected for practice.");
            App.Do("type SelectionNumberEDT 5");
            App.Do("pick SelectionModePicker 1");
            Alerts("type FromQuestionNumerEDT x", "The 'From Question Number' should be an integer.");
            Alerts("type FromQuestionNumerEDT 0", "The 'From Question Number' should be greater than 0.");
            Alerts("type FromQuestionNumerEDT " + (Total + 1),
                "The 'From Question Number' should be less than the total question number of " + Total + ".");
            // Close goes back to the main page without an alert.
            Assert.StartsWith("> tap Close\n[MainPage]\n", App.Do("tap Close"));

            var Saved = SQLiteDB.DBFileName;
            // With a name that has no file behind it, even a valid count selects nothing; the
            // finally restores the name, as DBFileName is static and shared by every test.
            SQLiteDB.DBFileName = "Missing.sqlite";
            try
            {
                App.Do("tap Start Practice");
                Alerts("type SelectionNumberEDT 5", "No question is selected for practice.");
            }
            finally
            {
                SQLiteDB.DBFileName = Saved;
            }
        }
    }
}
