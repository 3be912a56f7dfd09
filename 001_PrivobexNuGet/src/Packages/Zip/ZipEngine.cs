using System.IO;

namespace Privobex.NuGet.Packages.Zip
{
    /// <summary>
    /// Provides a IPackageZip implementation.
    /// </summary>
    internal static class ZipEngine
    {
        /// <summary>
        /// Opens the specified stream for reading a package.
        /// </summary>
        /// <param name="stream">Stream holding the package.</param>
        /// <returns>Configured instance of IPackageZip.</returns>
        internal static IPackageZip Open(Stream stream)
        {
            // The caller owns the stream, so it is left open when the handler is disposed.
            return new DefaultZipHandler(stream, true);
        }
        /// <summary>
        /// Opens the specified file for reading a package.
        /// </summary>
        /// <param name="fileName">File name to read.</param>
        /// <returns>Configured instance of IPackageZip.</returns>
        internal static IPackageZip Open(string fileName)
        {
            // The handler owns this FileStream and closes it on Dispose; FileShare.Read still lets
            // other readers open the file. A file that is not a zip archive closes it here.
            var stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
            try
            {
                return new DefaultZipHandler(stream, false);
            }
            catch
            {
                stream.Dispose();
                throw;
            }
        }
    }
}
