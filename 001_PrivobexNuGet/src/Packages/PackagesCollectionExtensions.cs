using System;
using System.Collections.Generic;
using System.Linq;

namespace Privobex.NuGet.Packages
{
    /// <summary>
    /// Provides extension methods for collections of package imports.
    /// </summary>
    public static class PackagesCollectionExtensions
    {
        /// <summary>
        /// Removes any packages from the collection with the specified ID.
        /// </summary>
        /// <param name="packages">Packages collection.</param>
        /// <param name="packageId">Package ID to remove.</param>
        /// <returns>True if the collection was modified; otherwise false.</returns>
        public static bool Remove(this ICollection<PackageImport> packages, string packageId)
        {
            if (packages == null)
                throw new ArgumentNullException("packages");

            // The matches are copied to a list first so the collection is not modified while it is
            // being enumerated. The Id match is case-sensitive.
            var importsToRemove = packages.Where(p => p.Id == packageId).ToList();
            if (importsToRemove.Count == 0)
                return false;
            foreach (var import in importsToRemove)
            {
                // Removal goes through PackageImport.Equals, which compares Id and Version.
                packages.Remove(import);
            }
            return true;
        }
        /// <summary>
        /// Adds a new PackageImport to an existing packages.config file, overwriting any existing imports with the same package name.
        /// </summary>
        /// <param name="packages">Packages collection.</param>
        /// <param name="import">New import.</param>
        public static void AddOrReplace(this ICollection<PackageImport> packages, PackageImport import)
        {
            if (packages == null)
                throw new ArgumentNullException("packages");
            if (import == null)
                throw new ArgumentNullException("import");

            // Removing every import with the same Id first ensures that only one entry per Id
            // remains after the add.
            packages.Remove(import.Id);
            packages.Add(import);
        }
    }
}
