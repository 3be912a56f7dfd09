/*
 * Progress event that holds the resolved packages, with an informational message giving their
 * count.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Privobex.NuGet.Packages.Installation
{
    public class PackageMetadataReceivedEventArgs : InstallProgressChangedEventArgs
    {
        public PackageMetadataReceivedEventArgs(List<NuGetPackage> packages)
            : base(LogMessageLevel.Information, string.Format("Received metadata for {0} packages.", packages.Count))
        {
            // AsReadOnly wraps the list rather than copying it, so later changes to the list show
            // through.
            this.Packages = packages.AsReadOnly();
        }

        public ReadOnlyCollection<NuGetPackage> Packages { get; private set; }
    }
}
