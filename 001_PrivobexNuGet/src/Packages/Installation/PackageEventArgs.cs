/*
 * Carries the package an event concerns and, when that step failed, the exception; a null Error
 * means success.
 */
using System;

namespace Privobex.NuGet.Packages.Installation
{
    public class PackageEventArgs : EventArgs
    {
        public PackageEventArgs(NuGetPackage package)
            : this(package, null)
        {
        }
        public PackageEventArgs(NuGetPackage package, Exception error)
        {
            // A package is required; error may be null.
            if (package == null)
                throw new ArgumentNullException("package");

            this.Package = package;
            this.Error = error;
        }

        public NuGetPackage Package { get; private set; }
        public Exception Error { get; private set; }
    }
}
