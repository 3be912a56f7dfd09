/*
 * Holds the metadata of a NuGet package as a case-insensitive set of named, typed property values.
 * Id and Version are read out once at construction, and the other properties are read on demand.
 * The static readers go from a .nupkg stream to its first .nuspec entry, parse its metadata
 * element into property infos and pass them to the constructor. Dependencies are flattened into
 * one string property with entries joined by '|', then rebuilt lazily into PackageDependency
 * objects by splitting on '|' and ':'. Typed access to any property goes through
 * GetPropertyValueOrDefault, which converts where it can and otherwise yields the type's default.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Privobex.NuGet.Packages.Dependencies;
using Privobex.NuGet.Packages.Zip;

namespace Privobex.NuGet.Packages
{
    /// <summary>
    /// Represents a .nupkg file.
    /// </summary>
    public class NuGetPackage
    {
        /// <summary>
        /// Keyed by property name with OrdinalIgnoreCase, so "id" and "Id" name the same entry; the
        /// declared type is stored beside the value so both can be handed back unchanged.
        /// </summary>
        private Dictionary<string, PropertyValue> properties;
        /// <summary>
        /// Built on the first read of Dependencies from the flattened "Dependencies" string; Lazy's
        /// default thread-safe mode caches the parsed result for later reads.
        /// </summary>
        private Lazy<System.Collections.ObjectModel.ReadOnlyCollection<Dependencies.PackageDependency>> dependencies;
        private Lazy<System.Collections.ObjectModel.ReadOnlyCollection<string>> authors;

        /// <summary>
        /// Names must be non-null and unique ignoring case: ToDictionary throws ArgumentException
        /// on a duplicate pair such as "Id" and "ID". Id and Version are copied out here, and a
        /// missing one leaves its default.
        /// </summary>
        public NuGetPackage(IEnumerable<NuGetPackagePropertyInfo> properties)
        {
            if (properties == null)
                throw new ArgumentNullException("properties");

            this.properties = properties.ToDictionary(p => p.PropertyName, p => new PropertyValue() { Type = p.PropertyType, Value = p.PropertyValue }, StringComparer.OrdinalIgnoreCase);

            this.Id = this.GetPropertyValueOrDefault<string>("Id");
            this.Version = this.GetPropertyValueOrDefault<SemanticVersion>("Version");
            
            this.dependencies = new Lazy<System.Collections.ObjectModel.ReadOnlyCollection<Dependencies.PackageDependency>>
                (
                    () =>
                    {
                        // Example: "A:[1.0]|B" splits into ["A","[1.0]"] and ["B"]; the first
                        // gives id A with range "[1.0]" and no framework, the second gives id B
                        // with a range built from null. Empty segments are dropped, so a missing
                        // or empty property gives an empty collection.
                        var entries = (from p in (this.GetPropertyValueOrDefault<string>("Dependencies") ?? string.Empty).Split(new[] {'|'}, StringSplitOptions.RemoveEmptyEntries)
                                       select p.Split(':'));
                        return (from p in entries
                                select new Dependencies.PackageDependency(p[0], new NuGetVersionRange(p.Length > 1 ? p[1] : null), p.Length > 2 ? p[2] : null)).ToList().AsReadOnly();
                    }
                );
            this.authors = new Lazy<System.Collections.ObjectModel.ReadOnlyCollection<string>>
                (
                    () =>
                    {
                        // Example: "A , ,B" splits into "A ", " " and "B"; after trimming, the
                        // blank entry is removed, leaving ["A","B"].
                        return (from a in (this.GetPropertyValueOrDefault<string>("Authors") ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                                select a.Trim()).Where(a => !string.IsNullOrEmpty(a)).ToList().AsReadOnly();
                    }
                );
        }
        /// <summary>
        /// Lets callers pass property infos inline; the cast selects the IEnumerable overload
        /// instead of calling this one again.
        /// </summary>
        public NuGetPackage(params NuGetPackagePropertyInfo[] properties)
            : this((IEnumerable<NuGetPackagePropertyInfo>)properties)
        {
        }

        /// <summary>
        /// Gets the package ID.
        /// </summary>
        public string Id { get; private set; }
        /// <summary>
        /// Gets the package version.
        /// </summary>
        public SemanticVersion Version { get; private set; }
        /// <summary>
        /// Gets the package title.
        /// </summary>
        public string Title { get { return this.GetPropertyValueOrDefault<string>("Title"); } }
        /// <summary>
        /// Gets the package description.
        /// </summary>
        public string Description { get { return this.GetPropertyValueOrDefault<string>("Description"); } }
        public string Summary { get { return this.GetPropertyValueOrDefault<string>("Summary"); } }
        /// <summary>
        /// Gets the package UTC date last updated.
        /// </summary>
        public DateTime LastUpdated
        {
            get
            {
                // Reading as DateTime? lets a missing property come back as null, and a fixed UTC
                // fallback date is then returned, so this getter never yields an unset value.
                var v = this.GetPropertyValueOrDefault<DateTime?>("LastUpdated");
                return v ?? new DateTime(1900, 01, 01, 0, 0, 0, DateTimeKind.Utc);
            }
        }
        /// <summary>
        /// Gets the package tags.
        /// </summary>
        public string Tags { get { return this.GetPropertyValueOrDefault<string>("Tags"); } }
        /// <summary>
        /// Gets the dependencies of this package.
        /// </summary>
        public System.Collections.ObjectModel.ReadOnlyCollection<Dependencies.PackageDependency> Dependencies { get { return this.dependencies.Value; } }
        /// <summary>
        /// Gets the author names of this package.
        /// </summary>
        public System.Collections.ObjectModel.ReadOnlyCollection<string> Authors { get { return this.authors.Value; } }

        /// <summary>
        /// Deserializes a NuGetPackage from a file.
        /// </summary>
        /// <param name="fileName">nupkg file name</param>
        /// <returns>Deserialized NuGetPackage instance.</returns>
        public static NuGetPackage ReadFromNupkgFile(string fileName)
        {
            // Only emptiness is checked here; File.OpenRead raises its own errors for a missing or
            // unreadable file, and the file is closed once the package has been read.
            if (string.IsNullOrEmpty(fileName))
                throw new ArgumentNullException("fileName");

            using (var file = File.OpenRead(fileName))
                return ReadFromNupkgFile(file);
        }
        /// <summary>
        /// Deserializes a NuGetPackage from an input stream.
        /// </summary>
        /// <param name="stream">Stream to read package data from; does not close the stream.</param>
        /// <returns>Deserialized NuGetPackage instance.</returns>
        public static NuGetPackage ReadFromNupkgFile(Stream stream)
        {
            if (stream == null)
                throw new ArgumentNullException("stream");

            // Takes the first entry, in archive order, whose name ends in .nuspec ignoring case;
            // First throws InvalidOperationException when there is none. The zip is opened with
            // leaveOpen set, so the caller's stream is not closed by it.
            using (var nuspecStream = ZipEngine.Open(stream).EnumerateFiles().Where(p => p.Name.EndsWith(".nuspec", StringComparison.OrdinalIgnoreCase)).First().OpenRead())
                return ReadFromNuspecFile(nuspecStream);
        }
        /// <summary>
        /// Creates a new NuGetPackage instance from properties read from a .nuspec file.
        /// </summary>
        /// <param name="nuspecStream">Specification to read.</param>
        /// <returns>New NuGetPackage instance.</returns>
        public static NuGetPackage ReadFromNuspecFile(Stream nuspecStream)
        {
            if (nuspecStream == null)
                throw new ArgumentNullException("nuspecStream");

            // The reader reports every node as namespace-free, so Element("package") matches
            // whatever xmlns the .nuspec declares.
            using (var reader = new XmlNoNamespaceReader(nuspecStream))
            {
                // A document without a package or metadata element makes this throw
                // NullReferenceException.
                var xmetadata = XDocument.Load(reader).Element("package").Element("metadata");
                // Id goes through the constructor that infers the type and rejects null, so a
                // .nuspec without an id element throws ArgumentNullException; the other text
                // elements fall back to empty strings and requireLicenseAcceptance to false.
                return new NuGetPackage(
                    new NuGetPackagePropertyInfo("Id", (string)xmetadata.Element("id")),
                    new NuGetPackagePropertyInfo("Version", SemanticVersion.Parse((string)xmetadata.Element("version"))),
                    new NuGetPackagePropertyInfo("Title", (string)xmetadata.Element("title") ?? string.Empty),
                    new NuGetPackagePropertyInfo("Authors", (string) xmetadata.Element("authors") ?? string.Empty),
                    new NuGetPackagePropertyInfo("RequireLicenseAcceptance", (bool?)xmetadata.Element("requireLicenseAcceptance") ?? false),
                    new NuGetPackagePropertyInfo("Description", (string)xmetadata.Element("description") ?? string.Empty),
                    new NuGetPackagePropertyInfo("ReleaseNotes", (string)xmetadata.Element("releaseNotes") ?? string.Empty),
                    new NuGetPackagePropertyInfo("Summary", (string)xmetadata.Element("summary") ?? string.Empty),
                    new NuGetPackagePropertyInfo("ProjectUrl", (string)xmetadata.Element("projectUrl") ?? string.Empty),
                    new NuGetPackagePropertyInfo("IconUrl", (string)xmetadata.Element("iconUrl") ?? string.Empty),
                    new NuGetPackagePropertyInfo("LicenseUrl", (string)xmetadata.Element("licenseUrl") ?? string.Empty),
                    new NuGetPackagePropertyInfo("Copyright", (string)xmetadata.Element("copyright") ?? string.Empty),
                    new NuGetPackagePropertyInfo("Tags", (string)xmetadata.Element("tags") ?? string.Empty),
                    new NuGetPackagePropertyInfo("Dependencies", string.Join("|", ParseNuspecDependencies(xmetadata.Element("dependencies"))))
                );
            }
        }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>String that represents the current object.</returns>
        public override string ToString()
        {
            return string.Format("Id='{0}',Version='{1}'", this.Id, this.Version);
        }
        /// <summary>
        /// Gets a list of all properties.
        /// </summary>
        /// <returns>Collection of NuGetPackagePropertyInfo instances.</returns>
        public virtual IEnumerable<NuGetPackagePropertyInfo> GetAllProperties()
        {
            // Builds fresh property infos from the stored pairs, keeping each declared type; the
            // order follows the dictionary and is not defined.
            return this.properties.Select(p => new NuGetPackagePropertyInfo(p.Key, p.Value.Type, p.Value.Value));
        }
        /// <summary>
        /// Attempts to get the specified property.
        /// </summary>
        /// <param name="propertyName">Property name to locate.</param>
        /// <returns>NuGetPackagePropertyInfo on success; otherwise null.</returns>
        public virtual NuGetPackagePropertyInfo? TryGetProperty(string propertyName)
        {
            PropertyValue p;
            // Lookup ignores case; a null name makes the dictionary throw ArgumentNullException.
            if (this.properties.TryGetValue(propertyName, out p))
                return new NuGetPackagePropertyInfo(propertyName, p.Type, p.Value);
            return null;
        }
        /// <summary>
        /// Gets the value of a property or a default value if the property does not exist. Conversion will be attempted if necessary.
        /// </summary>
        /// <typeparam name="TValue">Desired type of the result.</typeparam>
        /// <param name="propertyName">Name of the property to read.</param>
        /// <returns>Property value if found and convertible to TValue; otherwise null/default.</returns>
        public TValue GetPropertyValueOrDefault<TValue>(string propertyName)
        {
            var v = this.TryGetProperty(propertyName);
            if (v != null)
            {
                // Casts directly when the stored type fits TValue, for example a SemanticVersion
                // stored under "Version" and read as SemanticVersion or as object.
                if (typeof(TValue).IsAssignableFrom(v.Value.PropertyType))
                    return (TValue)v.Value.PropertyValue;

                try
                {
                    // Otherwise converts through Convert.ChangeType: the string "true" read as
                    // bool gives true, while a failed conversion such as "abc" as int is caught
                    // and gives default.
                    return (TValue)Convert.ChangeType(v.Value.PropertyValue, typeof(TValue));
                }
                catch
                {
                    return default(TValue);
                }
            }

            return default(TValue);
        }

        /// <summary>
        /// Produces one string per dependency for the "Dependencies" property. Without group
        /// elements, every dependency descendant becomes an entry with no framework. With groups,
        /// only dependencies inside groups are read, and each one carries its group's
        /// targetFramework.
        /// </summary>
        private static IEnumerable<string> ParseNuspecDependencies(XElement dependenciesElement)
        {
            if (dependenciesElement == null)
                return Enumerable.Empty<string>();

            if (!dependenciesElement.Elements("group").Any())
            {
                return dependenciesElement.Descendants("dependency")
                    .Select(e => new Dependencies.PackageDependency((string)e.Attribute("id"), new NuGetVersionRange((string)e.Attribute("version"))).ToString("N"));
            }
            else
            {
                var list = new List<string>();
                foreach (var group in dependenciesElement.Elements("group"))
                {
                    if (group.Descendants("dependency").Any())
                    {
                        list.AddRange(group.Descendants("dependency")
                            .Select(e => new Dependencies.PackageDependency((string)e.Attribute("id"), new NuGetVersionRange((string)e.Attribute("version")), (string)group.Attribute("targetFramework")).ToString("N")));
                    }
                    else
                    {
                        // A group with no dependencies still adds an entry that holds only its
                        // targetFramework, so that framework is not lost.
                        list.Add(new Dependencies.PackageDependency(null, null, (string)group.Attribute("targetFramework")).ToString("N"));
                    }
                }
                return list;
            }
        }

        /// <summary>
        /// XmlTextReader subclass used only by ReadFromNuspecFile.
        /// </summary>
        private sealed class XmlNoNamespaceReader : XmlTextReader
        {
            public XmlNoNamespaceReader(Stream stream)
                : base(stream)
            {
                // With a null resolver, the reader does not fetch external DTDs or entities that
                // the document references.
                this.XmlResolver = null;
            }

            /// <summary>
            /// Returning an empty namespace for every node makes LINQ to XML build all element
            /// names without a namespace.
            /// </summary>
            public override string NamespaceURI { get { return string.Empty; } }
        }

        /// <summary>
        /// Pairs a stored value with its declared type, which may be wider than the value's runtime
        /// type.
        /// </summary>
        private struct PropertyValue
        {
            public Type Type;
            public object Value;
        }
    }
}
