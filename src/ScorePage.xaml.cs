using System;				// for EventArgs
using Xamarin.Forms;		// for Xamarin Page, etc.
using Xamarin.Forms.Xaml;



namespace Prep
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ScorePage : ContentPage
    {
        private PracticePage ThePracticePage;



        public ScorePage()
        {
            InitializeComponent();
        }



        /*
         * SetupForm
         * void
         * 
         * This is called by PracticePage to setup the content of
         * this form.  It also records the calling form so it can
         * be asked to start reviewing.
         * 
         */
        public void SetupForm (
            PracticePage   TmpThePracticePage,
            int            TotalQuestionNumber,
            string         TotalTimeSpent,
            int            AnsweredQuestionNumber,
            int            CorrectAnswerNumber,
            int            TotalScore)
        {
            ThePracticePage = TmpThePracticePage;               // save the calling form

            // push the scores to the form
            TotalQuastionLBL.Text    = TotalQuestionNumber.ToString();
            // The time arrives already formatted and is shown unchanged.
            TotalTimeSpentLBL.Text   = TotalTimeSpent;
            AnsweredQuestionLBL.Text = AnsweredQuestionNumber.ToString();
            CorrectAnswersLBL.Text   = CorrectAnswerNumber.ToString();
            // The caller computes the percentage; it is shown without a % sign because the heading
            // label already carries it.
            TotalScoreLBL.Text       = TotalScore.ToString();
        }



        /*
         * ReturnBTN_Clicked
         * void
         *
         * This is called when the user clicks the return button.  It
         * closes this modal form and returns to the calling form.
         *
         */
        private async void ReturnBTN_Clicked (object sender, EventArgs e)
        {
            // This page must have been pushed modally.
            await Navigation.PopModalAsync ();
        }



        // called when the Review button is clicked
        private async void ReviewBTN_Clicked(object sender, EventArgs e)
        {
            // ThePracticePage is set only by SetupForm, so that must run before Review is tapped.
            // The practice page is told to start reviewing before this modal closes.
            ThePracticePage.GoReviewing ();
            await Navigation.PopModalAsync ();
        }
    }
}
