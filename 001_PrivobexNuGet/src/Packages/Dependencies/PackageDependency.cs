/*
 * Describes one required package, made of its id, a version range and an optional target
 * framework, and renders it as text in a general "G" form or a colon-separated "N" form. The
 * constructors replace a null id or range, so the formatter never sees null for either.
 */
using System;
using System.Text.RegularExpressions;

namespace Privobex.NuGet.Packages.Dependencies
{
    [Serializable]
    public sealed class PackageDependency : IFormattable
    {
        /// <summary>
        /// A null packageId becomes the empty string and a null range becomes a range built from
        /// null. targetFramework may stay null, and the formatter treats that as having no
        /// framework.
        /// </summary>
        public PackageDependency(string packageId, NuGetVersionRange versionRange, string targetFramework)
        {
            this.PackageId = packageId ?? string.Empty;
            this.VersionRange = versionRange ?? new NuGetVersionRange(null);
            this.TargetFramework = targetFramework;
        }
        public PackageDependency(string packageId, NuGetVersionRange versionRange)
            : this(packageId, versionRange, null)
        {
        }
        public PackageDependency(string packageId) : this(packageId, null)
        {
        }

        /// <summary>
        /// ID of the required package.
        /// </summary>
        public string PackageId { get; private set; }
        /// <summary>
        /// Minimum version of the required package.
        /// </summary>
        public NuGetVersionRange VersionRange { get; private set; }
        /// <summary>
        /// The framework this dependency applies to.
        /// </summary>
        public string TargetFramework { get; private set; }

        public override string ToString()
        {
            return this.ToString("G");
        }
        /// <summary>
        /// A null or empty format falls back to "G"; any format other than "G" or "N" throws
        /// FormatException.
        /// </summary>
        public string ToString(string format)
        {
            if (string.IsNullOrEmpty(format))
                format = "G";

            string s = this.PackageId;

            switch (format)
            {
                case "G":
                    // For a latest-version range the id is followed by the range text. Otherwise
                    // each whole-word x in the range text is replaced by the id, so range text
                    // such as "x >= 1.0" gives "Foo >= 1.0" for id Foo.
                    if (this.VersionRange.IsLatestVersion)
                        s = this.PackageId + " " + this.VersionRange.ToString();
                    else
                        s = Regex.Replace(this.VersionRange.ToString(), @"\bx\b", this.PackageId);
                    break;

                // Gives "Id:range:framework", dropping the framework part when it is empty, and
                // returns here, so only "G" gets the parenthesized suffix.
                case "N":
                    s += ":" + this.VersionRange.ToString("N");
                    if (!string.IsNullOrEmpty(this.TargetFramework))
                        s += ":" + this.TargetFramework;
                    return s;

                default:
                    throw new FormatException(string.Format("The format string {0} is not supported.", format));
            }

            if (!string.IsNullOrEmpty(this.TargetFramework))
                s += " (" + this.TargetFramework + ")";

            return s;
        }
        /// <summary>
        /// The format provider is ignored.
        /// </summary>
        string IFormattable.ToString(string format, IFormatProvider formatProvider)
        {
            return this.ToString(format);
        }
    }
}
