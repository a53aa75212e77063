using System;
using System.IO;
using SQLite;
using Xamarin.Forms;

[assembly: Dependency(typeof(Prep.DBInterface))]

namespace Prep
{
    /// <summary>
    /// The platform's IDBInterface: opens the question file that ships beside the program.
    /// </summary>
    public class DBInterface : IDBInterface
    {
        public SQLiteConnection CreateConnection(string DBFileName)
        {
            string DataBaseName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, DBFileName);

            // A missing file gives null, so SQLiteDB counts no questions.
            if (File.Exists(DataBaseName))
            {
                return new SQLiteConnection(DataBaseName, true);
            }
            else
            {
                return null;
            }
        }
    }
}
