// Stand-in for a NuGet v2 feed server: serves the .nupkg files of a folder on 127.0.0.1.
using System;
using System.Threading;

namespace NuGetFeed
{
    public static class Program
    {
        /// <summary>
        /// Usage: NuGetFeed &lt;packages folder&gt; &lt;port&gt; [&lt;page limit&gt;]
        /// </summary>
        public static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: NuGetFeed <packages folder> <port> [<page limit>]");
                return 2;
            }

            using (var server = new FeedServer(args[0], int.Parse(args[1]), args.Length > 2 ? int.Parse(args[2]) : 100))
            {
                server.Start();
                Console.WriteLine("Serving {0} packages at {1}", server.PackageCount, server.BaseUrl);
                Thread.Sleep(Timeout.Infinite);
            }
            return 0;
        }
    }
}
