/*
 * Builds the static list of menu entries that the home page binds to, and supplies a XAML value
 * converter that turns an image file name into an embedded-resource image. Each entry pairs a
 * displayed title with a page key and an image file name. The static constructor fills the list
 * once, before LSTData is first read, and adds one extra entry when running on iOS. The converter
 * prefixes the bound value with the assembly's images resource folder, so an ImageUrl such as
 * "ara.png" resolves to the resource "C.Talvitec.images.ara.png".
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Xamarin.Forms;
using System.Globalization;
using Plugin.Connectivity;

namespace C.Talvitec.Data
{
    public class MenuFill
    {
        // Main Menu Class
        public class LST
        {
            public string Title { get; set; }
            public string PageName { get; set; }
            public string ImageUrl { get; set; }
        }

        // Menu extend Data
        public static IList<LST> LSTData { get; set; }
        /// <summary>
        /// Runs once, before LSTData is first accessed, so the list is already filled when any page
        /// binds to it.
        /// </summary>
        static MenuFill()
        {
            // An ObservableCollection raises collection-change notifications, so an entry added
            // after binding still shows up in a bound list.
            ObservableCollection<LST> ocLST = new ObservableCollection<LST>();

            ocLST.Add(new LST { Title = "Hakkımda", PageName = "hakkimda", ImageUrl = "obravik_talvitec.png" });
            ocLST.Add(new LST { Title = "Tedaviler", PageName = "tedaviler", ImageUrl = "tedaviler.png" });
            ocLST.Add(new LST { Title = "Seminerler", PageName = "seminer", ImageUrl = "seminer.png" });
            ocLST.Add(new LST { Title = "Kurs", PageName = "kurs", ImageUrl = "kurs.png" });
            ocLST.Add(new LST { Title = "Videolar", PageName = "videolar", ImageUrl = "videolar.png" });
            ocLST.Add(new LST { Title = "Randevu Al", PageName = "randevual", ImageUrl = "randevual.png" });
            ocLST.Add(new LST { Title = "Resim Gönder", PageName = "resimgonder", ImageUrl = "resimgonder.png" });
            ocLST.Add(new LST { Title = "Bize Ulaşın", PageName = "iletisim", ImageUrl = "iletisim.png" });
            ocLST.Add(new LST { Title = "Adres", PageName = "yoltarifi", ImageUrl = "yoltarifi.png" });
            ocLST.Add(new LST { Title = "Facebook", PageName = "facebook", ImageUrl = "facebook.png" });
            ocLST.Add(new LST { Title = "Instagram", PageName = "instagram", ImageUrl = "instagram.png" });
            ocLST.Add(new LST { Title = "Twitter", PageName = "twitter", ImageUrl = "twitter.png" });
            ocLST.Add(new LST { Title = "Youtube", PageName = "youtube", ImageUrl = "youtube.png" });
            ocLST.Add(new LST { Title = "E-Posta", PageName = "mailgonder", ImageUrl = "mailgonder.png" });
            ocLST.Add(new LST { Title = "Skype", PageName = "skype", ImageUrl = "skype.png" });
            ocLST.Add(new LST { Title = "Whatsapp", PageName = "whatsapp", ImageUrl = "whatsapp.png" });
            ocLST.Add(new LST { Title = "Viber", PageName = "viber", ImageUrl = "viber.png" });
            ocLST.Add(new LST { Title = "SMS Gönder", PageName = "smsgonder", ImageUrl = "smssend.png" });
            ocLST.Add(new LST { Title = "Hemen Ara", PageName = "ara", ImageUrl = "ara.png" });

            // LSTData is typed as IList, so the iOS Add below goes through the interface to this
            // same observable collection. That leaves 20 entries on iOS and 19 on other platforms.
            LSTData = ocLST;

            if (Device.RuntimePlatform == Device.iOS)
            {
                LSTData.Add(new LST { Title = "FaceTime", PageName = "facetime", ImageUrl = "facetime.png" });
            }

        }

    }

    public class imageSourceConverter : IValueConverter
    {
        /// <summary>
        /// The value is concatenated without a check, so a null value gives just the folder prefix
        /// as the resource name.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return ImageSource.FromResource("C.Talvitec.images." + value);
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The converter works in one direction only. Converting an image back into a name is
            // not supported and throws.
            throw new NotSupportedException();
        }
    }

    public class checkConnection
    {

    }

}
