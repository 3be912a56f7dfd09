using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Privobex.NuGet.Packages
{
    /// <summary>
    /// Represents the contents of a packages.config file.
    /// </summary>
    [Serializable]
    public sealed class PackagesConfigFile
    {
        /// <summary>
        /// The returned list is the live backing store, so edits through Packages change what Save
        /// writes.
        /// </summary>
        private List<PackageImport> packages = new List<PackageImport>();

        public PackagesConfigFile()
        {
        }

        /// <summary>
        /// Gets the collection of imports in the packages.config file.
        /// </summary>
        public IList<PackageImport> Packages 
        {
            get { return this.packages; }
        }

        /// <summary>
        /// Loads a packages.config file from a stream.
        /// </summary>
        /// <param name="stream">Stream to read.</param>
        /// <returns>New instance created from the file's contents.</returns>
        public static PackagesConfigFile Load(Stream stream)
        {
            if (stream == null)
                throw new ArgumentNullException("stream");

            return ParseXDocument(XDocument.Load(stream));
        }
        /// <summary>
        /// Loads a packages.config file from a file.
        /// </summary>
        /// <param name="fileName">File to read.</param>
        /// <returns>New instance created from the file's contents.</returns>
        public static PackagesConfigFile Load(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
                throw new ArgumentNullException("fileName");

            return ParseXDocument(XDocument.Load(fileName));
        }
        /// <summary>
        /// Loads a packages.config file from a text reader.
        /// </summary>
        /// <param name="reader">file to read</param>
        /// <returns>New instance created from the file's contents.</returns>
        public static PackagesConfigFile Load(TextReader reader)
        {
            if (reader == null)
                throw new ArgumentNullException("reader");

            return ParseXDocument(XDocument.Load(reader));
        }

        /// <summary>
        /// Saves instance data to a stream.
        /// </summary>
        /// <param name="stream">Stream to write data to.</param>
        public void Save(Stream stream)
        {
            if (stream == null)
                throw new ArgumentNullException("stream");

            this.BuildXDocument().Save(stream);
        }
        /// <summary>
        /// Saves instance data to a file.
        /// </summary>
        /// <param name="fileName">File to write data to.</param>
        public void Save(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
                throw new ArgumentNullException("fileName");

            this.BuildXDocument().Save(fileName);
        }
        /// <summary>
        /// Saves instance data to a writer.
        /// </summary>
        /// <param name="writer">Writer to write data to.</param>
        public void Save(TextWriter writer)
        {
            if (writer == null)
                throw new ArgumentNullException("writer");

            this.BuildXDocument().Save(writer);
        }

        /// <summary>
        /// Returns a string representation of the package instance.
        /// </summary>
        /// <returns>String representation of the package instance.</returns>
        public override string ToString()
        {
            if (this.Packages.Count == 0)
                return "none";
            else
                return string.Join(Environment.NewLine, this.Packages);
        }

        /// <summary>
        /// Converts an XDocument instance into a PackagesConfigFile instance.
        /// </summary>
        /// <param name="xdoc">XDocument to convert.</param>
        /// <returns>New PackagesConfigFile instance.</returns>
        private static PackagesConfigFile ParseXDocument(XDocument xdoc)
        {
            var xpackagesNode = xdoc.Element("packages");
            if (xpackagesNode == null)
                throw new InvalidDataException("The packages.config file is missing the root packages element.");

            var configFile = new PackagesConfigFile();

            foreach (var xpackageElement in xpackagesNode.Elements("package"))
            {
                string packageId = (string)xpackageElement.Attribute("id");
                if (string.IsNullOrWhiteSpace(packageId))
                    throw new InvalidDataException("Invalid packages.config file: missing id attribute on package element.");
                string versionStr = (string)xpackageElement.Attribute("version");
                if (string.IsNullOrWhiteSpace(versionStr))
                    throw new InvalidDataException("Invalid packages.config file: missing version attribute on package element.");
                // "*" is rejected with InvalidOperationException instead of InvalidDataException,
                // which lets callers tell an unsupported version apart from a malformed file.
                if (versionStr == "*")
                    throw new InvalidOperationException("Version * is not currently supported by this extension.");
                var version = SemanticVersion.TryParse(versionStr);
                if (version == null)
                    throw new InvalidDataException("Invalid packages.config file: invalid version attribute.");

                string targetFramework = (string)xpackageElement.Attribute("targetFramework");
                // The target framework is optional, but a non-blank value has to parse.
                if (!string.IsNullOrWhiteSpace(targetFramework) && FrameworkIdentifier.TryParse(targetFramework) == null)
                    throw new InvalidDataException("Invalid packages.config file: invalid targetFramework attribute.");

                // Duplicate ids are kept as they appear in the file; no deduplication is done
                // here.
                configFile.Packages.Add(new PackageImport(packageId, version, targetFramework));
            }

            return configFile;
        }
        /// <summary>
        /// Converts a PackageImport instance into an XElement instance.
        /// </summary>
        /// <param name="package">Package to convert.</param>
        /// <returns>New XElement instance.</returns>
        private static XElement BuildXElement(PackageImport package)
        {
            var xpackageElement = new XElement("package",
                new XAttribute("id", package.Id),
                new XAttribute("version", package.Version.ToString())
            );
            // A blank target framework is left out of the output, which matches how ParseXDocument
            // treats a missing attribute.
            if (!string.IsNullOrWhiteSpace(package.TargetFramework))
                xpackageElement.Add(new XAttribute("targetFramework", package.TargetFramework));

            return xpackageElement;
        }
        /// <summary>
        /// Builds an XDocument instance from this instance.
        /// </summary>
        /// <returns>New XDocument instance.</returns>
        private XDocument BuildXDocument()
        {
            return new XDocument(
                new XElement("packages", 
                    this.Packages.Select(BuildXElement).ToArray()
                )
            );
        }
    }
}
