/*
 * Main menu page that loads shared question data on construction, opens the about and
 * practice-settings pages modally, shows the app title on appearing, and kills the process on
 * exit.
 */
using System;
using Xamarin.Forms;

namespace Prep
{
	public partial class MainPage : ContentPage
	{
		public MainPage()
		{
			InitializeComponent();
			// Runs on every construction of this page, after the XAML controls exist.
			QuestionClass.InitializeStaticDataMembers();
		}

		private async void AboutBTN_OnClick(object sender, EventArgs e) 
		{
			await Navigation.PushModalAsync(new AboutPage());
		}

		private async void PracticeBTN_Click(object sender, EventArgs e)
		{
			await Navigation.PushModalAsync(new PracticeSettingPage());
		}

		private void Exit_Click(object sender, EventArgs e)
		{
			// Ends the whole process at once rather than closing this page.
			System.Diagnostics.Process.GetCurrentProcess().Kill();
		}

		private void PageAppearing(object sender, EventArgs e)
		{
			AppTitleLBL.Text = QuestionClass.App_Title;
		}
	}
}
