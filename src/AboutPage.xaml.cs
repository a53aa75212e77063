/*
 * Shows the app title and the about text, one 16-point label per line, on a page whose return
 * button pops it off the modal stack.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Prep
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AboutPage : ContentPage
    {
        public AboutPage()
        {
            // InitializeComponent must run first, because it builds AppTitleLBL and
            // AboutContentLayout from the XAML.
            InitializeComponent();

            AppTitleLBL.Text = QuestionClass.App_Title;
            // One label a line; an empty entry gives a blank line between paragraphs.
            foreach (var Line in QuestionClass.App_About_Content_Lines)
            {
                AboutContentLayout.Children.Add(new Label { Text = Line, FontSize = 16 });
            }
        }

        private async void ReturnBTN_Clicked(object sender, EventArgs e)
        {
            await Navigation.PopModalAsync();
        }
    }
}
