/*
 * Defines the question record mapped to the SQLite "Questions" table. Each record holds a question
 * with up to five answer texts, the correct answer number, the user's current and previous answer,
 * a category and a selection flag. The constructor fills every field with -1 or empty defaults.
 * Static helpers convert answer numbers 1–5 to letters A–E and back, and build index lists either
 * consecutively or at random without repeats. Instance helpers work on a dictionary of questions
 * keyed by ID: they find an unused ID, register a question, clear answers and count answered and
 * correct questions.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using SQLite;

namespace Prep
{
    [Table("Questions")]
    public class QuestionClass
    {
        /// <summary>
        /// These are static fields rather than instance properties, so they belong to no single
        /// row; InitializeStaticDataMembers must run before they are read, or they stay null.
        /// </summary>
        static public string App_Title;
        static public IList<string> App_About_Content_Lines;

        /// <summary>
        /// SQLite assigns this key on insert; until then the constructor leaves it at -1.
        /// </summary>
        [PrimaryKey, AutoIncrement, Column("ID")]
        public int ID { get; set; }

        public string Category { get; set; }
        public int Category_Index { get; set; }

        public Boolean Selected { get; set; }
        
        [NotNull]
        public string Question { get; set; }
        public string Answer_1 { get; set; }
        public string Answer_2 { get; set; }
        public string Answer_3 { get; set; }
        public string Answer_4 { get; set; }
        public string Answer_5 { get; set; }
        /// <summary>
        /// Holds an answer number from 1 to 5, compared against Answer in GetAnswerStats.
        /// </summary>
        [NotNull]
        public int Correct_Answer { get; set; }

        public string Note { get; set; }

        /// <summary>
        /// Any value from 1 to 5 counts as answered; -1 and anything else outside that range counts
        /// as unanswered.
        /// </summary>
        public int Answer { get; set; }
        public int Last_Answer { get; set; }

        /// <summary>
        /// Builds a new list on each call, so calling it again replaces the lines instead of
        /// appending duplicates. Empty strings are added between paragraphs as blank lines.
        /// </summary>
        static public void InitializeStaticDataMembers()
        {
            // Update app title in About page
            //
            App_Title = "NRRPT Prep Lite";


            // Update app abou content in About page
            //
            App_About_Content_Lines = new List<string>();

            var NewLine = "This Lite app is simplifed version of the full version app \"NRRPT Prep\"." +
                          "This version has 50 demo questions. The purpose of this app is to demonstrate how " +
                          "\"NRRPT Prep\" works.";
            App_About_Content_Lines.Add(NewLine);
            App_About_Content_Lines.Add("");

            NewLine = "The full version of \"NRRPT Prep\" is developed to help NRRPT candidates improve NRRPT "+
                      "- required knowledge and gain familiarity of NRRPT exams.";
            App_About_Content_Lines.Add(NewLine);
            App_About_Content_Lines.Add("");


            NewLine = "If you are happy with this lite version and like the way \"NRRPT Prep Lite\" helps you practice " +
                      "NRRPT exam questions. Please purchase the full version of \"NRRPT Prep\" to support developers "+
                      "to keep it available.";
            App_About_Content_Lines.Add(NewLine);
            App_About_Content_Lines.Add("");

            NewLine = "Have fun and good luck for NRRPT Exam!";
            App_About_Content_Lines.Add(NewLine);
        }

        public QuestionClass()
        {
            // Gives a new instance defined defaults instead of null strings and zero numbers.
            Reset();
        }

        void Reset()
        {
            // -1 marks "not set" for the ID, indexes and answers, since valid IDs and answers
            // start at 1.
            ID = -1;
            Category = "";
            Category_Index = -1; 

            Selected = false;

            Question = ""; 
            Answer_1 = ""; 
            Answer_2 = ""; 
            Answer_3 = ""; 
            Answer_4 = ""; 
            Answer_5 = "";
            Correct_Answer = -1;
            Note = "";

            Answer = -1;                                // Un-answered
            Last_Answer = -1;                           // Un-initialized
        }

        /// <summary>
        /// Overwrites every field from the arguments with no range checks, so the caller must pass
        /// answer numbers in 1–5 or -1.
        /// </summary>
        void Reset(int TmpID, 
                   string TmpCategory,
                   int TmpCategory_Index,
                   Boolean TmpSelected,
                   string TmpQuestion, 
                   string TmpAnswer_1, 
                   string TmpAnswer_2, 
                   string TmpAnswer_3, 
                   string TmpAnswer_4, 
                   string TmpAnswer_5,
                   int TmpCorrect_Answer,
                   string TmpNote,
                   int TmpAnswer,
                   int TmpLast_Answer)
        {
            ID = TmpID;
            Category = TmpCategory;
            Category_Index = TmpCategory_Index;  

            Selected = TmpSelected;

            Question = TmpQuestion;
            Answer_1 = TmpAnswer_1;
            Answer_2 = TmpAnswer_2;
            Answer_3 = TmpAnswer_3;
            Answer_4 = TmpAnswer_4;
            Answer_5 = TmpAnswer_5;
            Correct_Answer = TmpCorrect_Answer;
            Note = TmpNote;

            Answer = TmpAnswer;
            Last_Answer = TmpLast_Answer;
        }

        /// <summary>
        /// The inverse of AnswerInt2Letter: "A" to "E" give 1 to 5, anything else -1.
        /// </summary>
        static public int AnswerLetter2Int(string AnswerLetter)
        {
            // Matches by exact string comparison, so lowercase "a" or " A" returns -1.
            for (var AnswerInt = 1; AnswerInt <= 5; AnswerInt++)
            {
                if (AnswerInt2Letter(AnswerInt) == AnswerLetter)
                {
                    return AnswerInt;
                }
            }
            return -1;
        }


        static public string AnswerInt2Letter(int AnswerInt)
        {
            var AnswerLetter = "";
            // Any number outside 1–5, including -1 for unanswered, leaves the letter empty.
            if (AnswerInt==1)
            {
                AnswerLetter = "A";
            }
            else if (AnswerInt==2)
            {
                AnswerLetter = "B";
            }
            else if (AnswerInt == 3)
            {
                AnswerLetter = "C";
            }
            else if (AnswerInt == 4)
            {
                AnswerLetter = "D";
            }
            else if (AnswerInt == 5)
            {
                AnswerLetter = "E";
            }
            return AnswerLetter;
        }

        void ResetID(IDictionary<int, QuestionClass> ID2Question)
        {
            // Takes the smallest positive ID not yet used as a key. For example, keys {1, 2, 4}
            // give 3. The loop always ends, because a finite dictionary must miss some ID.
            for(var id=1; true; id++)
            {
                if (!ID2Question.ContainsKey(id))
                {
                    ID = id;
                    break;
                }
            }
        }

        void AddToMap(IDictionary<int, QuestionClass> ID2Question)
        {
            // IDictionary.Add throws if the key already exists, so call ResetID first when the ID
            // may clash.
            ID2Question.Add(this.ID, this);
        }

        void ClearAllAnswers(IDictionary<int, QuestionClass> ID2Question)
        {
            // Only the current Answer is cleared; Last_Answer keeps its value.
            foreach(var q in ID2Question)
            {
                q.Value.Answer = -1;
            }
        }

        void GetAnswerStats(IDictionary<int, QuestionClass> ID2Question, 
                            ref int TotalNo,
                            ref int AnsweredNo,
                            ref int CorrectNo)
        {
            // TotalNo counts every question, including unanswered ones. For example, answers {1
            // correct, 3 wrong, -1} give Total 3, Answered 2, Correct 1.
            TotalNo = ID2Question.Count;

            AnsweredNo = 0;
            CorrectNo = 0;
            foreach(var q in ID2Question)
            {
                if (1<=q.Value.Answer && q.Value.Answer <=5)
                {
                    AnsweredNo += 1;
                    if (q.Value.Answer == q.Value.Correct_Answer)
                    {
                        CorrectNo += 1;
                    } 
                }
            }
        }

        string ShowElapsedTime(int ElapsedTimeInSeconds)
        {
            // Splits the seconds into hours, minutes and seconds. For example, 3725 gives 1, 2 and
            // 5, which is "1h 2m 5s". Zero units are dropped from the front, so 3605 gives "1h 5s"
            // and 42 gives "42s".
            var Hours = (int)Math.Floor(ElapsedTimeInSeconds / 3600.0);
            var Mins = (int)Math.Floor((ElapsedTimeInSeconds - Hours * 3600) / 60.0);
            var Seconds = ElapsedTimeInSeconds - Hours * 3600 - Mins * 60;
            var TimeStr = Seconds.ToString() + "s";
            if (Mins>0)
            {
                TimeStr = Mins.ToString() + "m " + TimeStr;
            } 
            if (Hours>0)
            {
                TimeStr = Hours.ToString() + "h " + TimeStr;
            } 
            return TimeStr;
        }

        static public IList<int> ContinuePick(int FirstIndex, int TotalPickNumber)
        {
            IList<int> FinalIndexList = new List<int>();

            var NextIndex = FirstIndex;
            // Returns TotalPickNumber consecutive indexes from FirstIndex; for example, (5, 3)
            // gives [5, 6, 7]. Zero or a negative count gives an empty list.
            while (FinalIndexList.Count < TotalPickNumber)
            {
                FinalIndexList.Add(NextIndex);
                NextIndex += 1;
            }
            return FinalIndexList;
        }

        static public IList<int> RandomPick(int FirstIndex, int LastIndex, int TotalPickNumber)
        {
            // When the request covers the whole range, it returns every index in order instead of
            // shuffling. For example, (0, 9, 12) gives 0 through 9.
            if (TotalPickNumber >= (LastIndex - FirstIndex + 1))
            {
                return ContinuePick(FirstIndex, LastIndex - FirstIndex + 1);
            }

            IList<int> FinalIndexList = new List<int>();
            var rand = new Random();
            var RamdomValue = -1;
            while (FinalIndexList.Count < TotalPickNumber)
            {
                // Random.Next excludes its upper bound, so LastIndex + 1 makes LastIndex itself
                // pickable. Duplicates are redrawn, so the result holds TotalPickNumber distinct
                // indexes in draw order.
                RamdomValue = rand.Next(FirstIndex, LastIndex + 1);
                if (!FinalIndexList.Contains(RamdomValue))
                {
                    FinalIndexList.Add(RamdomValue);
                } 
            }
            return FinalIndexList;
        }
    }
}
