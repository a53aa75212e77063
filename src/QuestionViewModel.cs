/*
 * Wraps a QuestionClass for data binding. Reset copies every field from a given question and keeps
 * a reference to it. Most property setters then raise PropertyChanged with their own name, so
 * bound views refresh. The class carries the same "Questions" table mapping as QuestionClass.
 */
using System;

using SQLite;

namespace Prep
{
    [Table("Questions")]
    public class QuestionViewModel : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Backing storage for the notifying properties below; each is written only through its
        /// property setter.
        /// </summary>
        int _ID;

        string _Category;
        int _Category_Index;

        Boolean _Selected;

        string _Question;
        string _Answer_1;
        string _Answer_2;
        string _Answer_3;
        string _Answer_4;
        string _Answer_5;
        int _Correct_Answer;

        string _Note;

        int _Answer;
        int _Last_Answer;

        /// <summary>
        /// Set by Reset to the question that was copied; nothing in this class writes values back
        /// to it.
        /// </summary>
        QuestionClass TheQuestion;
        Boolean Changed = false;

        public QuestionViewModel()
        {
        }

        public void Reset(QuestionClass Q)
        {
            // Each assignment goes through a setter, so subscribers receive one PropertyChanged
            // event per notifying property during a reset.
            ID = Q.ID;
            Category = Q.Category;
            Category_Index = Q.Category_Index;

            Selected = Q.Selected;

            Question = Q.Question;
            Answer_1 = Q.Answer_1;
            Answer_2 = Q.Answer_2;
            Answer_3 = Q.Answer_3;
            Answer_4 = Q.Answer_4;
            Answer_5 = Q.Answer_5;
            Correct_Answer = Q.Correct_Answer;
            Note = Q.Note;

            Answer = Q.Answer;
            Last_Answer = Q.Last_Answer;

            TheQuestion = Q;
            Changed = false;
        }

        public int ID
        {
            get { return _ID; }
            set
            {
                _ID = value;
                OnPropertyChanged("ID");
            }
        }

        /// <summary>
        /// These three are plain auto-properties: setting them raises no PropertyChanged, so bound
        /// views will not see their new values on their own.
        /// </summary>
        public string Category { get; set; }

        public int Category_Index { get; set; }

        public Boolean Selected { get; set; }

        public string Question
        {
            get { return _Question; }
            set
            {
                _Question = value;
                OnPropertyChanged("Question");
            }
        }
        public string Answer_1
        {
            get { return _Answer_1; }
            set
            {
                _Answer_1 = value;
                OnPropertyChanged("Answer_1");
            }
        }
        public string Answer_2
        {
            get { return _Answer_2; }
            set
            {
                _Answer_2 = value;
                OnPropertyChanged("Answer_2");
            }
        }
        public string Answer_3
        {
            get { return _Answer_3; }
            set
            {
                _Answer_3 = value;
                OnPropertyChanged("Answer_3");
            }
        }
        public string Answer_4
        {
            get { return _Answer_4; }
            set
            {
                _Answer_4 = value;
                OnPropertyChanged("Answer_4");
            }
        }
        public string Answer_5
        {
            get { return _Answer_5; }
            set
            {
                _Answer_5 = value;
                OnPropertyChanged("Answer_5");
            }
        }

        public int Correct_Answer
        {
            get { return _Correct_Answer; }
            set
            {
                _Correct_Answer = value;
                OnPropertyChanged("Correct_Answer");
            }
        }

        public string Note
        {
            get { return _Note; }
            set
            {
                _Note = value;
                OnPropertyChanged("Note");
            }
        }

        public int Answer
        {
            get { return _Answer; }
            set
            {
                _Answer = value;
                OnPropertyChanged("Answer");
            }
        }

        public int Last_Answer
        {
            get { return _Last_Answer; }
            set
            {
                _Last_Answer = value;
                OnPropertyChanged("Last_Answer");
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string name = "")
        {
            // The null-conditional call skips raising when nothing has subscribed. The setters
            // pass names explicitly, so the CallerMemberName default is not relied on.
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(name));
        }
    }
}
