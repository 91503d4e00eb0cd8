// Stand-in for the phone's launcher and touch screen: starts the app, then reads one command a line from standard input and prints the screen after each.
using System;
using System.IO;

namespace EvveVik.Phone
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var data = StandIn.Device.DefaultDataDir;
            var at = Array.IndexOf(args, "--data");
            if (at >= 0 && at + 1 < args.Length)
                data = args[at + 1];
            var app = typeof(global::EvveVik.Android.Resource).Assembly;
            Console.Write(StandIn.Phone.Boot(app, Path.Combine(AppContext.BaseDirectory, "Resources"), data));
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (Console.IsInputRedirected)
                    Console.WriteLine("> " + line);
                var screen = StandIn.Phone.Run(line);
                if (screen == null)
                    break;
                Console.Write(screen);
            }
        }
    }
}
