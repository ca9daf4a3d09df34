/*
 * Online appointment screen: the constructor sets the logo and back icons from embedded resources
 * and points onlineAppointment at the server's appointment page, OnSizeAllocated adds an iOS-only
 * top inset in portrait, and goBack pops the modal page.
 */
using Xamarin.Forms;
using System;
using System.Net.Http;
using System.Net.Http.Headers;

using Newtonsoft.Json;
using Plugin.Connectivity;

namespace C.Talvitec.Views
{
    public partial class randevu : ContentPage
    {
        double width;
        double height;

        public randevu()
        {
            InitializeComponent();

            mainLogo.Source = ImageSource.FromResource("C.Talvitec.images.logo.png");
            backButton.Source = ImageSource.FromResource("C.Talvitec.images.back.png");

            // The address is App.ServerUrl plus a fixed page name, so ServerUrl must end with a
            // slash; without it, the page name would merge into the host or the last path segment.
            onlineAppointment.Source = new Uri(App.ServerUrl + "mobileAppOnlineAppointment.php");
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            if ((this.width != width) || (this.height != height))
            {
                if (width > height) {
                    Padding = new Thickness(0, 0, 0, 0);
                } else {
                    Padding = new Thickness(0, Device.RuntimePlatform == Device.iOS ? 20 : 0, 0, 0);
                }
            }
        }

        protected void goBack(object sender, EventArgs e) {
            Navigation.PopModalAsync();
        }
    }
}
