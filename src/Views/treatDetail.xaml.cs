/*
 * Shows one treatment chosen from the treatments list. The constructor copies the selected item's
 * image, title and description into the page's controls, and the back button pops the page off the
 * modal stack.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace C.Talvitec.Views
{
    public partial class treatDetail : ContentPage
    {
        double width = 0;
        double height = 0;
        /// <summary>
        /// Selected must not be null, because its properties are read directly.
        /// </summary>
        public treatDetail(treatments.ItemClass selected)
        {
            InitializeComponent();
            mainLogo.Source = ImageSource.FromResource("C.Talvitec.images.logo.png");
            backButton.Source = ImageSource.FromResource("C.Talvitec.images.back.png");
            // The string ImageUrl is converted to an ImageSource implicitly: an absolute URI is
            // loaded from the web, and any other string is treated as a file name rather than an
            // embedded resource.
            pageImage.Source = selected.ImageUrl;
            lblTitle.Text = selected.Title;
            lblDesc.Text = selected.Description;

            if (Device.RuntimePlatform == Device.iOS)
            {
                lblDesc.FontSize = 18;
            }
            else
			{
				lblDesc.FontSize = 16;
			}
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height); //must be called

            // Same padding rule as the other pages: none in landscape, and 20 units at the top on
            // iOS in portrait.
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
