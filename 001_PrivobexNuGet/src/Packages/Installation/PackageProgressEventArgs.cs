/*
 * Progress message with its level, plus the package it concerns; the package is not checked for
 * null.
 */
namespace Privobex.NuGet.Packages.Installation
{
    public class PackageProgressEventArgs : InstallProgressChangedEventArgs
    {
        public PackageProgressEventArgs(LogMessageLevel level, string message, NuGetPackage package)
            : base(level, message)
        {
            this.Package = package;
        }

        public NuGetPackage Package { get; private set; }
    }
}
