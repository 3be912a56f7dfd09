using System;

namespace Privobex.NuGet.Packages
{
    /// <summary>
    /// Describes a package import in a packages.config file.
    /// </summary>
    [Serializable]
    public sealed class PackageImport : IEquatable<PackageImport>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PackageImport"/> class.
        /// </summary>
        /// <param name="id">Package ID.</param>
        /// <param name="version">Package version.</param>
        /// <param name="targetFramework">Target framework.</param>
        public PackageImport(string id, SemanticVersion version, string targetFramework)
        {
            this.Id = id;
            this.Version = version;
            this.TargetFramework = targetFramework;
        }

        /// <summary>
        /// Gets the package ID.
        /// </summary>
        public string Id { get; private set; }
        /// <summary>
        /// Gets the package version.
        /// </summary>
        public SemanticVersion Version { get; private set; }
        /// <summary>
        /// Gets the target framework.
        /// </summary>
        public string TargetFramework { get; private set; }

        /// <summary>
        /// Returns a string representation of the package instance.
        /// </summary>
        /// <returns>String representation of the package instance.</returns>
        public override string ToString()
        {
            // The target framework is appended only when it has content, so a blank framework and
            // a missing one print the same.
            string s = string.Format("Id='{0}',Version='{1}'", this.Id, this.Version);
            if (!string.IsNullOrWhiteSpace(this.TargetFramework))
                s += string.Format(",TargetFramework='{0}'", this.TargetFramework);

            return s;
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="other">Other instance to test for equality.</param>
        /// <returns>True if the specified instance is equal to this instance; otherwise false.</returns>
        public bool Equals(PackageImport other)
        {
            // if other is null, they can't be equal
            if (other == null)
                return false;

            // if they're the same instance, they're equal
            if (object.ReferenceEquals(this, other))
                return true;

            // TargetFramework is left out of equality, so two imports that differ only in
            // framework compare equal.
            return this.Id == other.Id && this.Version == other.Version;
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns>True if the specified object is equal to the current object; otherwise, false.</returns>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as PackageImport);
        }

        /// <summary>
        /// Gets a hash code for the instance.
        /// </summary>
        /// <returns>the hash code of the packageId</returns>
        public override int GetHashCode()
        {
            // Hashing on Id alone stays consistent with Equals, because equal imports always share
            // an Id.
            if (this.Id != null)
                return this.Id.GetHashCode();
            return 0;
        }
    }
}
