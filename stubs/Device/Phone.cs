// Stand-in phone: launches MainActivity, then takes one command a line from its input
// (open URL, back, home, offline, online) until the input ends or the activity finishes.
using System;
using System.IO;
using Dratelor.Droid;
using Plugin.Connectivity;

public static class Phone
{
    static void Main() => Run(Console.In);

    public static void Run(TextReader input)
    {
        var activity = new MainActivity();
        activity.Create(null);
        string line;
        while (!activity.IsFinishing && (line = input.ReadLine()) != null)
        {
            var command = line.Trim();
            if (command.StartsWith("open "))
                activity.Open(command.Substring(5).Trim());
            else if (command == "back")
                activity.OnBackPressed();
            else if (command == "home")
                activity.Pause();
            else if (command == "offline" || command == "online")
                CrossConnectivity.Current.OnConnectivityChanged(command == "online");
        }
    }
}
