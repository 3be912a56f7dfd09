/*
 * Named archive entry whose contents are read through the Stream returned by OpenRead.
 */
using System.IO;
using System.IO.Compression;

namespace Privobex.NuGet.Packages.Zip
{
    public interface IPackageZipEntry
    {
        string Name { get; }
        Stream OpenRead();
    }
}
