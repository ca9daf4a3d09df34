/*
 * Drives the app through Phone, reading its console output as the screen, against one Server on a
 * free local port that every test shares. Expected titles, texts and links come from the same
 * data.json the server serves by default, so the tests follow the data. Each test gets a new Phone
 * and App and its own captured console. Run clears the capture before each command, Tap picks a
 * touchable number from the last screen, and Loaded waits out asynchronous loads. The console,
 * connectivity and the App's server address are process-wide statics, so tests run one at a time.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using System.Threading;
using Plugin.Connectivity;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each job driven through the phone stand-in, as a user taps it, against the server stand-in started in-process.
public class JobTests
{
    static string server = Server.Start(new[] { "--urls", "http://127.0.0.1:0", "--Logging:LogLevel:Default=Warning" }).Urls.First() + "/mobile/";
    static JsonNode data = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data.json")));
    StringWriter screen = new StringWriter();
    Phone phone;

    public JobTests()
    {
        Console.SetOut(screen);
        // Connectivity is static, so an airplane toggle in an earlier test would otherwise carry
        // over.
        CrossConnectivity.Current.IsConnected = true;
        phone = new Phone(server, false);
    }

    string Run(string command)
    {
        // Clearing first makes the result hold only this command's output: any line the tap
        // printed (Opening, Alert, Mail to) and then the redrawn screen.
        screen.GetStringBuilder().Clear();
        phone.Command(command);
        return screen.ToString();
    }

    // Taps what stands on the line that holds text, or, for a cell's label, on the line above it.
    string Tap(string text)
    {
        var lines = screen.ToString().Split('\n');
        var i = Array.FindIndex(lines, l => l.Contains(text));
        // The matched line comes first in the joined text, so its own [N] wins. A label under an
        // image has none, so the image's number on the line above is used, e.g. "[3] image …" then
        // "label: Hakkımda" gives "tap 3". Tap reads the previous command's screen, so a Run must
        // come before it.
        var number = Regex.Match(lines[i] + lines[i - 1], @"\[(\d+)\]").Groups[1].Value;
        return Run("tap " + number);
    }

    string Loaded()
    {
        var output = Run("");
        // Redraws every 50 ms while a spinner shows, giving up after 100 tries (about 5 s) and
        // returning the last screen anyway.
        for (int i = 0; i < 100 && output.Contains("spinner"); i++)
        {
            Thread.Sleep(50);
            output = Run("");
        }
        return output;
    }

    [Fact]
    public void StartsOnHomePageWithMenu()
    {
        var output = Run("");
        Assert.StartsWith("== HomePage", output);
        // The menu labels in screen order on Android; the iPhone test expects one more, FaceTime.
        Assert.Equal(new[] { "Hakkımda", "Tedaviler", "Seminerler", "Kurs", "Videolar", "Randevu Al", "Resim Gönder", "Bize Ulaşın", "Adres", "Facebook",
            "Instagram", "Twitter", "Youtube", "E-Posta", "Skype", "Whatsapp", "Viber", "SMS Gönder", "Hemen Ara" },
            Regex.Matches(output, @"label: (.*)").Select(m => m.Groups[1].Value.Trim()));
        // Every menu image must carry a touch number and be an embedded resource under
        // C.Talvitec.images.
        Assert.Equal(19, Regex.Matches(output, @"\] image C\.Talvitec\.images\.\S+ \(present\)").Count);
        Assert.DoesNotContain("missing", output);
    }

    [Theory]
    [InlineData("Hakkımda", "hakkimda", "0001-valneDex.png")]
    [InlineData("Bize Ulaşın", "iletisim", "contact.jpg")]
    public void PageOpensWithImagesAndBackClosesIt(string title, string page, string image)
    {
        Run("");
        var output = Tap(title);
        // The header names the type of the page on top of the modal stack, so this checks the
        // pushed page; tapping back.png must pop it again.
        Assert.StartsWith("== " + page, output);
        Assert.Contains("image C.Talvitec.images.logo.png (present)", output);
        Assert.Contains("image C.Talvitec.images." + image + " (present)", output);
        Assert.StartsWith("== HomePage", Tap("back.png"));
    }

    [Fact]
    public void TreatmentsListFromServerAndSelectionOpensDetail()
    {
        Run("");
        Tap("Tedaviler");
        var output = Loaded();
        foreach (var treatment in data["treatments"].AsArray())
            Assert.Contains((string)treatment["Title"] + " / " + (string)treatment["Short"], output);
        var selected = data["treatments"][1];
        output = Tap((string)selected["Title"]);
        Assert.StartsWith("== treatDetail", output);
        Assert.Contains("image " + (string)selected["ImageUrl"], output);
        Assert.Contains("label: " + (string)selected["Title"], output);
        Assert.Contains("label: " + (string)selected["Description"], output);
        output = Tap("back.png");
        Assert.StartsWith("== treatments", output);
        // On return, the list must show no selected row.
        Assert.DoesNotContain("(selected)", output);
    }

    [Theory]
    [InlineData("Seminerler", "seminer")]
    [InlineData("Kurs", "kurs")]
    [InlineData("Videolar", "video")]
    public void GalleryListsItsIconsItemsAndOpensTheirLinks(string title, string icon)
    {
        Run("");
        Tap(title);
        var output = Loaded();
        // Items come from language key 1. Every icon's items are checked, and each must appear
        // exactly when its icon is the one tapped.
        foreach (var item in data["gallery"]["1"].AsObject())
            foreach (var entry in item.Value.AsArray())
                Assert.Equal(item.Key == icon, output.Contains("label: " + (string)entry["Title"]));
        var last = data["gallery"]["1"][icon].AsArray().Last();
        // Tapping an item prints its Opening line before the redraw, and the gallery page stays on
        // top.
        Assert.StartsWith("Opening " + (string)last["LinkUrl"] + "\n== " + icon, Tap((string)last["Title"]));
    }

    [Theory]
    [InlineData("Tedaviler")]
    [InlineData("Seminerler")]
    [InlineData("Kurs")]
    [InlineData("Videolar")]
    public void ServerErrorStopsSpinnerWithAlert(string title)
    {
        // Replaces the constructor's phone with one whose requests go to /missing/, for which the
        // running server has no routes.
        phone = new Phone(server.Replace("/mobile/", "/missing/"), false);
        Run("");
        Tap(title);
        // The alert arrives asynchronously, so the raw capture is polled, without redrawing, for
        // about 5 s at most.
        for (int i = 0; i < 100 && !screen.ToString().Contains("Alert: "); i++)
            Thread.Sleep(50);
        Assert.Contains("Alert: Uyarı! Internet Bağlantınızı Kontrol Ediniz. [Tamam]", screen.ToString());
        // A fresh redraw must show no running spinner.
        Assert.DoesNotContain("spinner", Run(""));
    }

    [Theory]
    [InlineData("Randevu Al", "mobileAppOnlineAppointment.php")]
    [InlineData("Resim Gönder", "mobileAppImageSend.php")]
    public void WebPageAtConfiguredServer(string title, string page)
    {
        Run("");
        // The web view's address must be built from the configured server address.
        Assert.Contains("web page: " + server + page, Tap(title));
    }

    [Theory]
    [InlineData("Adres", "Opening https://goo.gl/maps/SampleClinic")]
    [InlineData("Facebook", "Opening https://www.facebook.com/sampleclinic")]
    [InlineData("Instagram", "Opening https://www.instagram.com/valnedex/")]
    [InlineData("Twitter", "Opening https://twitter.com/valnedex")]
    [InlineData("Youtube", "Opening https://www.youtube.com/user/Drvalnedex")]
    [InlineData("Whatsapp", "Opening https://api.whatsapp.com/send?phone=905550000000")]
    [InlineData("Skype", "Opening skype:sampleclinic@mail.example?call")]
    [InlineData("Viber", "Opening viber://add?05550000000=05550000000")]
    [InlineData("E-Posta", "Mail to info@clinic.example")]
    [InlineData("SMS Gönder", "SMS to +905550000000")]
    [InlineData("Hemen Ara", "Calling +902120000000")]
    public void PhoneOpensLinkOrMessage(string title, string line)
    {
        Run("");
        // The action's console line comes first, then the HomePage redraw.
        Assert.StartsWith(line + "\n== HomePage", Tap(title));
    }

    [Fact]
    public void OnIPhoneFaceTimeAppleMapsAndTopPadding()
    {
        // Runs Phone's Main in its own dotnet process, so setting the static platform to iOS
        // cannot reach the other tests.
        var start = new ProcessStartInfo("dotnet", typeof(Phone).Assembly.Location + " " + server + " iOS") { RedirectStandardInput = true, RedirectStandardOutput = true };
        using var process = Process.Start(start);
        process.StandardInput.Write("tap 9\ntap 20\nrotate\n");
        process.StandardInput.Close();
        // Closing input ends Main's loop. Split on "== ", index 0 is empty. Index 1 is the first
        // draw plus the line printed by tap 9. Index 2 ends with tap 20's line, index 3 is the
        // redraw after it, and index 4 follows rotate.
        var screens = process.StandardOutput.ReadToEnd().Split("== ");
        // On iOS the home page has a top padding of 20 upright and 0 in landscape, and one extra
        // label.
        Assert.StartsWith("HomePage, portrait, top padding 20", screens[1]);
        Assert.Equal(20, Regex.Matches(screens[1], "label: ").Count);
        Assert.Contains("label: FaceTime", screens[1]);
        Assert.EndsWith("Opening http://maps.apple.com/?q=Obravik+Talvitec\n", screens[1]);
        Assert.EndsWith("Opening facetime-audio:+905550000000\n", screens[2]);
        Assert.StartsWith("HomePage, landscape, top padding 0", screens[4]);
    }

    [Theory]
    [InlineData("Tedaviler", "HomePage")]
    [InlineData("Seminerler", "HomePage")]
    [InlineData("Kurs", "HomePage")]
    [InlineData("Videolar", "HomePage")]
    [InlineData("Randevu Al", "HomePage")]
    [InlineData("Resim Gönder", "HomePage")]
    [InlineData("Bize Ulaşın", "iletisim")]
    public void OfflineRefusesPagesThatNeedConnection(string title, string page)
    {
        // Switches connectivity off (the constructor resets it to on) and draws the screen Tap
        // will read.
        Run("airplane");
        var output = Tap(title);
        Assert.Contains("== " + page, output);
        // Pages that need the network print the offline alert before the redraw and leave HomePage
        // on top; Bize Ulaşın opens without it.
        Assert.Equal(page == "HomePage", output.StartsWith("Alert: Uyarı! Internet Bağlantınızı Kontrol Ediniz. [Tamam]"));
    }

    [Fact]
    public void RotationChangesColumns()
    {
        // The home grid has 4 columns upright and 6 in landscape. Kurs opens while in landscape
        // and shows 3 columns; rotating back gives 2.
        Assert.Contains("grid, 4 columns", Run(""));
        Assert.Contains("grid, 6 columns", Run("rotate"));
        Tap("Kurs");
        Assert.Contains("grid, 3 columns", Loaded());
        Assert.Contains("grid, 2 columns", Run("rotate"));
    }
}
