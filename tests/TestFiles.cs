using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using NuGetFeed;
using Privobex.NuGet.Packages;
using Privobex.NuGet.Packages.IO;

namespace Privobex.Tests
{
    /// <summary>
    /// Temporary folders, packages built for a test, and the stand-in feed on a free port.
    /// </summary>
    internal static class TestFiles
    {
        public static string NewFolder()
        {
            var folder = Path.Combine(Path.GetTempPath(), "privobex-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// Writes a .nupkg with a nuspec (dependenciesXml goes inside its dependencies element) and
        /// each named file holding its own name.
        /// </summary>
        public static string WritePackage(string file, string id, string version, string dependenciesXml, params string[] files)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            using (var zip = ZipFile.Open(file, ZipArchiveMode.Create))
            {
                using (var writer = new StreamWriter(zip.CreateEntry(id + ".nuspec").Open()))
                    writer.Write(
                        "<?xml version=\"1.0\"?><package xmlns=\"http://schemas.microsoft.com/packaging/2011/08/nuspec.xsd\"><metadata>" +
                        "<id>" + id + "</id><version>" + version + "</version><title>" + id + " title</title>" +
                        "<authors>Ann, Bob</authors><requireLicenseAcceptance>true</requireLicenseAcceptance>" +
                        "<dependencies>" + dependenciesXml + "</dependencies></metadata></package>");
                foreach (var name in files)
                    using (var writer = new StreamWriter(zip.CreateEntry(name).Open()))
                        writer.Write(name);
            }
            return file;
        }

        /// <summary>
        /// The feed's one package with that id and version.
        /// </summary>
        public static NuGetPackage Get(NuGetFeedClient client, string id, string version)
        {
            var options = new PackageQueryOptions();
            options.PropertyValues["Id"] = id;
            options.PropertyValues["Version"] = version;
            return client.DownloadPackagesList(options).Single();
        }

        public static string SamplePackages
        {
            get
            {
                var folder = AppContext.BaseDirectory;
                while (!Directory.Exists(Path.Combine(folder, "stubs", "NuGetFeed", "packages")))
                    folder = Path.GetDirectoryName(folder);
                return Path.Combine(folder, "stubs", "NuGetFeed", "packages");
            }
        }

        public static FeedServer StartFeed(string folder, int pageLimit)
        {
            var server = new FeedServer(folder, FreePort(), pageLimit);
            server.Start();
            return server;
        }

        public static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }

    /// <summary>
    /// The stand-in feed on the sample packages, two entries a page, shared by a test class.
    /// </summary>
    public sealed class SampleFeed : IDisposable
    {
        private readonly FeedServer server = TestFiles.StartFeed(TestFiles.SamplePackages, 2);

        public string BaseUrl { get { return this.server.BaseUrl; } }

        public void Dispose()
        {
            this.server.Dispose();
        }
    }
}
