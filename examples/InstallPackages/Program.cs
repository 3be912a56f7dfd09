/*
 * Installs packages named on the command line from a NuGet feed into a folder. Pairs of id and
 * version after the feed URL and target become PackageImports for a PackageInstaller. Its events
 * are printed, and the program waits on the installer's WaitHandle before reporting each success
 * and failure.
 */
using System;
using System.Collections.Generic;
using Privobex.NuGet;
using Privobex.NuGet.Packages;
using Privobex.NuGet.Packages.Installation;
using Privobex.NuGet.Packages.IO;

namespace InstallPackages
{
    /// <summary>
    /// Usage: InstallPackages &lt;feed url&gt; &lt;target folder&gt; &lt;id&gt; &lt;version&gt; [&lt;id&gt; &lt;version&gt; ...]
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            // At least one id and version pair is needed, and arguments must come in pairs, so
            // five arguments (a dangling id) is a usage error. Exit code 2 marks bad usage.
            if (args.Length < 4 || args.Length % 2 != 0)
            {
                Console.Error.WriteLine("usage: InstallPackages <feed url> <target folder> <id> <version> [<id> <version> ...]");
                return 2;
            }

            var imports = new List<PackageImport>();
            for (int i = 2; i < args.Length; i += 2)
                imports.Add(new PackageImport(args[i], SemanticVersion.Parse(args[i + 1]), null));

            InstallCompleteEventArgs result = null;
            var installer = new PackageInstaller
            {
                Feed = new NuGetFeedClient(args[0]),
                TargetPath = args[1],
                Packages = imports
            };
            installer.ProgressChanged += (s, e) => Console.WriteLine("[{0}] {1}", e.Level, e.Message);
            installer.MetadataReceived += (s, e) => Console.WriteLine(e.Message);
            installer.PackageDownloadComplete += (s, e) => Console.WriteLine(e.Message);
            installer.PackageInstallComplete += (s, e) => Console.WriteLine(e.Message);
            // The handler stores the result that is read after the wait. The exit code is 0 only
            // when no import failed.
            installer.InstallComplete += (s, e) => result = e;

            installer.Start();
            installer.WaitHandle.WaitOne();

            foreach (var package in result.Succeeded)
                Console.WriteLine("Installed: {0} {1}", package.Id, package.Version);
            foreach (var import in result.Failed)
                Console.WriteLine("Failed: {0} {1}", import.Id, import.Version);
            return result.Failed.Count == 0 ? 0 : 1;
        }
    }
}
