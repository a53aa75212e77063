/*
 * Checks the main page through the text phone: the printed start screen, a round trip to the About
 * page and back, and that Exit ends a separate child process before it runs its next command.
 */
using System.Diagnostics;
using System.Linq;
using Xunit;

namespace Prep.Tests
{
    public class MainPageTests
    {
        [Fact]
        public void StartShowsTitleLogoAndButtons()
        {
            var Shown = new Drive().Shown;
            Assert.Equal("[MainPage]\n  Label (22) " + QuestionClass.App_Title + "\n  Image [Logo128.png]\n"
                + "  Button Start Practice\n  Button About\n  Button Exit\n", Shown);
        }

        [Fact]
        public void AboutShowsTitleAndLinesThenReturns()
        {
            var App = new Drive();
            var About = App.Do("tap About");
            Assert.Contains("[AboutPage]\n  Label (22) " + QuestionClass.App_Title + "\n", About);
            Assert.Contains(string.Concat(QuestionClass.App_About_Content_Lines.Select(l => "  Label (16) " + l + "\n")), About);
            Assert.Contains("[MainPage]\n  Label (22) " + QuestionClass.App_Title + "\n", App.Do("tap ReturnBTN"));
        }

        [Fact]
        public void ExitEndsTheProgramAtOnce()
        {
            // The phone's own assembly runs as a program, so its Main reads these commands from
            // standard input.
            var Start = new ProcessStartInfo("dotnet", typeof(Phone.Phone).Assembly.Location)
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true
            };
            using var Child = Process.Start(Start);
            // Input stays open, so only Exit can end the program.
            Child.StandardInput.Write("tap Exit\ntap About\n");
            Child.StandardInput.Flush();
            Assert.True(Child.WaitForExit(30000));
            // Output from the About tap would mean the program kept reading after Exit.
            Assert.DoesNotContain("[AboutPage]", Child.StandardOutput.ReadToEnd());
        }
    }
}
