using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Privobex.NuGet.Packages.Dependencies;
using Privobex.NuGet.Packages.IO;

namespace Privobex.NuGet.Packages.Installation
{
    /// <summary>
    /// Resolves the requested packages and their dependencies from the feed, downloads them
    /// together, extracts each on its own task, and reports which requested packages did not
    /// complete.
    /// </summary>
    public class PackageInstaller
    {
        /// <summary>
        /// Set when InstallComplete fires so callers can block on WaitUntilDone or WaitHandle; each
        /// Start resets it, so it stays signalled only until the next run.
        /// </summary>
        private ManualResetEventSlim installCompleteEvent = new ManualResetEventSlim();

        private List<PackageImport> imports;
        private ConcurrentBag<NuGetPackage> packagesCompleted;
        private PackageDownloader downloader;
        private int activeTasks;

        /// <summary>
        /// Initializes a new instance of the <see cref="PackageInstaller"/> class.
        /// </summary>
        public PackageInstaller()
        {
        }

        /// <summary>
        /// Raised when the feed has provided requested package metadata.
        /// </summary>
        public event EventHandler<PackageMetadataReceivedEventArgs> MetadataReceived;
        /// <summary>
        /// Raised when a package has been downloaded successfully.
        /// </summary>
        public event EventHandler<PackageProgressEventArgs> PackageDownloadComplete;
        /// <summary>
        /// Raised when a package has been installed successfully.
        /// </summary>
        public event EventHandler<PackageProgressEventArgs> PackageInstallComplete;
        /// <summary>
        /// Raised when an event occurs that affects the installation progress message.
        /// </summary>
        public event EventHandler<InstallProgressChangedEventArgs> ProgressChanged;
        /// <summary>
        /// Raised when all packages have been processed.
        /// </summary>
        public event EventHandler<InstallCompleteEventArgs> InstallComplete;

        /// <summary>
        /// The specific NuGet feed to use.
        /// </summary>
        public NuGetFeedClient Feed { get; set; }
        /// <summary>
        /// Gets or sets the packages to be downloaded.
        /// </summary>
        public IEnumerable<PackageImport> Packages { get; set; }
        /// <summary>
        /// The local path where packages will be downloaded to.
        /// </summary>
        public string TargetPath { get; set; }
        /// <summary>
        /// Gets a value indicating whether the installer is running.
        /// </summary>
        public bool IsRunning { get; private set; }
        /// <summary>
        /// Gets or sets a value indicating how dependencies should be resolved.
        /// </summary>
        public Dependencies.DependencyResolutionOptions DependencyResolutionOptions { get; set; }
        /// <summary>
        /// Gets a <see cref="WaitHandle"/> that can be used to signal when processing is complete.
        /// </summary>
        public WaitHandle WaitHandle
        {
            get { return this.installCompleteEvent.WaitHandle; }
        }

        /// <summary>
        /// Starts the installation.
        /// </summary>
        public void Start()
        {
            if (this.IsRunning)
                throw new InvalidOperationException("Packages are already being installed.");
            if (this.Feed == null)
                throw new InvalidOperationException("Feed has not been specified.");
            if (string.IsNullOrEmpty(this.TargetPath))
                throw new InvalidOperationException("Target path has not been specified.");

            this.IsRunning = true;
            this.installCompleteEvent.Reset();

            var packages = (this.Packages ?? Enumerable.Empty<PackageImport>()).ToList();
            // With nothing requested, completion is reported straight away and no feed call is
            // made.
            if (packages.Count == 0)
            {
                OnInstallComplete(new InstallCompleteEventArgs(Enumerable.Empty<NuGetPackage>(), Enumerable.Empty<PackageImport>()));
                this.IsRunning = false;
                return;
            }

            this.imports = packages;
            this.packagesCompleted = new ConcurrentBag<NuGetPackage>();

            // Metadata lookup, downloading and extraction all run off the calling thread; Start
            // returns once the first task is queued.
            Task.Factory.StartNew(this.GetDependencies);
        }
        /// <summary>
        /// Blocks the current thread and waits until installing has completed.
        /// </summary>
        public void WaitUntilDone()
        {
            // Throws only if no install was started; one that has already finished returns at once.
            if (!this.IsRunning && !this.installCompleteEvent.IsSet)
                throw new InvalidOperationException("Package installer is not running.");

            this.installCompleteEvent.Wait();
        }
        /// <summary>
        /// Blocks the current thread and waits until installing has completed,
        /// or a specified time interval passes.
        /// </summary>
        /// <param name="millisecondsTimeout">The number of milliseconds to wait, or <see cref="Timeout.Infinite"/> (-1) to wait indefinitely.</param>
        /// <returns>true if installing completed within the specific time interval; otherwise, false.</returns>
        public bool WaitUntilDone(int millisecondsTimeout)
        {
            if (!this.IsRunning && !this.installCompleteEvent.IsSet)
                throw new InvalidOperationException("Package installer is not running.");

            return this.installCompleteEvent.Wait(millisecondsTimeout);
        }

        /// <summary>
        /// Invokes the MetadataReceived event.
        /// </summary>
        protected virtual void OnMetadataReceived(PackageMetadataReceivedEventArgs e)
        {
            if (e == null)
                throw new ArgumentNullException("e");

            var handler = this.MetadataReceived;
            if (handler != null)
                handler(this, e);
        }
        /// <summary>
        /// Invokes the PackageDownloadComplete event.
        /// </summary>
        protected virtual void OnPackageDownloadComplete(PackageProgressEventArgs e)
        {
            if (e == null)
                throw new ArgumentNullException("e");

            var handler = this.PackageDownloadComplete;
            if (handler != null)
                handler(this, e);
        }
        /// <summary>
        /// Invokes the PackageInstallComplete event.
        /// </summary>
        protected virtual void OnPackageInstallComplete(PackageProgressEventArgs e)
        {
            if (e == null)
                throw new ArgumentNullException("e");

            var handler = this.PackageInstallComplete;
            if (handler != null)
                handler(this, e);
        }
        /// <summary>
        /// Invokes the ProgressChanged event.
        /// </summary>
        protected virtual void OnProgressChanged(InstallProgressChangedEventArgs e)
        {
            if (e == null)
                throw new ArgumentNullException("e");

            var handler = this.ProgressChanged;
            if (handler != null)
                handler(this, e);
        }
        /// <summary>
        /// Invokes the InstallComplete event.
        /// </summary>
        protected virtual void OnInstallComplete(InstallCompleteEventArgs e)
        {
            if (e == null)
                throw new ArgumentNullException("e");

            var handler = this.InstallComplete;
            if (handler != null)
                handler(this, e);

            // Signalled only after the handlers return, so waiters see every completion handler's
            // work.
            this.installCompleteEvent.Set();
        }

        protected void LogInformation(string message, params object[] args)
        {
            this.OnProgressChanged(new InstallProgressChangedEventArgs(LogMessageLevel.Information, string.Format(message, args)));
        }
        protected void LogError(string message, params object[] args)
        {
            this.OnProgressChanged(new InstallProgressChangedEventArgs(LogMessageLevel.Error, string.Format(message, args)));
        }

        private void GetDependencies()
        {
            List<NuGetPackage> packages;
            try
            {
                this.LogInformation("Getting package metadata from {0}", this.Feed.BaseUrl);
                packages = this.Feed.GetAllRequiredPackages(this.imports, this.DependencyResolutionOptions).ToList();
            }
            catch (Exception ex)
            {
                this.LogError("Unable to retrieve package metadata from the specified feed: {0}", ex.Message);
                // A feed failure reports every requested import as missing and nothing as
                // installed.
                this.OnInstallComplete(new InstallCompleteEventArgs(Enumerable.Empty<NuGetPackage>(), this.imports));
                this.IsRunning = false;
                return;
            }

            this.OnMetadataReceived(new PackageMetadataReceivedEventArgs(packages));
            Task.Factory.StartNew(this.DownloadPackages, packages);
        }
        private void DownloadPackages(object arg)
        {
            var packages = (List<NuGetPackage>)arg;
            this.LogInformation("Downloading packages...");

            this.downloader = new PackageDownloader
            {
                Packages = packages,
                TargetPath = this.TargetPath,
                Credentials = this.Feed.Credentials
            };

            // One count per resolved package; each is decremented once, either on a failed
            // download or after its extraction task ends. One more is held until the downloader
            // has started, so an empty list still finishes the install.
            this.activeTasks = packages.Count + 1;

            this.downloader.DownloadStarting += (s, e) => this.LogInformation("Downloading {0}.{1}...", e.Package.Id, e.Package.Version);
            this.downloader.DownloadCompleted += (s, e) =>
            {
                if (e.Error == null)
                {
                    this.OnPackageDownloadComplete(
                        new PackageProgressEventArgs(
                            LogMessageLevel.Information,
                            string.Format("Download complete: {0}.{1}", e.Package.Id, e.Package.Version),
                            e.Package
                        )
                    );
                    // Extraction gets its own task so the download completion callback returns
                    // quickly and other packages can extract at the same time.
                    Task.Factory.StartNew(this.ExtractPackage, e.Package);
                }
                else
                {
                    this.LogError("Download failed for {0}.{1}: {2}", e.Package.Id, e.Package.Version, e.Error.Message);
                    this.DecrementActiveTasks();
                }
            };

            this.downloader.Start();
            this.DecrementActiveTasks();
        }
        private void ExtractPackage(object arg)
        {
            // this is running in its own task, so we just go ahead and extract rather
            // than worrying about threading

            var package = (NuGetPackage)arg;
            var extractor = new PackageExtractor();
            extractor.Packages = new[] { package };
            extractor.TargetPath = this.TargetPath;
            extractor.ExtractionStarting += (s, e) => this.LogInformation("Extracting {0}.{1}...", e.Package.Id, e.Package.Version);
            extractor.ExtractionCompleted += (s, e) =>
            {
                if (e.Error == null)
                {
                    this.OnPackageInstallComplete(
                        new PackageProgressEventArgs(
                            LogMessageLevel.Information,
                            string.Format("{0}.{1} extracted", e.Package.Id, e.Package.Version),
                            e.Package
                        )
                    );

                    this.packagesCompleted.Add(e.Package);
                }
                else
                {
                    this.LogError("Extraction failed for {0}.{1}: {2}", e.Package.Id, e.Package.Version, e.Error);
                }
            };
            // Counted on TaskCompleted rather than on success, so failed extractions still let the
            // install finish.
            extractor.TaskCompleted += (s, e) => this.DecrementActiveTasks();
            extractor.Start();
        }
        private void DecrementActiveTasks()
        {
            // Interlocked because downloads and extractions finish on different threads; only the
            // thread that reaches zero reports completion.
            if (Interlocked.Decrement(ref this.activeTasks) == 0)
            {
                // Missing means requested imports with no completed package of the same id and
                // version; dependencies pulled in only through resolution never appear here.
                var missing = this.imports.Where(i => !this.packagesCompleted.Any(p => p.Id == i.Id && p.Version == i.Version));

                this.OnInstallComplete(new InstallCompleteEventArgs(this.packagesCompleted, missing));
                this.IsRunning = false;
            }
        }
    }
}
