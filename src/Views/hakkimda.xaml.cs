/*
 * Shows a static about page with a logo, a fixed embedded image and a back button. The back button
 * pops the modal stack, so the page expects to have been pushed modally, as the home page does.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace C.Talvitec.Views
{
    public partial class hakkimda : ContentPage
    {
        double width = 0;
        double height = 0;
        public hakkimda()
        {
            InitializeComponent();
            mainLogo.Source = ImageSource.FromResource("C.Talvitec.images.logo.png");
            pageImage.Source = ImageSource.FromResource("C.Talvitec.images.0001-valneDex.png");
            backButton.Source = ImageSource.FromResource("C.Talvitec.images.back.png");
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height); //must be called

            // This uses the home page's orientation rule without the column change: no padding in
            // landscape, and 20 units of top padding on iOS in portrait.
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

        protected void goBack(object sender, System.EventArgs e)
        {
            Navigation.PopModalAsync();
        }

    }
}
