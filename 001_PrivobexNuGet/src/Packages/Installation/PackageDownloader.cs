using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.IO;
using System.Threading;

namespace Privobex.NuGet.Packages.Installation
{
    /// <summary>
    /// Downloads each package file concurrently into "Id.Version/Id.Version.nupkg" under TargetPath
    /// and raises one DownloadCompleted per package, then TaskCompleted once no download remains
    /// active.
    /// </summary>
    public class PackageDownloader : IDisposable
    {
        private ConcurrentDictionary<NuGetPackage, WebClient> activeDownloads = null;
        private int pendingDownloads;
        private bool disposed = false;

        /// <summary>
        /// Initializes a new instance of the <see cref="PackageDownloader"/> class.
        /// </summary>
        public PackageDownloader()
        {
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="PackageDownloader"/> class.
        /// </summary>
        ~PackageDownloader()
        {
            this.Dispose(false);
        }

        /// <summary>
        /// Raised before a package begins downloading.
        /// </summary>
        public event EventHandler<PackageEventArgs> DownloadStarting;
        /// <summary>
        /// Raised after a package has completed downloading.
        /// </summary>
        public event EventHandler<PackageEventArgs> DownloadCompleted;
        /// <summary>
        /// Raised when the downloader has finished all tasks in its task group.
        /// </summary>
        public event EventHandler TaskCompleted;

        /// <summary>
        /// Gets or sets the packages to be downloaded.
        /// </summary>
        public IEnumerable<NuGetPackage> Packages { get; set; }
        /// <summary>
        /// The local path where packages will be downloaded to.
        /// </summary>
        public string TargetPath { get; set; }
        /// <summary>
        /// Specifies the credentials to be used for authentication.
        /// </summary>
        public ICredentials Credentials { get; set; }
        /// <summary>
        /// Gets a value indicating whether the download is in progress.
        /// </summary>
        public bool IsRunning { get; private set; }

        /// <summary>
        /// Starts the download.
        /// </summary>
        public void Start()
        {
            if (this.disposed)
                throw new ObjectDisposedException("PackageDownloader");
            if (this.IsRunning)
                throw new InvalidOperationException("Packages are already being downloaded.");
            if (string.IsNullOrEmpty(this.TargetPath))
                throw new InvalidOperationException("Target path has not been specified.");

            this.IsRunning = true;

            // A package listed twice with the same id and version is downloaded once, so no two
            // clients write the same file.
            var packages = (this.Packages ?? Enumerable.Empty<NuGetPackage>()).Distinct(PackageComparer.IdVersion).ToList();
            if (packages.Count == 0)
            {
                this.OnTaskCompleted(EventArgs.Empty);
                this.IsRunning = false;
                return;
            }

            // Keyed by package id and version. Start holds one pending count of its own until every
            // package is registered, so a download that ends early cannot finish the task.
            this.activeDownloads = new ConcurrentDictionary<NuGetPackage, WebClient>(PackageComparer.IdVersion);
            this.pendingDownloads = 1;
            foreach (var package in packages)
            {
                // DownloadStarting is raised even for packages that are then skipped, so every
                // started package also gets exactly one DownloadCompleted.
                OnDownloadStarting(new PackageEventArgs(package));
                var downloadUrl = package.GetPropertyValueOrDefault<string>("DownloadUrl");
                if (string.IsNullOrEmpty(downloadUrl))
                {
                    // A missing download URL is reported as a failed completion rather than
                    // thrown, so the rest of the batch still downloads.
                    OnDownloadCompleted(new PackageEventArgs(package, new InvalidOperationException("Could not obtain a download URL for the package.")));
                    continue;
                }

                // The folder name has no extension and the file inside it does, giving
                // "Id.Version/Id.Version.nupkg"; the extractor rebuilds this same path and must
                // stay in step with it.
                var target = Path.Combine(this.TargetPath, GetPackageFileName(package, false));
                Directory.CreateDirectory(target);
                target = Path.Combine(target, GetPackageFileName(package, true));

                var client = new WebClient { UseDefaultCredentials = this.Credentials == null };
                if (this.Credentials != null)
                    client.Credentials = this.Credentials;

                client.DownloadFileCompleted += WebClient_DownloadFileCompleted;
                // The client is registered before the download starts so that a fast completion
                // can always find and remove its own entry.
                this.activeDownloads.TryAdd(package, client);
                Interlocked.Increment(ref this.pendingDownloads);
                try
                {
                    // The package travels as the user state so the completion handler knows which
                    // package finished and which entry to remove.
                    client.DownloadFileAsync(new Uri(downloadUrl), target, package);
                }
                catch (Exception ex)
                {
                    OnDownloadCompleted(new PackageEventArgs(package, ex));
                    // A download that fails to start never raises DownloadFileCompleted, so its
                    // entry is removed here by hand.
                    this.activeDownloads.TryRemove(package, out _);
                    client.Dispose();
                    Interlocked.Decrement(ref this.pendingDownloads);
                }
            }

            if (Interlocked.Decrement(ref this.pendingDownloads) == 0)
            {
                OnTaskCompleted(EventArgs.Empty);
                this.IsRunning = false;
            }
        }
        /// <summary>
        /// Cancels any packages being currently downloaded.
        /// </summary>
        public void Cancel()
        {
            if (this.disposed)
                throw new ObjectDisposedException("PackageDownloader");
            if (!this.IsRunning || this.activeDownloads == null)
                return;

            // Copied to a list because completion handlers remove entries from the dictionary
            // while this loop runs.
            foreach (var client in this.activeDownloads.Values.ToList())
                client.CancelAsync();
        }

        /// <summary>
        /// Disposes the object.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
            this.Dispose(true);
        }

        /// <summary>
        /// Invokes the DownloadStarting event.
        /// </summary>
        protected virtual void OnDownloadStarting(PackageEventArgs e)
        {
            if (e == null)
                throw new ArgumentNullException("e");

            var handler = this.DownloadStarting;
            if (handler != null)
                handler(this, e);
        }
        /// <summary>
        /// Invokes the DownloadCompleted event.
        /// </summary>
        protected virtual void OnDownloadCompleted(PackageEventArgs e)
        {
            if (e == null)
                throw new ArgumentNullException("e");

            var handler = this.DownloadCompleted;
            if (handler != null)
                handler(this, e);
        }
        /// <summary>
        /// Invokes the TaskCompleted event.
        /// </summary>
        protected virtual void OnTaskCompleted(EventArgs e)
        {
            if (e == null)
                throw new ArgumentNullException("e");

            var handler = this.TaskCompleted;
            if (handler != null)
                handler(this, e);
        }
        /// <summary>
        /// Disposes the object.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // Only the managed clients are released, and only on an explicit Dispose; the
            // finalizer path does nothing.
            if (disposing && !this.disposed)
            {
                if (this.activeDownloads != null)
                {
                    foreach (var client in this.activeDownloads.Values.ToList())
                        client.Dispose();
                }

                this.activeDownloads = null;
                this.disposed = true;
            }
        }

        private static string GetPackageFileName(NuGetPackage package, bool includeExtension)
        {
            if (includeExtension)
                return package.Id + "." + package.Version.ToString() + ".nupkg";
            else
                return package.Id + "." + package.Version.ToString();
        }
        /// <summary>
        /// Runs once per client as each download ends, possibly on different threads.
        /// </summary>
        private void WebClient_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            try
            {
                if (e.Error == null && !e.Cancelled)
                    // success
                    OnDownloadCompleted(new PackageEventArgs((NuGetPackage)e.UserState));
                // A canceled download also carries an error, so Cancelled is tested first.
                else if (e.Cancelled)
                    OnDownloadCompleted(new PackageEventArgs((NuGetPackage)e.UserState, new OperationCanceledException("The download was canceled.")));
                else if (e.Error != null)
                    OnDownloadCompleted(new PackageEventArgs((NuGetPackage)e.UserState, e.Error));
            }
            finally
            {
                // The last download to finish, or Start if it ends later, takes the pending count
                // to zero and raises TaskCompleted exactly once.
                this.activeDownloads.TryRemove((NuGetPackage)e.UserState, out _);
                ((WebClient)sender).Dispose();

                if (Interlocked.Decrement(ref this.pendingDownloads) == 0)
                {
                    OnTaskCompleted(EventArgs.Empty);
                    this.IsRunning = false;
                }
            }
        }
    }
}
