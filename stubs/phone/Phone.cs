// Plain stand-in for the phone: runs App, lays the page on top out, prints it as text with each
// touchable numbered, and takes typed commands: tap N, rotate, airplane, an empty line to look again.
using System;
using System.Collections.Generic;
using C.Talvitec;
using DLToolkit.Forms.Controls;
using Plugin.Connectivity;
using Xamarin.Forms;

public class Phone
{
    List<Action> touchables = new List<Action>();
    App app;
    bool landscape;

    public static void Main(string[] args)
    {
        var phone = new Phone(args[0], args.Length > 1 && args[1] == Device.iOS);
        string line = "";
        do
            phone.Command(line);
        while ((line = Console.ReadLine()) != null);
    }

    public Phone(string server, bool iOS)
    {
        if (iOS)
            Device.RuntimePlatform = Device.iOS;
        App.ServerUrl = server;
        app = new App();
    }

    public void Command(string line)
    {
        int number;
        if (line.StartsWith("tap ") && int.TryParse(line.Substring(4), out number) && number >= 1 && number <= touchables.Count)
            touchables[number - 1]();
        else if (line == "rotate")
            landscape = !landscape;
        else if (line == "airplane")
            CrossConnectivity.Current.IsConnected = !CrossConnectivity.Current.IsConnected;
        var modals = app.MainPage.Navigation.ModalStack;
        var page = modals.Count > 0 ? modals[modals.Count - 1] : app.MainPage;
        // Screen size is fixed here: 360 by 640 upright, swapped when rotated.
        page.Layout(landscape ? 640 : 360, landscape ? 360 : 640);
        touchables.Clear();
        Console.WriteLine("== " + page.GetType().Name + (landscape ? ", landscape" : ", portrait") + ", top padding " + page.Padding.Top
            + (CrossConnectivity.Current.IsConnected ? "" : ", offline"));
        Print(page, "");
    }

    void Print(Element element, string indent)
    {
        if (element is VisualElement visual && !visual.IsVisible)
            return;
        if (element is Image image)
        {
            var touch = image.GestureRecognizers.Count > 0 ? Touch(() => image.GestureRecognizers[0].SendTapped(image)) : "";
            var source = image.Source == null ? "none" : image.Source.Uri != null ? image.Source.Uri.OriginalString
                : image.Source.Resource + (typeof(App).Assembly.GetManifestResourceInfo(image.Source.Resource) != null ? " (present)" : " (missing)");
            Console.WriteLine(indent + touch + "image " + source);
        }
        if (element is Label label)
            Console.WriteLine(indent + "label: " + label.Text);
        if (element is ActivityIndicator spinner && spinner.IsRunning)
            Console.WriteLine(indent + "spinner");
        if (element is WebView web)
            Console.WriteLine(indent + "web page: " + web.Source.Url);
        if (element is FlowListView grid)
        {
            Console.WriteLine(indent + "grid, " + grid.FlowColumnCount + " columns");
            for (int i = 0; grid.FlowItemsSource != null && i < grid.FlowItemsSource.Count; i++)
            {
                if (i % grid.FlowColumnCount == 0)
                    Console.WriteLine(indent + "  row");
                var cell = (View)grid.FlowColumnTemplate.CreateContent();
                cell.BindingContext = grid.FlowItemsSource[i];
                Print(cell, indent + "    ");
            }
        }
        else if (element is ListView list && list.ItemsSource != null)
        {
            foreach (var item in list.ItemsSource)
            {
                var cell = (TextCell)list.ItemTemplate.CreateContent();
                cell.BindingContext = item;
                Console.WriteLine(indent + Touch(() => list.SelectedItem = item) + cell.Text + " / " + cell.Detail + (list.SelectedItem == item ? " (selected)" : ""));
            }
        }
        foreach (var child in element.LogicalChildren)
            Print(child, indent + "  ");
    }

    string Touch(Action action)
    {
        touchables.Add(action);
        return "[" + touchables.Count + "] ";
    }
}
