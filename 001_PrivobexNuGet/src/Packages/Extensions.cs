/*
 * Narrows a package's dependency list to one target framework. Entries with no framework are
 * always kept. Of the entries grouped by framework, only the group chosen by
 * GetBestIdentifierWhichCanBeReferenced is added after them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Privobex.NuGet.Packages.Dependencies;

namespace Privobex.NuGet.Packages
{
    public static class Extensions
    {
        public static IEnumerable<Dependencies.PackageDependency> ForFramework(this IEnumerable<Dependencies.PackageDependency> dependencies, FrameworkIdentifier targetFramework)
        {
            if (dependencies == null)
                throw new ArgumentNullException("dependencies");

            // A null target skips filtering, so every dependency comes back, including ones whose
            // framework text cannot be parsed.
            if (targetFramework == null)
                return dependencies;

            var noTargetFramework = dependencies.Where(d => String.IsNullOrWhiteSpace(d.TargetFramework));
            // Entries whose framework text fails TryParse are dropped here, so the Parse call in
            // the grouping cannot throw.
            var groups = from d in dependencies
                         where !String.IsNullOrWhiteSpace(d.TargetFramework)
                         where FrameworkIdentifier.TryParse(d.TargetFramework)!=null
                         group d by FrameworkIdentifier.Parse(d.TargetFramework) into g
                         select g;

            var bestVersion = targetFramework.GetBestIdentifierWhichCanBeReferenced(groups.Select(d => d.Key));
            if (bestVersion == null)
                return noTargetFramework;

            return noTargetFramework.Concat(groups.First(d => d.Key == bestVersion));
        }
    }
}
