/*
 * Seminar gallery screen: the constructor sets the logo and back icons and starts LoadData, which
 * downloads the seminar gallery as JSON, maps it to SemiClass items and shows them in lstSeminer.
 * OnSizeAllocated picks three grid columns for landscape and two for portrait, imgTabbed opens the
 * URI held in a tapped image's ClassId, and goBack pops the modal page.
 */
using Xamarin.Forms;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Collections.Generic;

using Newtonsoft.Json;
using Plugin.Connectivity;

namespace C.Talvitec.Views
{
    public partial class seminer : ContentPage
    {
        double width;
        double height;

        public seminer()
        {
            InitializeComponent();

            mainLogo.Source = ImageSource.FromResource("C.Talvitec.images.logo.png");
            backButton.Source = ImageSource.FromResource("C.Talvitec.images.back.png");

            // Because LoadData is async void, construction finishes before the download does, and
            // the spinner stays up until LoadData hides it.
            LoadData();
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            if ((this.width != width) || (this.height != height))
            {
                if (width > height) {
                    Padding = new Thickness(0, 0, 0, 0);
                    lstSeminer.FlowColumnCount = 3;
                } else {
                    Padding = new Thickness(0, Device.RuntimePlatform == Device.iOS ? 20 : 0, 0, 0);
                    lstSeminer.FlowColumnCount = 2;
                }
            }
        }

        public async void LoadData() {
            try {
                var client = new HttpClient();
                // Only the icon value differs from the other gallery screens; the full URL is both
                // BaseAddress and the request, so the absolute request address is the one used.
                string url = App.ServerUrl + "getMobileJsonGallery.php?lng=1&icon=seminer";
                client.BaseAddress = new Uri(url);
                client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                HttpResponseMessage response = await client.GetAsync(url);
                // Any non-2xx status throws here and goes to the catch block, so the list is never
                // bound from an error body.
                response.EnsureSuccessStatusCode();
                var jsonLang = await response.Content.ReadAsStringAsync();

                var lst = JsonConvert.DeserializeObject<List<SemiClass>>(jsonLang);

                lstSeminer.FlowItemsSource = lst;

                lstSeminer.IsVisible = true;
                actRoll.IsRunning = false;
                actRoll.IsVisible = false;
            } catch (Exception) {
                actRoll.IsRunning = false;
                actRoll.IsVisible = false;
                await DisplayAlert("Uyarı!", "Internet Bağlantınızı Kontrol Ediniz.", "Tamam");
            }
        }

        protected void imgTabbed(object sender, EventArgs e) {
            // The tapped image's ClassId must be an absolute URI, or the Uri constructor throws.
            Device.OpenUri(new Uri((sender as Image).ClassId));
        }

        protected void goBack(object sender, EventArgs e) {
            Navigation.PopModalAsync();
        }

        /// <summary>
        /// Json.NET fills Title, ImageUrl and LinkUrl by matching JSON keys to property names,
        /// case-insensitively.
        /// </summary>
        public class SemiClass
        {
            public string Title { get; set; }
            public string ImageUrl { get; set; }
            public string LinkUrl { get; set; }
        }
    }
}
