/*
 * Runs SQLiteDB's reads and a delete against a temporary copy of the question file. It points the
 * static DBFileName at the copy and restores it afterwards, so other tests still see the original.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace Prep.Tests
{
    public class SQLiteDBTests
    {
        [Fact]
        public void StoreReadsAndDeletesQuestions()
        {
            // Starting a Drive sets up the phone as Xamarin.Forms's platform before the store is
            // used.
            new Drive();
            var Copy = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            File.Copy(Path.Combine(AppContext.BaseDirectory, SQLiteDB.DBFileName), Copy);
            var Saved = SQLiteDB.DBFileName;
            SQLiteDB.DBFileName = Copy;
            try
            {
                var Store = new SQLiteDB();
                var All = Store.GetAllQuestions();
                Assert.Equal(All.Count, Store.TotalQuestionNumber);
                Assert.Equal(Enumerable.Range(1, All.Count), All.Select(q => q.ID));
                Assert.Equal(All.Select(q => q.Question), Store.GetQuestions().Select(q => q.Question));
                Assert.Equal(All[0].Question, Store.GetFirstQuestion().Question);
                Assert.Equal(All[2].Question, Store.GetQuestion(3).Question);
                Assert.Null(Store.GetQuestion(All.Count + 1));
                // Duplicate and unordered IDs give each question once, in ID order.
                Assert.Equal(new[] { 2, 5 }, Store.GetQuestions(new List<int> { 5, 2, 5 }).Select(q => q.ID));

                Store.DeleteQuestion(1);
                Assert.Null(Store.GetQuestion(1));
                Assert.Equal(2, Store.GetFirstQuestion().ID);
                // A new store also sees the delete, so the delete was written to the file.
                Assert.Equal(All.Count - 1, new SQLiteDB().TotalQuestionNumber);

                // The stand-in phone is none of the platforms that the store lists.
                Assert.Equal("", Store.GetDatabasePath(SQLiteDB.DBFileName));
                Assert.Null(Store.GetDbConnection());
            }
            finally
            {
                SQLiteDB.DBFileName = Saved;
                File.Delete(Copy);
            }
        }
    }
}
