/*
 * Queries a NuGet v2 OData feed over HTTP and turns its Atom entries into NuGetPackage objects.
 * DownloadPackagesList builds the query string from PackageQueryOptions, then either reads
 * /Packages()/$count or walks /Packages() pages, following next links when asked. ReadEntry,
 * AddIfMissing and ReadProperty convert each entry's typed properties. GetDependencyMetadata and
 * GetAllRequiredPackages are built on DownloadPackagesList, and the latter hands this client to
 * PackageDependencyResolver as its metadata source. Each request uses the Credentials current at
 * that moment, and results come back as PackageList, which carries an optional total count.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Xml.Linq;
using Privobex.NuGet.Packages.Dependencies;

namespace Privobex.NuGet.Packages.IO
{
    /// <summary>
    /// Reads package lists from a NuGet v2 (OData, Atom) feed and answers dependency queries
    /// against it.
    /// </summary>
    public sealed class NuGetFeedClient : IPackageDependencyQueryable
    {
        /// <summary>
        /// Number of packages GetDependencyMetadata asks for per request as $top, also handed to
        /// PagedPackages as its step.
        /// </summary>
        private const int PageSize = 100;
        private static readonly XNamespace Atom = "http://www.w3.org/2005/Atom";
        private static readonly XNamespace Metadata = "http://schemas.microsoft.com/ado/2007/08/dataservices/metadata";

        public NuGetFeedClient(string baseUrl)
        {
            if (string.IsNullOrEmpty(baseUrl))
                throw new ArgumentNullException("baseUrl");

            // Trailing slashes are dropped so that appending "/Packages()" never yields a double
            // slash. A base ending in "/" and one without behave the same.
            this.BaseUrl = baseUrl.TrimEnd('/');
        }

        /// <summary>
        /// Gets the feed's base URL, which Packages() is appended to.
        /// </summary>
        public string BaseUrl { get; private set; }
        /// <summary>
        /// Specifies the credentials to be used for authentication.
        /// </summary>
        public ICredentials Credentials { get; set; }

        /// <summary>
        /// Downloads the list of packages that the options select.
        /// </summary>
        public ISequenceSubset<NuGetPackage> DownloadPackagesList(PackageQueryOptions options)
        {
            if (options == null)
                throw new ArgumentNullException("options");

            // Each property value filter is ANDed into $filter, leaving the caller's options as
            // they were.
            var query = new PackageQueryOptions(options);
            if (query.PropertyValues.Count > 0)
            {
                // Single quotes inside a value are doubled, as OData string literals require.
                // Example: PropertyValues {Version: "1.2"} with Filter "Title eq 'Sample.Log'"
                // becomes "(Title eq 'Sample.Log') and Version eq '1.2'".
                var clauses = query.PropertyValues.Select(p => string.Format("{0} eq '{1}'", p.Key, p.Value.Replace("'", "''")));
                // The existing filter is parenthesized so that an "or" inside it cannot bind
                // across the added "and" clauses.
                if (!string.IsNullOrEmpty(query.Filter))
                    clauses = new[] { "(" + query.Filter + ")" }.Concat(clauses);
                query.Filter = string.Join(" and ", clauses);
            }

            var queryString = new NameValueCollection();
            query.WriteToQueryString(queryString);
            // The values are already escaped by WriteToQueryString.
            var queryText = string.Join("&", queryString.AllKeys.Select(k => k + "=" + queryString[k]));

            if (query.CountOnly)
            {
                // With CountOnly, the server's plain-text number is the whole answer. The list is
                // empty, TotalCount holds the number, and a non-numeric body makes int.Parse
                // throw.
                var count = int.Parse(this.Download(this.BaseUrl + "/Packages()/$count?" + queryText).Trim(), CultureInfo.InvariantCulture);
                return new PackageList(new List<NuGetPackage>(), count);
            }

            var packages = new List<NuGetPackage>();
            int? totalCount = null;
            var url = this.BaseUrl + "/Packages()?" + queryText;
            // Runs once unless FollowNextLinks is set and each page carries a next link. Resetting
            // url to null on every pass is what ends the loop.
            while (url != null)
            {
                var feed = XDocument.Parse(this.Download(url)).Root;
                var count = feed.Element(Metadata + "count");
                // Only the first page's m:count is kept, and only when AllPages was asked for.
                // Otherwise TotalCount stays null even after reading every page.
                if (query.InlineCount == InlineCountMode.AllPages && totalCount == null && count != null)
                    totalCount = int.Parse(count.Value, CultureInfo.InvariantCulture);

                // This page's URI is the base against which relative next links and content src
                // values are resolved.
                var requestUri = new Uri(url);
                packages.AddRange(feed.Elements(Atom + "entry").Select(e => ReadEntry(e, requestUri)));

                url = null;
                if (query.FollowNextLinks)
                {
                    var next = feed.Elements(Atom + "link").FirstOrDefault(l => (string)l.Attribute("rel") == "next");
                    if (next != null)
                        url = new Uri(requestUri, (string)next.Attribute("href")).AbsoluteUri;
                }
            }

            return new PackageList(packages, totalCount);
        }

        /// <summary>
        /// Returns the packages with the dependency's id that its range contains, highest version
        /// first, fetched a page at a time as they are enumerated.
        /// </summary>
        public IEnumerable<NuGetPackage> GetDependencyMetadata(Dependencies.PackageDependency dependency)
        {
            if (dependency == null)
                throw new ArgumentNullException("dependency");

            var pages = new PagedPackages(
                skip =>
                {
                    // Each page is sorted by version descending and starts at skip.
                    // FollowNextLinks lets a server whose page limit is below PageSize still
                    // deliver the whole requested page.
                    var options = new PackageQueryOptions { OrderBy = "Version desc", Skip = skip, Top = PageSize, FollowNextLinks = true };
                    options.PropertyValues["Id"] = dependency.PackageId;
                    return this.DownloadPackagesList(options);
                },
                PageSize);

            // The range is checked after download, not in the server query. A narrow range
            // therefore still pages through the versions of the id that precede its matches.
            return pages.Where(p => dependency.VersionRange.ContainsVersion(p.Version));
        }

        /// <summary>
        /// Gets the imported packages from the feed and, unless options has NoDependencies, the
        /// packages their dependencies resolve to; each package appears once.
        /// </summary>
        public IEnumerable<NuGetPackage> GetAllRequiredPackages(IEnumerable<PackageImport> imports, Dependencies.DependencyResolutionOptions options)
        {
            if (imports == null)
                throw new ArgumentNullException("imports");

            var packages = new List<NuGetPackage>();
            foreach (var import in imports)
            {
                // Each import costs one request, matched by exact Id and by Version's ToString
                // text. An import the feed lacks throws before any dependency is resolved.
                var query = new PackageQueryOptions();
                query.PropertyValues["Id"] = import.Id;
                query.PropertyValues["Version"] = import.Version.ToString();
                var package = this.DownloadPackagesList(query).FirstOrDefault();
                if (package == null)
                    throw new InvalidOperationException(string.Format("The feed does not have package {0} {1}.", import.Id, import.Version));
                packages.Add(package);
            }

            var required = new List<NuGetPackage>(packages);
            // When the NoDependencies flag is set, only the imports are returned. Otherwise the
            // resolved packages are appended after them.
            if ((options & Dependencies.DependencyResolutionOptions.NoDependencies) == 0)
                required.AddRange(PackageDependencyResolver.ResolveDependencies(this, packages, options).Select(d => d.ResolvedPackage));

            // Distinct keeps the first occurrence of each id and version. An import that is also a
            // dependency therefore appears once, at its import position, and ToList returns a
            // finished list.
            return required.Distinct(PackageComparer.IdVersion).ToList();
        }

        private string Download(string url)
        {
            // A fresh HttpClient per request picks up Credentials as they are now. The task is
            // waited on synchronously, so the call blocks, and GetStringAsync's exception for a
            // non-success status is rethrown here unwrapped.
            using (var client = new HttpClient(new HttpClientHandler { Credentials = this.Credentials }))
                return client.GetStringAsync(url).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Turns one Atom entry into a package. As in NuGet v2 feeds, Id, Authors, Summary and
        /// LastUpdated may stand in the entry's title, author, summary and updated elements.
        /// </summary>
        private static NuGetPackage ReadEntry(XElement entry, Uri requestUri)
        {
            // Names match case-insensitively, and a later element with the same name replaces an
            // earlier one.
            var properties = new Dictionary<string, NuGetPackagePropertyInfo>(StringComparer.OrdinalIgnoreCase);
            var xproperties = entry.Element(Metadata + "properties");
            if (xproperties != null)
            {
                foreach (var xproperty in xproperties.Elements())
                {
                    // m:null="true" gives a null value instead of the element's empty text. m:type
                    // chooses the parse in ReadProperty.
                    var property = ReadProperty(xproperty.Name.LocalName, (string)xproperty.Attribute(Metadata + "type"), (string)xproperty.Attribute(Metadata + "null") == "true" ? null : xproperty.Value);
                    properties[property.PropertyName] = property;
                }
            }

            // The Atom elements are only fallbacks: a property of the same name inside
            // m:properties wins. LastUpdated goes through the Edm.DateTime parse, so it comes out
            // in UTC.
            AddIfMissing(properties, "Id", "Edm.String", (string)entry.Element(Atom + "title"));
            AddIfMissing(properties, "Authors", "Edm.String", (string)entry.Elements(Atom + "author").Elements(Atom + "name").FirstOrDefault());
            AddIfMissing(properties, "Summary", "Edm.String", (string)entry.Element(Atom + "summary"));
            AddIfMissing(properties, "LastUpdated", "Edm.DateTime", (string)entry.Element(Atom + "updated"));

            // The content src, made absolute against the request URI, replaces any DownloadUrl
            // property read above.
            var src = (string)entry.Elements(Atom + "content").Attributes("src").FirstOrDefault();
            if (src != null)
                properties["DownloadUrl"] = new NuGetPackagePropertyInfo("DownloadUrl", typeof(string), new Uri(requestUri, src).AbsoluteUri);

            return new NuGetPackage(properties.Values);
        }

        private static void AddIfMissing(Dictionary<string, NuGetPackagePropertyInfo> properties, string name, string edmType, string value)
        {
            if (value != null && !properties.ContainsKey(name))
                properties[name] = ReadProperty(name, edmType, value);
        }

        private static NuGetPackagePropertyInfo ReadProperty(string name, string edmType, string value)
        {
            // Version is parsed as SemanticVersion whatever m:type says.
            if (name == "Version")
                return new NuGetPackagePropertyInfo(name, typeof(SemanticVersion), value == null ? null : SemanticVersion.Parse(value));

            switch (edmType)
            {
                case "Edm.DateTime":
                    // AssumeUniversal with AdjustToUniversal yields Kind Utc. Text without an
                    // offset is taken as UTC, and text with one is converted.
                    return new NuGetPackagePropertyInfo(name, typeof(DateTime), value == null ? (object)null : DateTime.Parse(value, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal));
                case "Edm.Boolean":
                    // bool.Parse accepts "true" or "false" in any case and throws on other text,
                    // as the number parses do on non-numeric text.
                    return new NuGetPackagePropertyInfo(name, typeof(bool), value == null ? (object)null : bool.Parse(value));
                case "Edm.Int32":
                    return new NuGetPackagePropertyInfo(name, typeof(int), value == null ? (object)null : int.Parse(value, CultureInfo.InvariantCulture));
                case "Edm.Int64":
                    return new NuGetPackagePropertyInfo(name, typeof(long), value == null ? (object)null : long.Parse(value, CultureInfo.InvariantCulture));
                // Edm.String, unknown types and a missing m:type all keep the raw text.
                default:
                    return new NuGetPackagePropertyInfo(name, typeof(string), value);
            }
        }

        /// <summary>
        /// Packages from one DownloadPackagesList call. TotalCount is null unless an inline count
        /// or CountOnly supplied it.
        /// </summary>
        private sealed class PackageList : ISequenceSubset<NuGetPackage>
        {
            private readonly List<NuGetPackage> packages;

            public PackageList(List<NuGetPackage> packages, int? totalCount)
            {
                this.packages = packages;
                this.TotalCount = totalCount;
            }

            public int? TotalCount { get; private set; }

            public IEnumerator<NuGetPackage> GetEnumerator()
            {
                return this.packages.GetEnumerator();
            }
            IEnumerator IEnumerable.GetEnumerator()
            {
                return this.GetEnumerator();
            }
        }
    }
}
