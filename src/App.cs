/*
 * Starts the application with MainPage as its first page.
 */
using Xamarin.Forms;

namespace Prep
{
    public class App : Application
    {
        public App()
        {
            MainPage = new MainPage();
        }
    }
}
