// Plain stand-in for Xamarin.Forms: the types the app, its XAML and the phone use. Nothing renders;
// Device.OpenUri and DisplayAlert write one line to the console, which is what the phone shows.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;

namespace Xamarin.Forms
{
    public class Element
    {
        object context;
        bool ownContext;
        List<Tuple<System.Reflection.PropertyInfo, string, IValueConverter>> bindings = new List<Tuple<System.Reflection.PropertyInfo, string, IValueConverter>>();
        internal Dictionary<string, object> Names = new Dictionary<string, object>();

        public string ClassId { get; set; }

        public object BindingContext
        {
            get { return context; }
            set { ownContext = value != null; SetContext(value); }
        }

        public virtual IEnumerable<Element> LogicalChildren
        {
            get { return new Element[0]; }
        }

        /// <summary>
        /// An unknown name throws KeyNotFoundException here; Xamarin.Forms returns null instead.
        /// </summary>
        public T FindByName<T>(string name)
        {
            return (T)Names[name];
        }

        internal void SetBinding(System.Reflection.PropertyInfo property, string path, IValueConverter converter)
        {
            bindings.Add(Tuple.Create(property, path, converter));
        }

        /// <summary>
        /// Bindings are read once, when the context is set. Unlike Xamarin.Forms, later property
        /// changes are not picked up, and a path that names no property throws instead of being
        /// ignored.
        /// </summary>
        void SetContext(object value)
        {
            context = value;
            if (value != null)
                foreach (var binding in bindings)
                {
                    var result = binding.Item2 == "" ? value : value.GetType().GetProperty(binding.Item2).GetValue(value);
                    if (binding.Item3 != null)
                        result = binding.Item3.Convert(result, binding.Item1.PropertyType, null, CultureInfo.CurrentCulture);
                    binding.Item1.SetValue(this, Xaml.Extensions.To(result, binding.Item1.PropertyType));
                }
            foreach (var child in LogicalChildren)
                if (!child.ownContext)
                    child.SetContext(value);
        }
    }

    public class VisualElement : Element
    {
        public bool IsVisible { get; set; } = true;
        public ResourceDictionary Resources { get; set; }

        /// <summary>
        /// Only passes the size on to OnSizeAllocated; no bounds are kept and no children are laid
        /// out, unlike Xamarin.Forms.
        /// </summary>
        public void Layout(double width, double height)
        {
            OnSizeAllocated(width, height);
        }

        protected virtual void OnSizeAllocated(double width, double height)
        {
        }
    }

    public class View : VisualElement
    {
        public IList<TapGestureRecognizer> GestureRecognizers { get; } = new List<TapGestureRecognizer>();
    }

    public class Page : VisualElement
    {
        public Thickness Padding { get; set; }

        public NavigationProxy Navigation
        {
            get { return Application.Current.Navigation; }
        }

        public Task DisplayAlert(string title, string message, string cancel)
        {
            Console.WriteLine("Alert: " + title + " " + message + " [" + cancel + "]");
            return Task.CompletedTask;
        }
    }

    public class ContentPage : Page
    {
        public View Content { get; set; }

        public override IEnumerable<Element> LogicalChildren
        {
            get { return new Element[] { Content }; }
        }
    }

    public class NavigationProxy
    {
        List<Page> modalStack = new List<Page>();

        public IReadOnlyList<Page> ModalStack
        {
            get { return modalStack; }
        }

        public Task PushModalAsync(Page page)
        {
            modalStack.Add(page);
            return Task.CompletedTask;
        }

        public Task PopModalAsync()
        {
            modalStack.RemoveAt(modalStack.Count - 1);
            return Task.CompletedTask;
        }
    }

    public class Application
    {
        internal NavigationProxy Navigation = new NavigationProxy();

        public Application()
        {
            Current = this;
        }

        public static Application Current { get; private set; }
        public Page MainPage { get; set; }
    }

    public static class Device
    {
        public const string iOS = "iOS";
        public static string RuntimePlatform { get; set; } = "Android";

        public static void OpenUri(Uri uri)
        {
            Console.WriteLine("Opening " + uri.OriginalString);
        }
    }

    public struct Thickness
    {
        /// <summary>
        /// Keeps only Top; Xamarin.Forms keeps all four sides.
        /// </summary>
        public Thickness(double left, double top, double right, double bottom)
        {
            Top = top;
        }

        public double Top { get; }
    }

    public class ImageSource
    {
        public string Resource { get; private set; }
        public Uri Uri { get; private set; }

        public static ImageSource FromResource(string resource)
        {
            return new ImageSource { Resource = resource };
        }

        /// <summary>
        /// Any string becomes a Uri source here; Xamarin.Forms makes a file source for strings that
        /// are not absolute URIs.
        /// </summary>
        public static implicit operator ImageSource(string source)
        {
            return new ImageSource { Uri = new Uri(source, UriKind.RelativeOrAbsolute) };
        }
    }

    public class WebViewSource
    {
        public Uri Url { get; private set; }

        public static implicit operator WebViewSource(Uri url)
        {
            return new WebViewSource { Url = url };
        }
    }

    public interface IValueConverter
    {
        object Convert(object value, Type targetType, object parameter, CultureInfo culture);
        object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);
    }

    public class ResourceDictionary : Dictionary<string, object>
    {
    }

    public class DataTemplate
    {
        Func<object> loadTemplate;

        public DataTemplate(Func<object> loadTemplate)
        {
            this.loadTemplate = loadTemplate;
        }

        public object CreateContent()
        {
            return loadTemplate();
        }
    }

    public class TapGestureRecognizer
    {
        public event EventHandler Tapped;

        /// <summary>
        /// Only raises Tapped, with empty arguments, and throws when nothing is subscribed;
        /// Xamarin.Forms also runs the recognizer's Command and skips a missing handler.
        /// </summary>
        public void SendTapped(View sender)
        {
            Tapped(sender, EventArgs.Empty);
        }
    }

    public class Image : View
    {
        public ImageSource Source { get; set; }
    }

    public class Label : View
    {
        public string Text { get; set; }
        public double FontSize { get; set; }
    }

    public class ActivityIndicator : View
    {
        public bool IsRunning { get; set; }
    }

    public class WebView : View
    {
        public WebViewSource Source { get; set; }
    }

    public class StackLayout : View
    {
        public IList<View> Children { get; } = new List<View>();

        public override IEnumerable<Element> LogicalChildren
        {
            get { return Children; }
        }
    }

    public class TextCell : Element
    {
        public string Text { get; set; }
        public string Detail { get; set; }
    }

    public class SelectedItemChangedEventArgs : EventArgs
    {
        public SelectedItemChangedEventArgs(object selectedItem)
        {
            SelectedItem = selectedItem;
        }

        public object SelectedItem { get; }
    }

    public class ListView : View
    {
        object selectedItem;

        public IEnumerable ItemsSource { get; set; }
        public DataTemplate ItemTemplate { get; set; }
        public event EventHandler<SelectedItemChangedEventArgs> ItemSelected;

        public object SelectedItem
        {
            get { return selectedItem; }
            set
            {
                if (selectedItem == value)
                    return;
                selectedItem = value;
                ItemSelected?.Invoke(this, new SelectedItemChangedEventArgs(value));
            }
        }
    }
}
