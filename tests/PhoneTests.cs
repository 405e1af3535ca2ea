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

        Assert.Equal(DeviceId, SchoolPage._variablePlayerIdIOS);
        Assert.IsType<SchoolPage>(((NavigationPage)Application.Current.MainPage).CurrentPage);
        Assert.Equal(string.Join(NL, "push: initialised for YOUR_ONESIGNAL_APP_ID", "push: asked to allow notifications",
            "push: external user id " + DeviceId, Index, ""), output);
    }
}
