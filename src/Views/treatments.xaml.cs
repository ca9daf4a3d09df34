/*
 * Lists treatments fetched as JSON from the server and opens a detail page for the tapped one. The
 * constructor starts LoadData without awaiting it, so the page appears while the request runs. On
 * success, the deserialized items become the list's source and the activity indicator is hidden.
 * On any failure, the indicator is hidden and a connection alert is shown. Selecting a row builds
 * a treatDetail from that ItemClass and pushes it modally.
 */
using System.Net.Http;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System;
using System.Collections.Generic;

namespace C.Talvitec.Views
{
    public partial class treatments : ContentPage
    {
        /// <summary>
        /// This is the shape of each JSON array element. Json.NET matches properties by name
        /// without regard to case and leaves properties missing from the JSON as null.
        /// </summary>
        public class ItemClass
        {
            public string ImageUrl { get; set; }
            public string Title { get; set; }
            public string Short { get; set; }
            public string Description { get; set; }
        }

        double width = 0;
        double height = 0;
        public treatments()
        {
            InitializeComponent();
            mainLogo.Source = ImageSource.FromResource("C.Talvitec.images.logo.png");
            pageImage.Source = ImageSource.FromResource("C.Talvitec.images.5075-dentaltedaviler.jpg");
            backButton.Source = ImageSource.FromResource("C.Talvitec.images.back.png");

            LoadData();
        }

        /// <summary>
        /// Because this method is async void, callers cannot await it or see its exceptions, which
        /// is why all failures are caught inside.
        /// </summary>
        public async void LoadData()
        {
            try
            {
                // The endpoint is App.ServerUrl with the script name appended directly, so
                // ServerUrl needs its trailing slash.
                string uri = App.ServerUrl + "getMobileJsonList.php";
                var httpClient = new HttpClient();
                httpClient.BaseAddress = new Uri(uri);
                httpClient.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json")); //ACCEPT header

                // GetAsync receives the full absolute URI, so BaseAddress does not change where
                // the request goes.
                var resp = await httpClient.GetAsync(uri);
                // A non-success status throws here and ends in the catch, just like a network or
                // JSON error.
                resp.EnsureSuccessStatusCode();
                var content = await resp.Content.ReadAsStringAsync();
                var lst = JsonConvert.DeserializeObject<List<ItemClass>>(content);

                lstList.ItemsSource = lst;

                // On failure this line is skipped, so the list's visibility stays as the page
                // markup set it.
                lstList.IsVisible = true; actRoll.IsRunning = false; actRoll.IsVisible = false;
            }
            catch (Exception)
            {
                actRoll.IsRunning = false;
                actRoll.IsVisible = false;
                await DisplayAlert("Uyarı!", "Internet Bağlantınızı Kontrol Ediniz.", "Tamam");
            }
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height); //must be called

            if (this.width != width || this.height != height)
            {
                if (width > height)
                {
                    Padding = new Thickness(0, 0, 0, 0);
                }
                else
                {
                    Padding = new Thickness(0, Device.RuntimePlatform == Device.iOS ? 20 : 0, 0, 0);
                }
            }
        }

        void onSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Clearing SelectedItem at the end of this handler raises the event again with null,
            // and this return ignores that second call.
            if (e.SelectedItem == null)
                return;

            ListView lv = (ListView)sender;
            treatDetail td = new treatDetail((ItemClass)e.SelectedItem);

            Navigation.PushModalAsync(td);

            // Clearing the selection lets the same row trigger ItemSelected again on a later tap.
            lv.SelectedItem = null; //de-select the row
        }

        protected void goBack(object sender, System.EventArgs e)
        {
            Navigation.PopModalAsync();
        }
    }
}
