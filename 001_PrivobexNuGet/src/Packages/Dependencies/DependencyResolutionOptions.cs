/*
 * Bit flags passed to the resolver; UseMinVersion changes how ranges without an explicit minimum
 * are queried and matched.
 */
using System;

namespace Privobex.NuGet.Packages.Dependencies
{
    [Flags]
    public enum DependencyResolutionOptions
    {
        Default = 0,
        UseMinVersion = 0x1,
        NoDependencies = 0x2
    }
}
