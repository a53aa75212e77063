/*
 * Runs a timed multiple-choice practice session over questions loaded from the database, then
 * offers a read-only review. SetupForm loads the questions, shows the first one and starts a
 * repeating timer whose callback adds up elapsed time until KeepTimeGoing turns false. Picking
 * option 1 to 5 highlights it and writes the choice into the current question, so each question
 * keeps its answer as the user moves with Previous and Next. The score button counts answered and
 * correct questions and hands the totals to a ScorePage. GoReviewing stops the clock, shows the
 * correct answer and locks the answer buttons.
 */
using System;
using System.Collections.ObjectModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace Prep
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PracticePage : ContentPage
    {
        SQLiteDB TheDBTable;
        public ObservableCollection<QuestionClass> SelectedQuestions { get; set; }
        public int CurrentIndex { get; set; }

        /// <summary>
        /// Total counted seconds; it grows by IntervalSeconds on each tick, so the shown time moves
        /// in 5-second steps.
        /// </summary>
        int ElapseSeconds;
        /// <summary>
        /// Read by the timer callback on each tick: false makes it return false, which ends that
        /// Device.StartTimer loop.
        /// </summary>
        bool KeepTimeGoing;
        /// <summary>
        /// Set by the callback when it ends the timer loop, so a resume knows whether a new timer
        /// must be started.
        /// </summary>
        bool TimerStopped;
        public bool ReviewMode;

        /// <summary>
        /// Unselected and selected option backgrounds; AnwserQuestion switches options between
        /// them.
        /// </summary>
        Color NoColor = Color.White;
        Color SelectionColor = Color.LightGray;
        int IntervalSeconds = 5;

        public PracticePage()
        {
            InitializeComponent();

            // ViewModel initialization
            BindingContext = new QuestionViewModel();
        }

        /// <summary>
        /// SelectedIDs must yield at least one question, since element 0 is read straight away.
        /// </summary>
        public void SetupForm(SQLiteDB TmpTheDBTable)
        {
            TheDBTable = TmpTheDBTable;

            SelectedQuestions = TheDBTable.GetQuestions(TheDBTable.SelectedIDs);

            CurrentIndex = 0;
            (BindingContext as QuestionViewModel).Reset(SelectedQuestions[CurrentIndex]);
            CorrectAnswerLBL.Text = "The Correct answer is: " + QuestionClass.AnswerInt2Letter(SelectedQuestions[CurrentIndex].Correct_Answer);

            // Must be true before the timer starts, or the first tick would return false and end
            // the clock.
            KeepTimeGoing = true;

            ReviewMode = false;
            NoteSeparationLine.IsVisible = ReviewMode;
            CorrectAnswerLBL.IsVisible = ReviewMode;
            NoteLBL.IsVisible = ReviewMode;

            // With a single question both navigation buttons start disabled.
            PreviousBTN.IsEnabled = CurrentIndex == 0 ? false : true;
            NextBTN.IsEnabled = CurrentIndex == (SelectedQuestions.Count - 1) ? false : true;

            // Timer for elapsing time
            Device.StartTimer(TimeSpan.FromSeconds(IntervalSeconds), UpdateElapseTime);

        }

        //==============================================================================

        bool UpdateElapseTime()
        {
            ElapseSeconds += IntervalSeconds;

            // Splits the total into hours, minutes and seconds, dropping parts that fall below
            // their unit: 3725 gives 1h, leaving 125, which gives 2m, leaving 5s, shown as "1h 2m
            // 5s"; 3600 gives "1h 0s" because the minutes step is skipped.
            int hours, minutes;
            int tmpElapseSeconds = ElapseSeconds;
            string stringElapseTime = "";

            if (tmpElapseSeconds >= 3600)
            {
                hours = tmpElapseSeconds / 3600;
                tmpElapseSeconds -= hours * 3600;
                stringElapseTime = stringElapseTime + hours.ToString() + "h" + " ";
            }
            if (tmpElapseSeconds >= 60)
            {
                minutes = tmpElapseSeconds / 60;
                tmpElapseSeconds -= minutes * 60;
                stringElapseTime = stringElapseTime + minutes.ToString() + "m" + " ";
            }
            stringElapseTime = stringElapseTime + tmpElapseSeconds.ToString() + "s";

            ElapseSecondLBL.Text = stringElapseTime;

            // Records that this tick ended the loop; if a pause is undone before the next tick,
            // this stays false and the same timer simply continues.
            TimerStopped = !KeepTimeGoing;
            return KeepTimeGoing; // runs again, or false to stop
        }

        //==============================================================================
        public void GoReviewing()
        {
            ReviewMode = true;
            // The clock stops at its next tick, and because the pause button is disabled below, it
            // cannot be restarted from this page.
            KeepTimeGoing = false;

            NoteSeparationLine.IsVisible = ReviewMode;
            CorrectAnswerLBL.IsVisible = ReviewMode;
            NoteLBL.IsVisible = ReviewMode;

            // Review starts from the first question and shows its stored choice, as << and >> do.
            CurrentIndex = 0;
            (BindingContext as QuestionViewModel).Reset(SelectedQuestions[CurrentIndex]);
            CorrectAnswerLBL.Text = "The Correct answer is: " + QuestionClass.AnswerInt2Letter(SelectedQuestions[CurrentIndex].Correct_Answer);
            // Highlights the stored choice; this also writes the same value back to the question,
            // leaving it unchanged.
            AnwserQuestion(SelectedQuestions[CurrentIndex].Answer);

            // Answer buttons are disabled so review cannot change stored answers; from here on
            // only navigation calls AnwserQuestion.
            Q1BTN.IsEnabled = false;
            Q2BTN.IsEnabled = false;
            Q3BTN.IsEnabled = false;
            Q4BTN.IsEnabled = false;
            Q5BTN.IsEnabled = false;

            PauseBTN.IsEnabled = false;
            GetScoreBTN.IsEnabled = false;

            PreviousBTN.IsEnabled = CurrentIndex == 0 ? false : true;
            NextBTN.IsEnabled = CurrentIndex == (SelectedQuestions.Count - 1) ? false : true;
        }

        //==============================================================================
        private void Zoom(bool ZoomIn)
        {
            // Every other font size copies QuestionLBL, so each click moves all of them by one
            // together.
            int tmp = 1;
            if (ZoomIn == false) tmp = -1;

            QuestionLBL.FontSize += tmp;
            A1.FontSize = QuestionLBL.FontSize;
            A2.FontSize = A1.FontSize;
            A3.FontSize = A1.FontSize;
            A4.FontSize = A1.FontSize;
            A5.FontSize = A1.FontSize;
            CorrectAnswerLBL.FontSize = A1.FontSize;
            NoteLBL.FontSize = A1.FontSize;
        }
        //==============================================================================
        private void ClearSelection()
        {
            // Returns every option to the unselected colour and marks the view model as having no
            // answer (-1).
            A1.BackgroundColor = NoColor;
            A2.BackgroundColor = NoColor;
            A3.BackgroundColor = NoColor;
            A4.BackgroundColor = NoColor;
            A5.BackgroundColor = NoColor;
            (BindingContext as QuestionViewModel).Answer = -1;
        }
        //==============================================================================
        private void AnwserQuestion(int index)
        {
            // Clearing first keeps at most one option highlighted; an index outside 1 to 5 leaves
            // none highlighted but is still stored.
            ClearSelection();
            if (index == 1)
            {
                A1.BackgroundColor = SelectionColor;
            }
            else if (index == 2)
            {
                A2.BackgroundColor = SelectionColor;
            }
            else if (index == 3)
            {
                A3.BackgroundColor = SelectionColor;
            }
            else if (index == 4)
            {
                A4.BackgroundColor = SelectionColor;
            }
            else if (index == 5)
            {
                A5.BackgroundColor = SelectionColor;
            }

            (BindingContext as QuestionViewModel).Answer = index;
            // Stored on the shared question so that navigation, review and scoring all see the
            // choice.
            SelectedQuestions[CurrentIndex].Answer = index;
        }
        //==============================================================================

        async private void ReturnBTN_Clicked(object sender, EventArgs e)
        {
            // The page is popped without waiting for that tick.
            KeepTimeGoing = false; // the clock stops at its next tick
            await Navigation.PopModalAsync();
        }
        private void ZoomInBTN_Clicked(object sender, EventArgs e)
        {
            Zoom(true); // Zoom In
        }

        private void ZoomOutBTN_Clicked(object sender, EventArgs e)
        {
            Zoom(false); // Zoom Out

        }

        private void PauseBTN_Clicked(object sender, EventArgs e)
        {
            KeepTimeGoing = !KeepTimeGoing; // if false, that is not going and stop!!

            // On a resume the button shows the pause icon; on a pause it shows the play icon.
            if (KeepTimeGoing == true)
            {
                PauseBTN.Image = "Pause10by16.png";
                // A resume starts a new timer only when the old one stopped at a tick while paused;
                // otherwise the old one goes on, so one timer adds the time.
                if (TimerStopped)
                {
                    TimerStopped = false;
                    Device.StartTimer(TimeSpan.FromSeconds(IntervalSeconds), UpdateElapseTime);
                }
            }
            else
            {
                PauseBTN.Image = "Play10by16.png";
            }
        }

        private void Q1BTN_Clicked(object sender, EventArgs e)
        {
            AnwserQuestion(1);
        }

        private void Q2BTN_Clicked(object sender, EventArgs e)
        {
            AnwserQuestion(2);

        }

        private void Q3BTN_Clicked(object sender, EventArgs e)
        {
            AnwserQuestion(3);

        }

        private void Q4BTN_Clicked(object sender, EventArgs e)
        {
            AnwserQuestion(4);

        }

        private void Q5BTN_Clicked(object sender, EventArgs e)
        {
            AnwserQuestion(5);

        }

        async private void GetScoreBTN_Clicked(object sender, EventArgs e)
        {
            int totalQuestions = SelectedQuestions.Count;
            // Elapsed time is the label's text, so it is the value shown at the last tick, not the
            // exact time.
            string elapseTime = ElapseSecondLBL.Text;
            int answeredQuestions = 0;
            int correctQuestions = 0;
            int scorePercentage = 0;

            foreach (QuestionClass Q in SelectedQuestions)
            {
                // Only a positive Answer counts as answered; correctness is a plain equality with
                // Correct_Answer.
                if (Q.Answer > 0) answeredQuestions++;
                if (Q.Answer == Q.Correct_Answer) correctQuestions++;
            }

            // Integer division truncates: 7 correct out of 9 gives 700 / 9 = 77 percent.
            scorePercentage = (correctQuestions * 100) / totalQuestions;

            ScorePage page = new ScorePage();
            page.SetupForm(this, totalQuestions, elapseTime, answeredQuestions, correctQuestions, scorePercentage);
            await Navigation.PushModalAsync(page);
        }

        private void PreviousBTN_Clicked(object sender, EventArgs e)
        {
            // Mirrors the disabled button; after moving, the stored answer is re-highlighted and
            // both buttons are recomputed.
            if (CurrentIndex <= 0) return;

            CurrentIndex -= 1;
            (BindingContext as QuestionViewModel).Reset(SelectedQuestions[CurrentIndex]);

            CorrectAnswerLBL.Text = "The Correct answer is: " + QuestionClass.AnswerInt2Letter(SelectedQuestions[CurrentIndex].Correct_Answer);

            AnwserQuestion(SelectedQuestions[CurrentIndex].Answer);
            // Disabling at the ends stops the index from leaving the list in either direction.
            PreviousBTN.IsEnabled = CurrentIndex == 0 ? false : true;
            NextBTN.IsEnabled = CurrentIndex == (SelectedQuestions.Count - 1) ? false : true;
        }

        private void NextBTN_Clicked(object sender, EventArgs e)
        {
            // Stops at the last position, so the index never passes the end.
            if (CurrentIndex >= TheDBTable.SelectedIDs.Count - 1) return;

            CurrentIndex += 1;
            (BindingContext as QuestionViewModel).Reset(SelectedQuestions[CurrentIndex]);

            CorrectAnswerLBL.Text = "The Correct answer is: " + QuestionClass.AnswerInt2Letter(SelectedQuestions[CurrentIndex].Correct_Answer);

            // Restores the choice made earlier for this question, or clears the highlight if its
            // stored Answer is not 1 to 5.
            AnwserQuestion(SelectedQuestions[CurrentIndex].Answer);
            PreviousBTN.IsEnabled = CurrentIndex == 0 ? false : true;
            NextBTN.IsEnabled = CurrentIndex == (SelectedQuestions.Count - 1) ? false : true;
        }
    }
}
