/*
 * Integration tests for downloading, extracting and installing packages against a sample feed. The
 * feed is shared by the whole class through an xUnit fixture. The feed client is built from the
 * fixture's base URL. Each test uses its own temporary folder. Downloads, extraction and installs
 * run in the background, so every test subscribes to completion events before Start and then waits
 * with a 30-second timeout.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Privobex.NuGet;
using Privobex.NuGet.Packages;
using Privobex.NuGet.Packages.Installation;
using Privobex.NuGet.Packages.IO;
using Xunit;

namespace Privobex.Tests
{
    public class InstallTests : IClassFixture<SampleFeed>
    {
        private readonly NuGetFeedClient client;

        public InstallTests(SampleFeed feed)
        {
            // Each test gets a new client, but all of them talk to the same running feed.
            this.client = new NuGetFeedClient(feed.BaseUrl);
        }

        /// <summary>
        /// Builds a package from its properties alone. A null download URL is used to force a
        /// failed download, or where only extraction is tested.
        /// </summary>
        private static NuGetPackage Package(string id, string version, string downloadUrl)
        {
            return new NuGetPackage(
                new NuGetPackagePropertyInfo("Id", id),
                new NuGetPackagePropertyInfo("Version", SemanticVersion.Parse(version)),
                new NuGetPackagePropertyInfo("DownloadUrl", typeof(string), downloadUrl));
        }

        /// <summary>
        /// Counts DownloadCompleted events until count have arrived and records each package's
        /// error (null on success), keyed by id. The handler is attached before Start so no event
        /// is missed. The started action runs after Start, for example to cancel.
        /// </summary>
        private static ConcurrentDictionary<string, Exception> Download(PackageDownloader downloader, int count, Action started)
        {
            var completed = new ConcurrentDictionary<string, Exception>();
            var done = new CountdownEvent(count);
            downloader.DownloadCompleted += (s, e) =>
            {
                completed[e.Package.Id] = e.Error;
                done.Signal();
            };
            downloader.Start();
            started();
            Assert.True(done.Wait(30000));
            return completed;
        }

        [Fact]
        public void DownloadsPackagesIntoTheirFolders()
        {
            var target = TestFiles.NewFolder();
            var starting = 0;
            var ended = 0;
            // It starts at -1, so the assertion fails if TaskCompleted never fires.
            var endedAtTaskCompleted = -1;
            var appDone = new ManualResetEventSlim();
            var downloader = new PackageDownloader { Packages = new[] { TestFiles.Get(this.client, "Sample.App", "1.0.0"), Package("NoUrl", "1.0", null) }, TargetPath = target };
            // the first download ends before Start reaches the second package
            downloader.DownloadStarting += (s, e) => { if (Interlocked.Increment(ref starting) == 2) { appDone.Wait(30000); Thread.Sleep(200); } };
            downloader.DownloadCompleted += (s, e) => { Interlocked.Increment(ref ended); appDone.Set(); };
            // This records how many downloads had finished when TaskCompleted fired. The expected
            // value is 2, which shows TaskCompleted fires after every DownloadCompleted.
            downloader.TaskCompleted += (s, e) => endedAtTaskCompleted = ended;

            var completed = Download(downloader, 2, () => { });

            Assert.Equal(2, starting);
            Assert.Equal(2, endedAtTaskCompleted);
            Assert.False(downloader.IsRunning);
            Assert.Null(completed["Sample.App"]);
            // A package with no download URL fails with InvalidOperationException instead of
            // stopping the other download.
            Assert.IsType<InvalidOperationException>(completed["NoUrl"]);
            // The download is saved as <id>.<version>/<id>.<version>.nupkg under the target
            // folder.
            Assert.Equal("Sample.App", NuGetPackage.ReadFromNupkgFile(Path.Combine(target, "Sample.App.1.0.0", "Sample.App.1.0.0.nupkg")).Id);
        }

        [Fact]
        public void FailedAndCanceledDownloadsAreReported()
        {
            // This listener is started but never accepts or answers, so a request to its port
            // hangs until the download is canceled.
            var silent = new TcpListener(IPAddress.Loopback, 0);
            silent.Start();
            try
            {
                // A real download URL with the id swapped out points to a package the feed does
                // not have, which ends in a WebException.
                var missing = TestFiles.Get(this.client, "Sample.Log", "1.2").GetPropertyValueOrDefault<string>("DownloadUrl").Replace("Sample.Log", "Sample.Gone");
                var downloader = new PackageDownloader
                {
                    Packages = new[] { Package("Slow", "1.0", "http://127.0.0.1:" + ((IPEndPoint)silent.LocalEndpoint).Port + "/slow.nupkg"), Package("Gone", "1.0", missing) },
                    TargetPath = TestFiles.NewFolder()
                };

                // The half-second wait lets both requests begin before Cancel. The hanging one
                // then reports OperationCanceledException.
                var completed = Download(downloader, 2, () => { Thread.Sleep(500); downloader.Cancel(); });

                Assert.IsType<WebException>(completed["Gone"]);
                Assert.IsType<OperationCanceledException>(completed["Slow"]);
            }
            finally
            {
                silent.Stop();
            }
        }

        [Fact]
        public void ExtractsOnlyLibToolsAndContentAndRefusesClimbingEntries()
        {
            var target = TestFiles.NewFolder();
            // The entry path climbs out of the package folder. The extractor must reject it with
            // InvalidDataException and write nothing outside the target.
            TestFiles.WritePackage(Path.Combine(target, "Evil.1.0", "Evil.1.0.nupkg"), "Evil", "1.0", "", "lib/../../evil.txt");
            // The build/ entry, the root-level file and the nuspec are not extracted. Only lib,
            // tools and content are copied next to the .nupkg.
            TestFiles.WritePackage(Path.Combine(target, "Good.1.0", "Good.1.0.nupkg"), "Good", "1.0", "",
                "lib/net45/a.txt", "tools/b.txt", "content/sub/c.txt", "build/d.targets", "other.txt");
            var errors = new ConcurrentDictionary<string, Exception>();
            var done = new ManualResetEventSlim();
            var extractor = new PackageExtractor { Packages = new[] { Package("Evil", "1.0", null), Package("Good", "1.0", null) }, TargetPath = target };
            extractor.ExtractionCompleted += (s, e) => errors[e.Package.Id] = e.Error;
            extractor.TaskCompleted += (s, e) => done.Set();

            extractor.Start();

            Assert.True(done.Wait(30000));
            Assert.IsType<InvalidDataException>(errors["Evil"]);
            Assert.False(File.Exists(Path.Combine(target, "evil.txt")));
            Assert.Null(errors["Good"]);
            var files = Directory.GetFiles(Path.Combine(target, "Good.1.0"), "*", SearchOption.AllDirectories)
                .Select(f => Path.GetRelativePath(Path.Combine(target, "Good.1.0"), f).Replace('\\', '/')).OrderBy(f => f, StringComparer.Ordinal);
            // With ordinal order, uppercase "G" (71) sorts before lowercase "c" (99), so the
            // .nupkg comes first.
            Assert.Equal(new[] { "Good.1.0.nupkg", "content/sub/c.txt", "lib/net45/a.txt", "tools/b.txt" }, files);
        }

        [Fact]
        public void InstallsPackagesWithTheirDependencies()
        {
            var target = TestFiles.NewFolder();
            InstallCompleteEventArgs result = null;
            var downloaded = new ConcurrentBag<string>();
            var installed = new ConcurrentBag<string>();
            var messages = new ConcurrentQueue<string>();
            var installer = new PackageInstaller { Feed = this.client, TargetPath = target, Packages = new[] { new PackageImport("Sample.App", SemanticVersion.Parse("1.0.0"), null) } };
            var metadata = 0;
            // This records the number of packages in the resolved metadata: the import plus its
            // two dependencies.
            installer.MetadataReceived += (s, e) => metadata = e.Packages.Count;
            installer.PackageDownloadComplete += (s, e) => downloaded.Add(e.Package.Id);
            installer.PackageInstallComplete += (s, e) => installed.Add(e.Package.Id);
            installer.ProgressChanged += (s, e) => messages.Enqueue(e.Message);
            installer.InstallComplete += (s, e) => result = e;

            installer.Start();
            // The run keeps the imports it had at Start. The result lists Sample.Log 1.2 as a
            // dependency and never the 1.0 assigned here.
            installer.Packages = new[] { new PackageImport("Sample.Log", SemanticVersion.Parse("1.0"), null) };
            installer.WaitUntilDone();

            Assert.Empty(result.Failed);
            Assert.Equal(new[] { "Sample.App 1.0.0", "Sample.Core 1.5", "Sample.Log 1.2" }, result.Succeeded.Select(p => p.Id + " " + p.Version).OrderBy(s => s));
            Assert.Equal(3, metadata);
            Assert.Equal(3, downloaded.Count);
            Assert.Equal(3, installed.Count);
            Assert.Contains(messages, m => m.StartsWith("Getting package metadata from"));
            Assert.True(File.Exists(Path.Combine(target, "Sample.App.1.0.0", "content", "readme.txt")));
            Assert.True(File.Exists(Path.Combine(target, "Sample.Core.1.5", "lib", "net45", "Sample.Core.txt")));
            Assert.True(File.Exists(Path.Combine(target, "Sample.Log.1.2", "lib", "net45", "Sample.Log.txt")));
            // Installing extracts only lib, tools and content, so the sample app's build folder is
            // never created.
            Assert.False(Directory.Exists(Path.Combine(target, "Sample.App.1.0.0", "build")));
        }

        [Fact]
        public void AnImportTheFeedLacksEndsInFailed()
        {
            InstallCompleteEventArgs result = null;
            var errors = new ConcurrentQueue<string>();
            var imports = new[] { new PackageImport("Sample.App", SemanticVersion.Parse("1.0.0"), null), new PackageImport("Sample.{Missing}", SemanticVersion.Parse("1.0"), null) };
            // An empty import list is valid and completes straight away.
            var installer = new PackageInstaller { Feed = this.client, TargetPath = TestFiles.NewFolder(), Packages = new PackageImport[0] };
            installer.ProgressChanged += (s, e) => { if (e.Level == LogMessageLevel.Error) errors.Enqueue(e.Message); };
            installer.InstallComplete += (s, e) => result = e;
            // nothing requested: done at once, and a second run waits for its own completion
            installer.Start();
            installer.WaitUntilDone();
            // The result is cleared so the assertions below can only see the second run's
            // InstallComplete.
            result = null;
            installer.Packages = imports;

            installer.Start();

            // WaitHandle is the same signal WaitUntilDone uses, here with a timeout.
            Assert.True(installer.WaitHandle.WaitOne(30000));
            Assert.Empty(result.Succeeded);
            // One missing import fails the whole request. Both imports, including the one the feed
            // has, end in Failed, in the order they were given.
            Assert.Equal(imports, result.Failed);
            Assert.Contains(errors, m => m.Contains("Sample.{Missing}"));
        }
    }
}
