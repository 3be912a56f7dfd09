/*
 * Resolves one package per dependency id for a set of root packages. The feed is queried once per
 * newly seen id, and the recursion then follows the dependencies of every returned candidate. A
 * shared case-insensitive map from id to candidates serves as both the result store and the
 * visited set. It also records which packages declared each id. Once the map is complete, each
 * entry is narrowed to the tightest declared bounds and its highest fitting candidate is picked.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Privobex.NuGet.Packages.Dependencies
{
    public static class PackageDependencyResolver
    {
        public static IEnumerable<ResolvedPackageDependency> ResolveDependencies(IPackageDependencyQueryable feed, IEnumerable<NuGetPackage> packages, DependencyResolutionOptions options)
        {
            if (feed == null)
                throw new ArgumentNullException("feed");
            if (packages == null)
                throw new ArgumentNullException("packages");

            if (!packages.Any())
                return Enumerable.Empty<ResolvedPackageDependency>();

            // Ids compare case-insensitively, so "Foo" 1.0 and "foo" 2.0 together are rejected as
            // two versions of one package.
            if (packages.GroupBy(p => p.Id, StringComparer.OrdinalIgnoreCase).Any(g => g.Count() > 1))
                throw new ArgumentException("To resolve dependencies, there must be only one version of each specified package.");
            
            // Root packages get an entry here only if some other package depends on them.
            var data = new Dictionary<string, CandidateSet>(StringComparer.OrdinalIgnoreCase);
            GetAllDependencyCandidates(feed, packages, data, options);

            // ToList forces every GetBestMatch now, so conflicts and empty candidate sets throw
            // from this call rather than during later enumeration.
            return data.Values
                .Select(
                    d => new ResolvedPackageDependency(
                        d.Dependencies.Select(p => p.Dependent),
                        d.GetBestMatch(options)
                    )
                )
                .ToList();
        }

        private static void GetAllDependencyCandidates(IPackageDependencyQueryable feed, IEnumerable<NuGetPackage> packages, Dictionary<string, CandidateSet> data, DependencyResolutionOptions options)
        {
            // This is lazy and is enumerated twice, once for new ids and again when recording
            // dependents.
            var declaredDependencies = packages
                .SelectMany(DeclaredDependency.FromPackage);

            // Declarations of one id within this batch are merged into a single range, while ids
            // already in the map are skipped. The grouping is case-sensitive, so "Foo" and "foo"
            // form separate groups.
            var newDependencies = declaredDependencies
                .Select(d => d.Dependency)
                .GroupBy(d => d.PackageId)
                .Where(d => !data.ContainsKey(d.Key))
                .Select(g => g.Aggregate(Combine))
                .ToList();

            foreach (var newDependency in newDependencies)
            {
                // This check is repeated because recursion for an earlier item in this loop may
                // already have added the id.
                if (!data.ContainsKey(newDependency.PackageId))
                {
                    var results = feed.GetDependencyMetadata(Correct(newDependency, options));
                    // The id is added before recursing so that cyclic dependencies stop instead of
                    // looping.
                    data.Add(newDependency.PackageId, new CandidateSet { Available = results });
                    GetAllDependencyCandidates(feed, results, data, options);
                }
            }

            // The map lookup cannot miss, because every id was added above or in an earlier call.
            // Only the first declaration per dependent package id is kept.
            foreach (var declaredDependency in declaredDependencies)
            {
                var packageId = declaredDependency.Dependent.Id;
                var candidateSet = data[declaredDependency.Dependency.PackageId];
                if (!candidateSet.Dependencies.Any(d => d.Dependent.Id == packageId))
                {
                    candidateSet.Dependencies.Add(declaredDependency);
                }
            }
        }
        /// <summary>
        /// A missing framework adopts the other side's framework, so "" with "net45" gives "net45".
        /// Two set frameworks must parse as equal, or an ArgumentException is thrown. Range
        /// conflicts are rethrown naming both dependencies.
        /// </summary>
        private static PackageDependency Combine(PackageDependency a, PackageDependency b)
        {
            string targetFramework = null;
            if (string.IsNullOrEmpty(a.TargetFramework))
                targetFramework = b.TargetFramework;
            else if (string.IsNullOrEmpty(b.TargetFramework))
                targetFramework = a.TargetFramework;
            else if (FrameworkIdentifier.Parse(a.TargetFramework) == FrameworkIdentifier.Parse(b.TargetFramework))
                targetFramework = a.TargetFramework;
            else
                throw new ArgumentException(string.Format("Target framework dependency mismatch: {0} and {1}", a, b));

            NuGetVersionRange versionRange;
            try
            {
                versionRange = NuGetVersionRange.Combine(a.VersionRange, b.VersionRange);
            }
            catch (VersionRangeConflictException ex)
            {
                throw new VersionRangeConflictException(string.Format("Package dependency version conflict: {0} and {1}", a, b), ex);
            }

            return new PackageDependency(a.PackageId, versionRange, targetFramework);
        }
        /// <summary>
        /// This returns the dependency unchanged unless UseMinVersion is set and its minimum is
        /// implicit. In that case the range is replaced by RequireExplicitMinVersion().
        /// </summary>
        private static PackageDependency Correct(PackageDependency dependency, DependencyResolutionOptions options)
        {
            if ((options & DependencyResolutionOptions.UseMinVersion) != 0 && !dependency.VersionRange.IsMinVersionExplicit)
                return new PackageDependency(dependency.PackageId, dependency.VersionRange.RequireExplicitMinVersion(), dependency.TargetFramework);
            else
                return dependency;
        }

        private sealed class CandidateSet
        {
            private List<DeclaredDependency> dependencies = new List<DeclaredDependency>();

            public IEnumerable<NuGetPackage> Available { get; set; }
            public List<DeclaredDependency> Dependencies { get { return dependencies; } }
           
            /// <summary>
            /// The lower bound is the highest corrected MinVersion and the upper bound is the
            /// lowest MaxVersion across all declarers. These may come from different packages. For
            /// example, mins 1.0 and 2.0 with max 3.0 exclusive give [2.0, 3.0).
            /// </summary>
            public NuGetPackage GetBestMatch(DependencyResolutionOptions options)
            {
                var explicitLowestVersion = dependencies
                    .Where(d => !string.IsNullOrEmpty(Correct(d.Dependency, options).VersionRange.MinVersion))
                    .OrderByDescending(d => SemanticVersion.Parse(Correct(d.Dependency, options).VersionRange.MinVersion))
                    .FirstOrDefault();
                var explicitHighestVersion = dependencies
                    .Where(d => !string.IsNullOrEmpty(d.Dependency.VersionRange.MaxVersion))
                    .OrderBy(d => SemanticVersion.Parse(d.Dependency.VersionRange.MaxVersion))
                    .FirstOrDefault();

                SemanticVersion lowestVersion = null, highestVersion = null;
                bool lowestExclusive = false, highestExclusive = false;

                if (explicitLowestVersion != null)
                {
                    lowestVersion = SemanticVersion.Parse(Correct(explicitLowestVersion.Dependency, options).VersionRange.MinVersion);
                    lowestExclusive = Correct(explicitLowestVersion.Dependency, options).VersionRange.IsMinVersionExclusive;
                }
                if (explicitHighestVersion != null)
                {
                    highestVersion = SemanticVersion.Parse(explicitHighestVersion.Dependency.VersionRange.MaxVersion);
                    highestExclusive = explicitHighestVersion.Dependency.VersionRange.IsMaxVersionExclusive;
                }

                if (explicitLowestVersion != null && explicitHighestVersion != null)
                {
                    // Equal bounds are satisfiable only if both ends are inclusive, so [2.0, 2.0]
                    // passes but [2.0, 2.0) throws.
                    if (lowestVersion > highestVersion || (lowestVersion == highestVersion && (lowestExclusive || highestExclusive)))
                        throw new VersionRangeConflictException(string.Format("Dependency conflict: {{ {0} ({1}) }} and {{ {2} ({3}) }}",
                            explicitLowestVersion.Dependent,
                            explicitLowestVersion.Dependency,
                            explicitHighestVersion.Dependent,
                            explicitHighestVersion.Dependency
                            )
                        );
                }

                // This relies on Available being sorted from high to low. SkipWhile drops versions
                // above the upper bound, and TakeWhile stops at the first version below the lower
                // bound.
                var sortedAvailable = Available;
                if (explicitHighestVersion != null)
                {
                    if (highestExclusive)
                        sortedAvailable = sortedAvailable.SkipWhile(p => p.Version >= highestVersion);
                    else
                        sortedAvailable = sortedAvailable.SkipWhile(p => p.Version > highestVersion);
                }
                if (explicitLowestVersion != null)
                {
                    if (lowestExclusive)
                        sortedAvailable = sortedAvailable.TakeWhile(p => p.Version > lowestVersion);
                    else
                        sortedAvailable = sortedAvailable.TakeWhile(p => p.Version >= lowestVersion);
                }

                // This yields the highest fitting version. With Available 3.1, 3.0, 2.5, 2.0, 1.0
                // and [2.0, 3.0), it gives 2.5. It throws InvalidOperationException when nothing
                // fits or the feed returned no packages.
                return sortedAvailable.First();
            }
        }
        /// <summary>
        /// Pairs a package with one of its declared dependencies so that conflicts and results can
        /// name the dependent.
        /// </summary>
        private sealed class DeclaredDependency
        {
            public NuGetPackage Dependent { get; set; }
            public PackageDependency Dependency { get; set; }
            public static IEnumerable<DeclaredDependency> FromPackage(NuGetPackage p)
            {
                // An empty group is kept as an entry with an empty id, which names no package.
                return p.Dependencies.Where(d => !string.IsNullOrEmpty(d.PackageId)).Select(d => new DeclaredDependency { Dependent = p, Dependency = d });
            }
        }
    }

    public sealed class ResolvedPackageDependency
    {
        /// <summary>
        /// The dependents are copied into a read-only list at construction, so later changes to the
        /// source are not visible.
        /// </summary>
        internal ResolvedPackageDependency(IEnumerable<NuGetPackage> dependentPackages, NuGetPackage resolvedPackage)
        {
            this.DependentPackages = dependentPackages.ToList().AsReadOnly();
            this.ResolvedPackage = resolvedPackage;
        }

        public NuGetPackage ResolvedPackage { get; private set; }
        public System.Collections.ObjectModel.ReadOnlyCollection<NuGetPackage> DependentPackages { get; private set; }
    }
}
