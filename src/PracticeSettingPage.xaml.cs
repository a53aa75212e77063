/*
 * Lets the user set how many questions to practice and whether they are drawn at random or as a
 * consecutive run from a chosen start number, then opens the practice page modally. One SQLiteDB
 * instance is created with the page. The start handler validates the entries, picks question ids,
 * stores them on that instance and passes it to PracticePage. The picker handler enables the
 * start-number fields only in consecutive mode.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Linq;
using SQLite;


namespace Prep
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PracticeSettingPage : ContentPage
    {
        SQLiteDB TheDBTable;

        public PracticeSettingPage()
        {
            InitializeComponent();

            TheDBTable = new SQLiteDB();


        }


        async void Exit_Click(object sender, EventArgs e)
        {
            await Navigation.PopModalAsync();
        }

        async void StartPractice_Click(object sender, EventArgs e)
        {
            // These defaults never reach a pick: q is replaced by the parsed count or the method
            // returns, and s is parsed before it is used in consecutive mode.
            int q = 50;
            int s = 50;
            int t = 0;
            if (Int32.TryParse (SelectionNumberEDT.Text, out t))
            {
                q = t;
            }
            else
            {
                await DisplayAlert("Error", "The 'Total Question Number' should be an integer.", "Return");
                return;
            }

            IList<int> ids = new List<int>();
            // Index 0 means random, 1 means consecutive; any other index, such as -1 when nothing
            // is selected, leaves ids empty so the check below reports it.
            if (SelectionModePicker.SelectedIndex == 0)
            {
                ids = QuestionClass.RandomPick(1, TheDBTable.TotalQuestionNumber, q);
            }
            else if (SelectionModePicker.SelectedIndex == 1)
            {
                if (Int32.TryParse (FromQuestionNumerEDT.Text, out t))
                {
                    s = t;
                }
                else
                {
                    await DisplayAlert("Error", "The 'From Question Number' should be an integer.", "Return");
                    return;
                }
                if (s <= 0)
                {
                    await DisplayAlert("Error", "The 'From Question Number' should be greater than 0.", "Return");
                    return;
                }
                if (s > TheDBTable.TotalQuestionNumber)
                {
                    string txt = "The 'From Question Number' should be less than the total question number of " + TheDBTable.TotalQuestionNumber + ".";
                    await DisplayAlert("Error", txt, "Return");
                    return;
                }
                // Shortens the run so it ends at the last question; e.g. total 100, start 80,
                // count 50 gives q = 100 + 1 - 80 = 21, covering 80 through 100.
                if ((q + s) > TheDBTable.TotalQuestionNumber)
                {
                    q = TheDBTable.TotalQuestionNumber + 1 - s;
                }
                ids = QuestionClass.ContinuePick(s, q);
            }

            if (ids.Count <= 0)
            {
                await DisplayAlert("Error", "No question is selected for practice.", "Return");
                return;
            }

            // The selection goes on the shared table object, so PracticePage receives it along
            // with the table.
            TheDBTable.SelectedIDs = ids;
            PracticePage TestPage = new PracticePage();
            TestPage.SetupForm(TheDBTable);
            await Navigation.PushModalAsync(TestPage);
        }

        void Picker_Changed(object sender, EventArgs e)
        {
            // The label's state is set first and then copied to the entry, keeping the two in
            // step.
            FromQuestionNumberLBL.IsEnabled = (SelectionModePicker.SelectedIndex == 1);
            FromQuestionNumerEDT.IsEnabled = FromQuestionNumberLBL.IsEnabled;
        }

        void PageAppearing(object sender, EventArgs e)
        {
        }
    }
}
