using SQLite;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Forms;

namespace Prep
{
    public class SQLiteDB
    {
        public static string DBFileName = "Data.sqlite";

        public SQLiteConnection DbConnection;

        public int TotalQuestionNumber;
        public IList<int> SelectedIDs;


        /// <summary>
        /// The lock is static, so calls that take it are serialized across every SQLiteDB instance,
        /// not just this one.
        /// </summary>
        private static object collisionLock = new object();

        public SQLiteDB()
        {
            // The platform's IDBInterface implementation opens the file. When it returns null, the
            // constructor stops here, so TotalQuestionNumber stays 0.
            DbConnection = DependencyService.Get<IDBInterface>().CreateConnection(DBFileName);

            // Bail out if the database couldn't be found
            if (DbConnection == null)
            {
                return;
            }
            // The count comes from loading every row, so construction costs one full table read.
            IList<QuestionClass> AllQuestions = GetAllQuestions();
            TotalQuestionNumber = AllQuestions.Count;
        }


        /// <summary>
        /// Retrieves all Questions from the table QuestionClass
        /// </summary>
        /// <returns>The Questions containing the data</returns>
        public IEnumerable<QuestionClass> GetQuestions()
        {
            return (from t in DbConnection.Table<QuestionClass>() select t).ToList();
        }

        /// <summary>
        /// Retrieves the first Question from the table QuestionClass
        /// </summary>
        /// <returns>The Question containing the data</returns>
        public QuestionClass GetFirstQuestion()
        {
            lock (collisionLock)
            {
                // First() throws when the table has no rows, unlike GetQuestion, which returns
                // null.
                return DbConnection.Table<QuestionClass>().First();
            }
        }

        /// <summary>
        /// Retrieves all Questions from the table QuestionClass
        /// </summary>
        /// <returns>The Questions containing the data</returns>
        public IList<QuestionClass> GetAllQuestions()
        {
            lock (collisionLock)
            {
                return DbConnection.Table<QuestionClass>().ToList();
            }
        }

        /// <summary>
        /// Retrieves a specific Question from the table QuestionClass
        /// </summary>
        /// <returns>The Question containing the data</returns>
        public QuestionClass GetQuestion(int id)
        {
            lock (collisionLock)
            {
                // Returns null when no row has this ID.
                return DbConnection.Table<QuestionClass>().FirstOrDefault(t => t.ID == id);
            }
        }

        /// <summary>
        /// Retrieves selected Questions
        /// </summary>
        /// <returns>The Questions containing the data</returns>
        public ObservableCollection<QuestionClass> GetQuestions(IList<int> SelectedIDs)
        {
            // A null list throws here. An empty list gives an empty collection.
            int[] SelectedIDArray = SelectedIDs.ToArray();
            // The whole table is read and then filtered in memory. Results follow table order, not
            // the order of SelectedIDs, and a repeated ID still yields its question only once.
            return new ObservableCollection<QuestionClass>(
                DbConnection.Table<QuestionClass>().ToList().Where(
                    q => SelectedIDArray.Any(
                        s => s == q.ID)));
        }


        /// <summary>
        /// Deletes a question from the SQLite database
        /// </summary>
        /// <param name="id">The ID of the question that should be deleted</param>
        /// <returns></returns>
        public void DeleteQuestion(int id)
        {
            // Delete the question by its primary key
            DbConnection.Delete<QuestionClass>(id);
        }

        private void SetPadding()
        {
            double padding = 0;
            switch (Device.RuntimePlatform)
            {
                case Device.iOS:
                    padding = 20;
                    break;
                case Device.Android:
                    padding = 0;
                    break;
                case Device.UWP:
                    break;
                default:
                    padding = 0;
                    break;
            }

            StackLayout stackLayout = new StackLayout();
            // Reset the 'Padding' to default sizes
            stackLayout.Padding = new Thickness(0, padding, 0, 0);
            stackLayout.Spacing = 0;
            stackLayout.BackgroundColor = Color.Black;
            stackLayout.HorizontalOptions = LayoutOptions.Start;
            stackLayout.VerticalOptions = LayoutOptions.Center;
            stackLayout.Orientation = StackOrientation.Vertical;
        }

        /// <summary>
        /// Returns an empty string on any platform not listed, so GetDbConnection then finds no
        /// file and returns null.
        /// </summary>
        public string GetDatabasePath(String SQLiteDBName)
        {
            string sqliteFilename = "";
            switch (Device.RuntimePlatform)
            {
                case Device.iOS:
                    // This climbs from the iOS Documents folder to its sibling Library folder.
                    string libraryPath = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments), "..", "Library");
                    sqliteFilename = System.IO.Path.Combine(libraryPath, SQLiteDBName);
                    break;
                case Device.Android:
                    sqliteFilename = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments), SQLiteDBName);
                    break;
                case Device.UWP:
                    // On UWP the file lives in local app data rather than the documents folder.
                    string documentsPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData);
                    sqliteFilename = System.IO.Path.Combine(documentsPath, SQLiteDBName);
                    break;
                default:
                    break;
            }
            return sqliteFilename;
        }

        public virtual SQLiteConnection GetDbConnection()
        {
            // If the database file is not in the expected path, return nothing,
            // so any later calls such as GetFirstQuestion will fail peacefully
            // rather than crashing the app.
            string DataBaseName = GetDatabasePath(DBFileName);

            // The file is never created here, so the database must already be on the device at
            // this path.
            if (System.IO.File.Exists(DataBaseName))
            {
                // The second argument sets SQLite-net to store DateTime values as ticks.
                return new SQLiteConnection(DataBaseName, true);
            }
            else
            {
                return null;
            }
        }
    }

    public interface IDBInterface
    {
        /// <summary>
        /// Each platform supplies this through DependencyService. A null return tells SQLiteDB the
        /// database could not be opened.
        /// </summary>
        SQLiteConnection CreateConnection(string DBFileName);
    }
}
