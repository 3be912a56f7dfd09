/*
 * Enumerable of T with an optional nullable TotalCount, covariant in T.
 */
using System.Collections;
using System.Collections.Generic;

namespace Privobex.NuGet.Packages
{
    public interface ISequenceSubset<out T> : IEnumerable<T>
    {
        int? TotalCount { get; }
    }
}
