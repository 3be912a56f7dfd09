/*
 * Flag values combine bitwise; Default (0) sets neither UseMinVersion nor NoDependencies.
 */
using System;

namespace Privobex.NuGet.Packages
{
    [Flags]
    public enum DependencyResolutionOptions
    {
        Default = 0,
        UseMinVersion = 1,
        NoDependencies = 2
    }
}
