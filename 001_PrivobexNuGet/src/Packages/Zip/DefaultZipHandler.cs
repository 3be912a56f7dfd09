/*
 * Adapts System.IO.Compression.ZipArchive to the package-zip interfaces, opening the archive
 * read-only and wrapping each entry. Entry names are shown with a leading slash, and TryGetFile
 * strips leading slashes before matching, so a name read from an entry finds that entry again. The
 * leaveOpen flag given at construction decides whether Dispose closes the underlying stream.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.IO.Compression;
using System;

namespace Privobex.NuGet.Packages.Zip
{
    /// <summary>
    /// IPackageZip implementation based on framework classes.
    /// </summary>
    internal sealed class DefaultZipHandler : IPackageZip
    {
        private Stream baseStream;
        private ZipArchive zipPackage;
        private bool leaveOpen;

        public DefaultZipHandler(Stream stream, bool leaveOpen)
        {
            this.baseStream = stream;
            // ZipArchive reads the archive's directory here, so a stream that is not a zip fails
            // in this constructor.
            this.zipPackage = new ZipArchive(stream, ZipArchiveMode.Read, leaveOpen);
            this.leaveOpen = leaveOpen;
        }

        public IEnumerable<IPackageZipEntry> EnumerateFiles()
        {
            return this.zipPackage.Entries.Select(p => new DefaultZipEntry(p));
        }
        public IPackageZipEntry TryGetFile(string name)
        {
            if (name != null) name = name.TrimStart('/');
            // The match ignores case and takes the first hit; a null name matches nothing and
            // returns null.
            var file = this.zipPackage.Entries.FirstOrDefault(p => string.Equals(p.FullName, name, StringComparison.OrdinalIgnoreCase));
            if (file != null)
                return new DefaultZipEntry(file);
            return null;
        }

        public void Dispose()
        {
            this.zipPackage.Dispose();
            // When leaveOpen is false, the handler owns the base stream and disposes it here as
            // well.
            if (!this.leaveOpen)
                this.baseStream.Dispose();
        }

        private sealed class DefaultZipEntry : IPackageZipEntry
        {
            private ZipArchiveEntry entry;

            public DefaultZipEntry(ZipArchiveEntry entry)
            {
                this.entry = entry;
            }

            public string Name { get { return "/" + this.entry.FullName; } }

            public Stream OpenRead()
            {
                return this.entry.Open();
            }
        }
    }
}
