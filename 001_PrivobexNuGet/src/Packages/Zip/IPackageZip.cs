/*
 * Disposable archive abstraction that enumerates all entries or looks up one entry by name.
 */
using System;
using System.Collections.Generic;
using System.IO.Compression;

namespace Privobex.NuGet.Packages.Zip
{
    public interface IPackageZip : IDisposable
    {
        IEnumerable<IPackageZipEntry> EnumerateFiles();
        IPackageZipEntry TryGetFile(string name);
    }
}
