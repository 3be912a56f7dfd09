// Stand-in for a NuGet v2 feed server: serves the .nupkg files of a folder on 127.0.0.1.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml;
using System.Xml.Linq;
using Privobex.NuGet;
using Privobex.NuGet.Packages;

namespace NuGetFeed
{
    /// <summary>
    /// Answers GET /Packages() with $filter (Name eq 'value' clauses joined by and), $orderby,
    /// $skip, $top, $select and $inlinecount, writing a next link past its page limit;
    /// GET /Packages()/$count; and GET /package/{id}/{version} with the .nupkg bytes.
    /// </summary>
    public sealed class FeedServer : IDisposable
    {
        private static readonly XNamespace Atom = "http://www.w3.org/2005/Atom";
        private static readonly XNamespace Data = "http://schemas.microsoft.com/ado/2007/08/dataservices";
        private static readonly XNamespace Metadata = "http://schemas.microsoft.com/ado/2007/08/dataservices/metadata";
        /// <summary>
        /// Only eq comparisons of a name with a quoted string, optionally parenthesized and joined
        /// by "and", are accepted. OData also allows other operators, "or" and functions, which
        /// this stub rejects with 400.
        /// </summary>
        private static readonly Regex FilterRegex = new Regex(@"^\s*(\(?\s*(?<n>\w+)\s+eq\s+'(?<v>(?:[^']|'')*)'\s*\)?)(\s+and\s+\(?\s*(?<n>\w+)\s+eq\s+'(?<v>(?:[^']|'')*)'\s*\)?)*\s*$");
        /// <summary>
        /// These stand in the entry's own Atom elements, as NuGet v2 feeds write them.
        /// </summary>
        private static readonly string[] AtomProperties = { "Id", "Authors", "Summary", "LastUpdated" };

        private readonly HttpListener listener = new HttpListener();
        private readonly List<FeedPackage> packages;
        private readonly int pageLimit;

        public FeedServer(string folder, int port, int pageLimit)
        {
            this.BaseUrl = string.Format("http://127.0.0.1:{0}/", port);
            this.pageLimit = pageLimit;
            this.packages = Directory.GetFiles(folder, "*.nupkg").OrderBy(f => f, StringComparer.Ordinal).Select(f => new FeedPackage(f)).ToList();
            this.listener.Prefixes.Add(this.BaseUrl);
        }

        public string BaseUrl { get; private set; }
        public int PackageCount { get { return this.packages.Count; } }

        public void Start()
        {
            this.listener.Start();
            new Thread(() =>
            {
                while (this.listener.IsListening)
                {
                    HttpListenerContext context;
                    try { context = this.listener.GetContext(); }
                    catch (HttpListenerException) { return; }
                    catch (ObjectDisposedException) { return; }
                    ThreadPool.QueueUserWorkItem(_ => this.Handle(context));
                }
            }) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            this.listener.Close();
        }

        private void Handle(HttpListenerContext context)
        {
            var response = context.Response;
            try
            {
                var parts = context.Request.RawUrl.Split(new[] { '?' }, 2);
                var path = parts[0];
                var query = ParseQuery(parts.Length > 1 ? parts[1] : string.Empty);

                if (path == "/Packages()" || path == "/Packages()/$count")
                {
                    var options = PackageQueryOptions.FromQueryString(query);
                    var filter = ParseFilter(options.Filter);
                    if (filter == null)
                    {
                        Write(response, 400, "text/plain", Encoding.UTF8.GetBytes("Unsupported $filter."));
                        return;
                    }

                    var matched = this.packages.Where(p => filter.All(c => string.Equals(p.Text(c.Key), c.Value, StringComparison.OrdinalIgnoreCase)));
                    var total = matched.Count();
                    if (!string.IsNullOrWhiteSpace(options.OrderBy))
                    {
                        // Only one sort key is read: the first word names the property, and a
                        // second word "desc" reverses the order. OData also allows several
                        // comma-separated keys, which this stub treats as one property name.
                        var order = options.OrderBy.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                        var comparer = Comparer<object>.Create(CompareValues);
                        matched = order.Length > 1 && order[1].Equals("desc", StringComparison.OrdinalIgnoreCase)
                            ? matched.OrderByDescending(p => p.Value(order[0]), comparer)
                            : matched.OrderBy(p => p.Value(order[0]), comparer);
                    }
                    var skip = options.Skip ?? 0;
                    var results = matched.Skip(skip).Take(options.Top ?? int.MaxValue).ToList();

                    if (path.EndsWith("$count"))
                    {
                        Write(response, 200, "text/plain", Encoding.UTF8.GetBytes(results.Count.ToString()));
                        return;
                    }

                    var feed = new XElement(Atom + "feed",
                        new XAttribute(XNamespace.Xml + "base", this.BaseUrl),
                        new XAttribute(XNamespace.Xmlns + "d", Data),
                        new XAttribute(XNamespace.Xmlns + "m", Metadata),
                        new XElement(Atom + "title", "Packages"),
                        new XElement(Atom + "id", this.BaseUrl + "Packages"));
                    if (options.InlineCount == InlineCountMode.AllPages)
                        feed.Add(new XElement(Metadata + "count", total));

                    var select = string.IsNullOrWhiteSpace(options.Select) ? null : options.Select.Split(',').Select(s => s.Trim()).ToList();
                    feed.Add(results.Take(this.pageLimit).Select(p => this.WriteEntry(p, select)));

                    if (results.Count > this.pageLimit)
                    {
                        var next = new PackageQueryOptions(options) { Skip = skip + this.pageLimit };
                        if (options.Top != null)
                            next.Top = options.Top - this.pageLimit;
                        var nextQuery = new NameValueCollection();
                        next.WriteToQueryString(nextQuery);
                        var href = this.BaseUrl + "Packages()?" + string.Join("&", nextQuery.AllKeys.Select(k => k + "=" + nextQuery[k]));
                        feed.Add(new XElement(Atom + "link", new XAttribute("rel", "next"), new XAttribute("href", href)));
                    }

                    Write(response, 200, "application/atom+xml", Encoding.UTF8.GetBytes(feed.ToString()));
                    return;
                }

                var download = Regex.Match(path, "^/package/([^/]+)/([^/]+)$");
                var package = download.Success
                    ? this.packages.FirstOrDefault(p => string.Equals(p.Text("Id"), Uri.UnescapeDataString(download.Groups[1].Value), StringComparison.OrdinalIgnoreCase)
                        && string.Equals(p.Text("Version"), Uri.UnescapeDataString(download.Groups[2].Value), StringComparison.OrdinalIgnoreCase))
                    : null;
                if (package != null)
                    Write(response, 200, "application/zip", File.ReadAllBytes(package.File));
                else
                    Write(response, 404, "text/plain", Encoding.UTF8.GetBytes("Not found."));
            }
            catch (Exception ex)
            {
                Write(response, 400, "text/plain", Encoding.UTF8.GetBytes(ex.Message));
            }
        }

        private XElement WriteEntry(FeedPackage package, List<string> select)
        {
            var id = package.Text("Id");
            var version = package.Text("Version");
            var properties = new XElement(Metadata + "properties",
                package.Properties.Keys
                    .Where(name => !AtomProperties.Contains(name, StringComparer.OrdinalIgnoreCase))
                    .Where(name => select == null || select.Contains(name, StringComparer.OrdinalIgnoreCase))
                    .Select(name => WriteProperty(name, package.Value(name))));

            return new XElement(Atom + "entry",
                new XElement(Atom + "id", string.Format("{0}Packages(Id='{1}',Version='{2}')", this.BaseUrl, id, version)),
                new XElement(Atom + "title", new XAttribute("type", "text"), id),
                new XElement(Atom + "summary", new XAttribute("type", "text"), package.Text("Summary")),
                new XElement(Atom + "updated", package.Text("LastUpdated")),
                new XElement(Atom + "author", new XElement(Atom + "name", package.Text("Authors"))),
                new XElement(Atom + "content", new XAttribute("type", "application/zip"),
                    new XAttribute("src", string.Format("{0}package/{1}/{2}", this.BaseUrl, Uri.EscapeDataString(id), Uri.EscapeDataString(version)))),
                properties);
        }

        private static XElement WriteProperty(string name, object value)
        {
            var element = new XElement(Data + name);
            if (value is bool)
                element.Add(new XAttribute(Metadata + "type", "Edm.Boolean"));
            else if (value is DateTime)
                element.Add(new XAttribute(Metadata + "type", "Edm.DateTime"));
            else if (value is int)
                element.Add(new XAttribute(Metadata + "type", "Edm.Int32"));
            else if (value is long)
                element.Add(new XAttribute(Metadata + "type", "Edm.Int64"));

            if (value == null)
                element.Add(new XAttribute(Metadata + "null", "true"));
            else
                element.Add(Format(value));
            return element;
        }

        private static string Format(object value)
        {
            if (value is bool)
                return (bool)value ? "true" : "false";
            if (value is DateTime)
                return XmlConvert.ToString((DateTime)value, XmlDateTimeSerializationMode.Utc);
            return value == null ? null : Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
        }

        private static int CompareValues(object a, object b)
        {
            if (a is string || b is string)
                return string.Compare(a as string, b as string, StringComparison.OrdinalIgnoreCase);
            return Comparer.Default.Compare(a, b);
        }

        /// <summary>
        /// Returns the name and value of each clause, or null when the filter has another form.
        /// </summary>
        private static List<KeyValuePair<string, string>> ParseFilter(string filter)
        {
            if (string.IsNullOrWhiteSpace(filter))
                return new List<KeyValuePair<string, string>>();

            var match = FilterRegex.Match(filter);
            if (!match.Success)
                return null;

            var names = match.Groups["n"].Captures;
            var values = match.Groups["v"].Captures;
            return Enumerable.Range(0, names.Count)
                .Select(i => new KeyValuePair<string, string>(names[i].Value, values[i].Value.Replace("''", "'")))
                .ToList();
        }

        /// <summary>
        /// Keeps the values as they were sent; PackageQueryOptions.FromQueryString unescapes them.
        /// </summary>
        private static NameValueCollection ParseQuery(string query)
        {
            var collection = new NameValueCollection();
            foreach (var pair in query.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var keyValue = pair.Split(new[] { '=' }, 2);
                collection[Uri.UnescapeDataString(keyValue[0])] = keyValue.Length > 1 ? keyValue[1] : string.Empty;
            }
            return collection;
        }

        private static void Write(HttpListenerResponse response, int status, string contentType, byte[] body)
        {
            response.StatusCode = status;
            response.ContentType = contentType;
            response.ContentLength64 = body.Length;
            response.OutputStream.Write(body, 0, body.Length);
            response.Close();
        }

        private sealed class FeedPackage
        {
            public FeedPackage(string file)
            {
                this.File = file;
                var package = NuGetPackage.ReadFromNupkgFile(file);
                this.Properties = package.GetAllProperties().ToDictionary(p => p.PropertyName, p => p.PropertyValue, StringComparer.OrdinalIgnoreCase);
                var info = new FileInfo(file);
                this.Properties["PackageSize"] = info.Length;
                this.Properties["LastUpdated"] = info.LastWriteTimeUtc;
            }

            public string File { get; private set; }
            public Dictionary<string, object> Properties { get; private set; }

            public object Value(string name)
            {
                object value;
                this.Properties.TryGetValue(name, out value);
                return value;
            }

            public string Text(string name)
            {
                return Format(this.Value(name));
            }
        }
    }
}
