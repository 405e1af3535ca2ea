/*
 * Drives the app through the phone's command loop and checks what it prints. Each test calls Run
 * with phone commands, then compares the captured console lines against text built from Portal,
 * Index and the machine name. Those lines are loaded pages, alerts, push calls and URIs sent
 * outside the app. The machine name is what the device info returns as its Id. Some tests also
 * read static app state afterwards, such as SchoolPage.PlayerId or the current MainPage.
 */
using System;
using System.IO;
using System.Linq;
using Dratelor;
using Xamarin.Forms;
using Xunit;

// The app as the phone runs it: MainActivity launched by the stand-in phone, one command a line.
// One class, so that the tests, which share the app's static state, run one after another.
public class PhoneTests
{
    const string Portal = "https://school-portal.example/School/";
    const string Index = "loaded https://school-portal.example/IndexForApp.html";
    static readonly string NL = Environment.NewLine;
    static readonly string DeviceId = Environment.MachineName;

    /// <summary>
    /// Joins the commands with newlines and sends Console output to a fresh StringWriter. It
    /// returns everything printed while one newly created MainActivity runs, and Console stays
    /// redirected after the call.
    /// </summary>
    static string Run(params string[] commands)
    {
        var output = new StringWriter();
        Console.SetOut(output);
        Phone.Run(new StringReader(string.Join("\n", commands)));
        return output.ToString();
    }

    [Fact]
    public void LaunchStoresTheDeviceIdStartsPushAndLoadsThePortal()
    {
        var output = Run();

        Assert.Equal(DeviceId, SchoolPage.PlayerId);
        Assert.IsType<SchoolPage>(((NavigationPage)Application.Current.MainPage).CurrentPage);
        // The trailing empty string makes the joined text end with a newline, so launch must print
        // exactly these four lines and nothing more.
        Assert.Equal(string.Join(NL, "push: initialised for YOUR_ONESIGNAL_APP_ID", "push: asked to allow notifications",
            "push: external user id " + DeviceId, Index, ""), output);
    }

    [Fact]
    public void FilesAndOutsideServicesOpenOutsideTheAppAndThePageStays()
    {
        var urls = new[] { ".pdf", ".xls", ".xlsx", ".doc", ".docx", ".jpg", ".jpeg", ".png", ".gif", ".ppt", ".pptx" }
            .Select(extension => Portal + "Files/homework" + extension)
            .Concat(new[] { Portal + "Report_ViewerStd.aspx?Id=3", "https://meet.google.com/abc-defg-hij",
                "https://us02web.zoom.us/j/812345", Portal + "FeeReceipt.aspx", Portal + "ReceiptGenerate.aspx" })
            .ToArray();

        var output = Run(urls.Select(url => "open " + url).ToArray());

        foreach (var url in urls)
            Assert.Contains("opened outside the app: " + url + NL, output);
        // Only the launch page appears as loaded, so none of these links loaded in the web view.
        Assert.Single(output.Split(NL), line => line.StartsWith("loaded "));
    }

    [Fact]
    public void StudentLoginSendsTheDeviceIdWithTheRegistrationNumber()
    {
        Assert.EndsWith("loaded " + Portal + "Student/PlayerIdSave.aspx?stdregno=123&playerId=" + DeviceId + NL,
            Run("open " + Portal + "Student/StudentIndex.aspx?Stdregno=123"));

        // With an empty registration number, no save page is loaded.
        Assert.DoesNotContain("PlayerIdSave", Run("open " + Portal + "Student/StudentIndex.aspx?Stdregno="));
    }

    [Fact]
    public void DashboardLoginEndsOnPlayerIdSaveWithTheDeviceId()
    {
        Assert.EndsWith("loaded " + Portal + "PageContent/PlayerIdSave.aspx?Id=45&playerId=" + DeviceId + NL,
            Run("open " + Portal + "PageContent/DashBoard.aspx?Id=45"));
    }

    [Fact]
    public void AfterALoginLandingLoginPagesGoToThanksUntilThanksIsSeen()
    {
        var output = Run("open " + Portal + "Student/StudentIndex.aspx?Stdregno=7", "open " + Portal + "Student/Login.aspx",
            "open " + Portal + "Student/StudentLogin.aspx");

        // Login.aspx after the landing page is replaced by Thanks.aspx, and the later
        // StudentLogin.aspx then loads as asked.
        Assert.EndsWith("loaded " + Portal + "Student/Thanks.aspx" + NL + "loaded " + Portal + "Student/StudentLogin.aspx" + NL, output);

        // The platform loads a navigation that is not cancelled, so the login page must not race the Thanks redirect.
        Run("open " + Portal + "Student/StudentIndex.aspx?Stdregno=7");
        // The navigation is raised by hand so that Cancel can be read straight from what the app's
        // handler set.
        var login = new WebNavigatingEventArgs(WebNavigationEvent.NewPage, new UrlWebViewSource { Url = Portal + "Student/Login.aspx" }, Portal + "Student/Login.aspx");
        ((IWebViewController)Application.Current.Descendants().OfType<WebView>().First()).SendNavigating(login);
        Assert.True(login.Cancel);
    }

    [Fact]
    public void ALostConnectionWarnsAndAReturnedOneDoesNot()
    {
        // The printed alert carries the title, the message and the cancel label in brackets.
        Assert.EndsWith("alert: Warning Message: Please check your Internet connection [OK]" + NL, Run("offline"));

        Assert.DoesNotContain("alert:", Run("online"));
    }

    [Fact]
    public void BackStepsThroughWebHistoryThenFinishesTheActivity()
    {
        var output = Run("open " + Portal + "News.aspx", "back", "back", "open " + Portal + "Events.aspx");

        // Launch loads Index, and opening News makes the history Index, News. The first back pops
        // both entries and reopens Index, which prints it again. The second back finds nothing to
        // go back to, so the activity finishes, and the final open is never read.
        Assert.EndsWith("loaded " + Portal + "News.aspx" + NL + Index + NL + "activity finished" + NL, output);
    }

    [Fact]
    public void SentToTheBackgroundTheAppCloses()
    {
        // Pausing closes the app, and the open after it is never read because the loop stops once
        // the activity is finishing.
        Assert.EndsWith(Index + NL + "activity finished" + NL, Run("home", "open " + Portal + "News.aspx"));
    }
}
