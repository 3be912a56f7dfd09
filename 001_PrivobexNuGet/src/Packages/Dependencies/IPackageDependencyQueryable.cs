/*
 * Feed lookup used by the resolver; GetBestMatch treats the returned packages as sorted from
 * highest to lowest version.
 */
using System.Collections.Generic;

namespace Privobex.NuGet.Packages.Dependencies
{
    public interface IPackageDependencyQueryable
    {
        IEnumerable<NuGetPackage> GetDependencyMetadata(PackageDependency dependency);
    }
}
