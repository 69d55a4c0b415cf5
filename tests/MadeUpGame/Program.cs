using System;
using System.IO;
using System.Linq;
using System.Threading;

namespace MadeUpGame
{
    /// <summary>
    /// The game of the tests: writes its arguments to arguments.txt beside it, then waits until a
    /// file named "end" appears there, or its folder is gone. With /exit it ends at once (a
    /// prerequisite's installer); with /fail too, with exit code 1 (one that failed).
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            var folder = AppDomain.CurrentDomain.BaseDirectory;
            File.WriteAllText(Path.Combine(folder, "arguments.txt"), string.Join(" ", args));
            while (!args.Contains("/exit") && !args.Contains("/fail") && !File.Exists(Path.Combine(folder, "end")) && Directory.Exists(folder))
            {
                Thread.Sleep(50);
            }

            return args.Contains("/fail") ? 1 : 0;
        }
    }
}
