/*
 * Shows the home screen, which has a logo and a tile menu bound to the static menu list. The
 * number of columns changes with orientation. Each tile tap is routed by its ClassId, either to an
 * in-app page or out to another app. Keys for content pages open that page modally, and most of
 * them first check network connectivity and show an alert instead when offline. Map, social,
 * messaging and call keys pass a URI or a number to the device through Device.OpenUri or the
 * messaging plugin. Any key that is not matched falls through to a FaceTime audio call.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using C.Talvitec.Data;
using Plugin.Messaging;

namespace C.Talvitec.Views
{
    public partial class HomePage : ContentPage
    {
        /// <summary>
        /// These are the sizes that OnSizeAllocated compares against; both start at 0.
        /// </summary>
        double width = 0;
        double height = 0;

        public HomePage()
        {
            InitializeComponent();
            mainLogo.Source = ImageSource.FromResource("C.Talvitec.images.logo.png");
            // This is the shared static list, so every HomePage instance shows the same entries,
            // including the iOS-only FaceTime tile.
            lstMenu.BindingContext = MenuFill.LSTData;
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height); //must be called

            if (this.width != width || this.height != height)
            {
                // Landscape (width greater than height) gets 6 columns and no padding. Portrait,
                // or a square size, gets 4 columns plus 20 units of top padding on iOS only. For
                // example, 800 by 480 gives 6 columns and 480 by 800 gives 4.
                if (width > height)
                {
                    lstMenu.FlowColumnCount = 6;
                    Padding = new Thickness(0, 0, 0, 0);
                }
                else
                {
                    lstMenu.FlowColumnCount = 4;
                    Padding = new Thickness(0, Device.RuntimePlatform == Device.iOS ? 20 : 0, 0, 0);
                }
            }
        }

        /// <summary>
        /// The ClassId values matched here are the PageName keys from MenuFill.LSTData. Sender is
        /// cast to Image, so attaching this handler to another element type throws. Navigation
        /// calls are not awaited, so the handler returns before the new page appears.
        /// </summary>
        protected void imgTabbed(object sender, EventArgs e)
        {
            switch (((Image)sender).ClassId)
            {
                // The about page and the contact page open without a connectivity check.
                case "hakkimda":
                    Navigation.PushModalAsync(new hakkimda());
                    break;
                case "tedaviler":

                    // Pages behind this check are pushed only while a connection is reported.
                    // Otherwise an alert asks the user to check their internet connection, and
                    // nothing is pushed.
                    if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
                        Navigation.PushModalAsync(new treatments());
                    else
                        DisplayAlert("Uyarı!", "Internet Bağlantınızı Kontrol Ediniz.", "Tamam");

                    break;
                case "seminer":

                    if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
                        Navigation.PushModalAsync(new seminer());
                    else
                        DisplayAlert("Uyarı!", "Internet Bağlantınızı Kontrol Ediniz.", "Tamam");

                    break;
                case "kurs":

                    if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
                        Navigation.PushModalAsync(new kurs());
                    else
                        DisplayAlert("Uyarı!", "Internet Bağlantınızı Kontrol Ediniz.", "Tamam");

                    break;
                case "videolar":

                    if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
                        Navigation.PushModalAsync(new video());
                    else
                        DisplayAlert("Uyarı!", "Internet Bağlantınızı Kontrol Ediniz.", "Tamam");

                    break;
                case "randevual":

                    if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
                        Navigation.PushModalAsync(new randevu());
                    else
                        DisplayAlert("Uyarı!", "Internet Bağlantınızı Kontrol Ediniz.", "Tamam");

                    break;
                case "resimgonder":

                    if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
                        Navigation.PushModalAsync(new resimyolla());
                    else
                        DisplayAlert("Uyarı!", "Internet Bağlantınızı Kontrol Ediniz.", "Tamam");

                    break;
                case "iletisim":
                    Navigation.PushModalAsync(new iletisim());
                    break;
                case "yoltarifi":
                    // The map link differs by platform: iOS opens a maps query URI, and other
                    // platforms open a web map link.
                    if (Device.RuntimePlatform == Device.iOS)
                        Device.OpenUri(new Uri("http://maps.apple.com/?q=Obravik+Talvitec"));
                    else
                        Device.OpenUri(new Uri("https://goo.gl/maps/SampleClinic"));
                    break;
                case "facebook":
                    Device.OpenUri(new Uri("https://www.facebook.com/sampleclinic"));
                    break;
                case "instagram":
                    Device.OpenUri(new Uri("https://www.instagram.com/valnedex/"));
                    break;
                case "twitter":
                    Device.OpenUri(new Uri("https://twitter.com/valnedex"));
                    break;
                case "youtube":
                    Device.OpenUri(new Uri("https://www.youtube.com/user/Drvalnedex"));
                    break;
                case "mailgonder":

                    // If the device cannot send email, the tap does nothing and no alert is shown;
                    // SMS and phone calls below behave the same way.
                    var email = Plugin.Messaging.CrossMessaging.Current.EmailMessenger;

                    if (email.CanSendEmail) {
                        // Send simple e-mail to single receiver without attachments, bcc, cc etc.
                        email.SendEmail("info@clinic.example", "", "");
                    }
                    break;
                case "skype":

                    // Custom-scheme URIs are wrapped in try/catch, so an exception from opening
                    // them shows an alert naming the app instead of escaping the tap handler.
                    try
                    {
                        Device.OpenUri(new Uri("skype:sampleclinic@mail.example?call"));
                    }
                    catch (System.Exception ex)
                    {
                        DisplayAlert("Uyarı", "Aygıtınızda Skype uygulaması Bulunmuyor.", "Tamam");
                    }
                    break;
                case "whatsapp":
                    Device.OpenUri(new Uri("https://api.whatsapp.com/send?phone=905550000000"));
                    break;
                case "viber":
                    try
                    {
                        Device.OpenUri(new Uri("viber://add?05550000000=05550000000"));
                    }
                    catch (System.Exception ex)
                    {
                        DisplayAlert("Uyarı", "Aygıtınızda Viber uygulaması Bulunmuyor.", "Tamam");
                    }
                    break;
                case "smsgonder":

                    var sms = Plugin.Messaging.CrossMessaging.Current.SmsMessenger;

                    if (sms.CanSendSms)
                    {
                        sms.SendSms("+905550000000");
                    }
                    break;
                case "ara":
                    var phoneCallTask = Plugin.Messaging.CrossMessaging.Current.PhoneDialer;
                    if (phoneCallTask.CanMakePhoneCall)
                        phoneCallTask.MakePhoneCall("+902120000000");
                    break;
                // In the menu data only the iOS facetime entry reaches this branch, but any
                // ClassId not listed above would also start the FaceTime call.
                default:
                    // facetime
                    Device.OpenUri(new Uri("facetime-audio:+905550000000"));
                    break;
            }
        }

    }
}
