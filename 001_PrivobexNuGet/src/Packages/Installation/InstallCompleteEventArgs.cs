using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Privobex.NuGet.Packages.Installation
{
    /// <summary>
    /// Event arguments for install completion events.
    /// </summary>
    public class InstallCompleteEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the InstallCompleteEventArgs class.
        /// </summary>
        /// <param name="succeeded">Successful imports</param>
        /// <param name="failed">Failed imports.</param>
        public InstallCompleteEventArgs(IEnumerable<NuGetPackage> succeeded, IEnumerable<PackageImport> failed)
        {
            // Both sequences are copied when the event args are created, so later changes to the
            // sources are not reflected; a null argument throws.
            this.Succeeded = succeeded.ToList().AsReadOnly();
            this.Failed = failed.ToList().AsReadOnly();
        }

        /// <summary>
        /// Gets the collection of packages that were imported successfully.
        /// </summary>
        public ReadOnlyCollection<NuGetPackage> Succeeded { get; private set; }
        /// <summary>
        /// Gets the collection of packages that were not imported due to errors.
        /// </summary>
        public ReadOnlyCollection<PackageImport> Failed { get; private set; }
    }
}
