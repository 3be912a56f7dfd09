/*
 * Holds a package dependency as an id, a version range and an optional target framework, all set
 * only in the constructor, and renders it as text. "G" gives a readable form and "N" gives a
 * colon-separated form. The parameterless ToString and the IFormattable entry both route into
 * ToString(string).
 */
using System;
using System.Text.RegularExpressions;

namespace Privobex.NuGet.Packages
{
    [Serializable]
    public sealed class PackageDependency : IFormattable
    {
        public PackageDependency(string packageId, NuGetVersionRange versionRange, string targetFramework)
        {
            // Both an empty id and a null id throw ArgumentNullException.
            if (string.IsNullOrEmpty(packageId))
                throw new ArgumentNullException("packageId");

            this.PackageId = packageId;
            // A null range is replaced here, so VersionRange is never null and the formatting code
            // calls it without checks.
            this.VersionRange = versionRange ?? new NuGetVersionRange(null);
            this.TargetFramework = targetFramework;
        }
        public PackageDependency(string packageId, NuGetVersionRange versionRange)
            : this(packageId, versionRange, null)
        {
        }
        public PackageDependency(string packageId)
            : this(packageId, null)
        {
        }

        public string PackageId { get; private set; }
        public NuGetVersionRange VersionRange { get; private set; }
        public string TargetFramework { get; private set; }

        public override string ToString()
        {
            return this.ToString("G");
        }
        public string ToString(string format)
        {
            // A null or empty format falls back to "G".
            if (string.IsNullOrEmpty(format))
                format = "G";

            string s = this.PackageId;

            switch (format)
            {
                case "G":
                    if (this.VersionRange.IsLatestVersion)
                        s = this.PackageId + " " + this.VersionRange.ToString();
                    else
                        s = Regex.Replace(this.VersionRange.ToString(), @"\bx\b", this.PackageId);

                    if (!string.IsNullOrEmpty(this.TargetFramework))
                        s += " (" + this.TargetFramework + ")";

                    break;
                case "N":
                    // With id Foo and framework net45 this gives "Foo:<range N text>:net45".
                    // Without a framework the last part is dropped.
                    s += ":" + this.VersionRange.ToString("N");

                    if (!string.IsNullOrEmpty(this.TargetFramework))
                        s += ":" + this.TargetFramework;

                    break;
                default:
                    // Any format other than G or N is rejected rather than ignored.
                    throw new FormatException(string.Format("The format string {0} is not supported.", format));
            }


            return s;
        }
        string IFormattable.ToString(string format, IFormatProvider formatProvider)
        {
            // formatProvider is not used.
            return this.ToString(format);
        }
    }
}
