// Example host: starts PVSettingSoft7k2 in the Android stand-in, prints its screen and toasts,
// and runs the commands typed on standard input (show, tap ID, type ID TEXT, item ID N, select ID N,
// page ID N, back, wait SECONDS, quit).
using System;
using System.Text;
using StandIn;

static class Program
{
    static void Main()
    {
        Console.OutputEncoding = new UTF8Encoding(false);
        Host.Start(typeof(PVSettingSoft7k2.MainActivity).Assembly, Console.Out);
        Host.Command("show");
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            Host.Command(line);
        Host.Command("quit");
        Environment.Exit(0);
    }
}
