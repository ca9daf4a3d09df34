/*
 * Starts the app with HomePage as its main page and keeps a shared, settable server address.
 */
using Xamarin.Forms;
using C.Talvitec.Views;

namespace C.Talvitec
{
    public class App : Application
    {
        public static string ServerUrl = "https://www.clinic.example/mobile/";

        public App()
        {
            MainPage = new HomePage();
        }
    }
}
