/*
 * Offers two shared equality comparers for NuGetPackage, for dictionaries, sets or Distinct.
 * IdVersion counts packages as equal when both Id and Version match, and Id when only Id matches.
 * Both count the same reference, including two nulls, as equal, and a single null as unequal.
 */
using System;
using System.Collections.Generic;

namespace Privobex.NuGet.Packages
{
    /// <summary>
    /// Provides IEqualityComparer implementations that can compare NuGetPackage object.
    /// </summary>
    public static class PackageComparer
    {
        public static readonly IEqualityComparer<NuGetPackage> IdVersion = new NameVersionComparer();

        public static readonly IEqualityComparer<NuGetPackage> Id = new NameComparer();

        private sealed class NameVersionComparer : IEqualityComparer<NuGetPackage>
        {
            public bool Equals(NuGetPackage x, NuGetPackage y)
            {
                // NuGetPackage does not overload ==, so this is a reference comparison.
                if (x == y)
                    return true;
                if (x == null || y == null)
                    return false;

                // Compares Id with ordinal, case-sensitive string equality, unlike the
                // case-insensitive property lookup inside NuGetPackage.
                return x.Id == y.Id && x.Version == y.Version;
            }

            public int GetHashCode(NuGetPackage obj)
            {
                if (obj == null)
                    return 0;

                return obj.Id.GetHashCode() ^ obj.Version.GetHashCode();
            }
        }
        private sealed class NameComparer : IEqualityComparer<NuGetPackage>
        {
            public bool Equals(NuGetPackage x, NuGetPackage y)
            {
                if (x == y)
                    return true;
                if (x == null || y == null)
                    return false;

                // Packages with the same Id but different versions are equal here, so a set built
                // with this comparer keeps only the first version added.
                return x.Id == y.Id;
            }

            public int GetHashCode(NuGetPackage obj)
            {
                if (obj == null)
                    return 0;

                return obj.Id.GetHashCode();
            }
        }
    }
}
