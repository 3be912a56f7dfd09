using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Privobex.NuGet.Packages.Zip;

namespace Privobex.NuGet.Packages.Installation
{
    /// <summary>
    /// Extracts only the lib, tools and content files of already downloaded packages, one after
    /// another on a single background task.
    /// </summary>
    public class PackageExtractor
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PackageExtractor"/> class.
        /// </summary>
        public PackageExtractor()
        {
        }

        /// <summary>
        /// Raised before an extraction begins.
        /// </summary>
        public event EventHandler<PackageEventArgs> ExtractionStarting;
        /// <summary>
        /// Raised after an extraction has completed.
        /// </summary>
        public event EventHandler<PackageEventArgs> ExtractionCompleted;
        /// <summary>
        /// Raised when the extractor has finished all tasks in its task group.
        /// </summary>
        public event EventHandler TaskCompleted;
        /// <summary>
        /// Gets or sets the packages to be extracted.
        /// </summary>
        public IEnumerable<NuGetPackage> Packages { get; set; }
        /// <summary>
        /// The local path where packages will be extracted.
        /// </summary>
        public string TargetPath { get; set; }
        /// <summary>
        /// Gets a value indicating whether the extraction is in progress.
        /// </summary>
        public bool IsRunning { get; private set; }

        /// <summary>
        /// Extracts the packages.
        /// </summary>
        public void Start()
        {
            if (this.IsRunning)
                throw new InvalidOperationException("Packages are already being extracted.");
            if (string.IsNullOrEmpty(this.TargetPath))
                throw new InvalidOperationException("Target path has not been specified.");

            this.IsRunning = true;

            var packages = (this.Packages ?? Enumerable.Empty<NuGetPackage>()).ToList();
            if (packages.Count == 0)
            {
                this.OnTaskCompleted(EventArgs.Empty);
                this.IsRunning = false;
                return;
            }

            // Extraction runs on a background task, so Start returns at once and events are raised
            // off the calling thread.
            Task.Factory.StartNew(this.ExtractPackages, packages);
        }

        /// <summary>
        /// Invokes the ExtractionStarting event.
        /// </summary>
        protected virtual void OnExtractionStarting(PackageEventArgs e)
        {
            if (e == null)
                throw new ArgumentNullException("e");

            var handler = this.ExtractionStarting;
            if (handler != null)
                handler(this, e);
        }
        /// <summary>
        /// Invokes the ExtractionCompleted event.
        /// </summary>
        protected virtual void OnExtractionCompleted(PackageEventArgs e)
        {
            if (e == null)
                throw new ArgumentNullException("e");

            var handler = this.ExtractionCompleted;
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

        private void ExtractPackages(object arg)
        {
            try
            {
                foreach (var package in (List<NuGetPackage>)arg)
                {
                    this.OnExtractionStarting(new PackageEventArgs(package));

                    // Must match the layout PackageDownloader writes:
                    // "Id.Version/Id.Version.nupkg" beneath TargetPath, joined with Path.Combine.
                    var file = Path.Combine(this.TargetPath, string.Format("{0}.{1}", package.Id, package.Version), string.Format("{0}.{1}.nupkg", package.Id, package.Version));
                    try
                    {
                        using (var packageZip = ZipEngine.Open(file))
                        {
                            // Normalised with a single trailing separator so the prefix test below
                            // cannot match a sibling folder such as "Foo.1.0x".
                            var packageDir = Path.GetFullPath(Path.GetDirectoryName(file)).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
                            foreach (var entry in packageZip.EnumerateFiles().Where(p => ShouldExtract(p.Name)))
                            {
                                // Zip entry names use forward slashes and a leading slash; the
                                // slash is dropped and the rest become this system's separator,
                                // so the entry's folders are recreated inside the package folder.
                                var target = Path.GetFullPath(Path.Combine(packageDir, entry.Name.TrimStart('/').Replace('/', Path.DirectorySeparatorChar)));
                                // An entry whose name climbs out with ".." resolves outside the
                                // package folder and fails the whole package.
                                if (!target.StartsWith(packageDir, StringComparison.OrdinalIgnoreCase))
                                    throw new InvalidDataException(string.Format("The package entry {0} would be extracted outside of the package folder.", entry.Name));

                                Directory.CreateDirectory(Path.GetDirectoryName(target));

                                using (var entryStream = entry.OpenRead())
                                using (var entryFile = File.Create(target))
                                {
                                    entryStream.CopyTo(entryFile);
                                }
                            }
                        }

                        this.OnExtractionCompleted(new PackageEventArgs(package));
                    }
                    catch (Exception ex)
                    {
                        // One bad package is reported and the loop carries on with the rest.
                        this.OnExtractionCompleted(new PackageEventArgs(package, ex));
                    }
                }
            }
            finally
            {
                // TaskCompleted is raised exactly once, even if a handler throws and ends the loop
                // early.
                this.OnTaskCompleted(EventArgs.Empty);
                this.IsRunning = false;
            }
        }
        private static bool ShouldExtract(string path)
        {
            // Entry names are compared with a leading slash, so only these three top-level folders
            // are extracted, in any letter case.
            return path.StartsWith("/lib/", StringComparison.OrdinalIgnoreCase)
                || path.StartsWith("/tools/", StringComparison.OrdinalIgnoreCase)
                || path.StartsWith("/content/", StringComparison.OrdinalIgnoreCase);
        }
    }
}
