using System.IO;
using Xunit;

// The app and its platform are static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Prep.Tests
{
    /// <summary>
    /// Starts the app on the stand-in phone and gives what each typed command prints.
    /// </summary>
    public class Drive
    {
        readonly StringWriter Out = new StringWriter();
        public readonly Phone.Phone ThePhone;
        public readonly string Shown;

        public Drive()
        {
            ThePhone = Phone.Phone.Start(Out);
            Shown = Take();
        }

        public string Do(string Line)
        {
            ThePhone.Command(Line);
            return Take();
        }

        string Take()
        {
            var Text = Out.ToString();
            Out.GetStringBuilder().Clear();
            return Text;
        }
    }
}
