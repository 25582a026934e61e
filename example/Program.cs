// The phone's part: it starts the app's launcher activity, then takes typed commands and prints the screen after each.
using System;
using Android.Host;

string help = "commands: tap <id or text> | menu <id> | up | back | network off | network on | screen | quit";
using var device = new Device(args.Length > 0 ? args[0] : "device-data");
device.Launch(typeof(Olevel_necta_exams.MainActivity).Assembly);
Console.Write(device.Screen());
// Waits up to five seconds for the splash screen to give way; if it has not, the loop still starts
// with whatever is on top.
device.RunUntil(() => device.Top?.GetType() != typeof(Olevel_necta_exams.SplashActivity), 5000);
device.Settle();
Console.Write(device.Screen());
Console.WriteLine(help);
// Stops once the last activity has finished or standard input closes.
for (string line; !device.Ended && (line = Console.ReadLine()) != null;)
{
    // Splitting into at most two parts keeps spaces in the target, so "tap Past papers" looks for
    // the whole text "Past papers".
    string[] words = line.Trim().Split(' ', 2);
    string rest = words.Length > 1 ? words[1].Trim() : "";
    try
    {
        switch (words[0])
        {
            case "tap":
                device.Tap(rest);
                break;
            case "menu":
                device.PickMenu(rest);
                break;
            case "up":
                device.Up();
                break;
            case "back":
                device.Back();
                break;
            case "network":
                // Any word but "on", including none at all, turns the network off.
                device.NetworkOn = rest == "on";
                break;
            case "screen":
                break;
            case "quit":
                return;
            default:
                Console.WriteLine(help);
                // An unknown command only reprints the help and skips the settle and redraw.
                continue;
        }
    }
    catch (HostException e)
    {
        Console.WriteLine(e.Message);
    }
    device.Settle();
    Console.Write(device.Screen());
}
