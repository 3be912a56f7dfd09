using System;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace Privobex.NuGet.Packages
{
    /// <summary>
    /// Provides options to the NuGetFeedClient DownloadPackagesList method to restrict the returned list.
    /// </summary>
    public sealed class PackageQueryOptions
    {
        public PackageQueryOptions()
        {
            this.PropertyValues = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        }
        public PackageQueryOptions(PackageQueryOptions other)
        {
            if (other == null)
                throw new ArgumentNullException("other");

            this.Top = other.Top;
            this.Skip = other.Skip;
            this.Filter = other.Filter;
            this.OrderBy = other.OrderBy;
            this.Select = other.Select;
            this.InlineCount = other.InlineCount;
            this.CountOnly = other.CountOnly;
            this.FollowNextLinks = other.FollowNextLinks;
            // The property filters are copied into a new dictionary, so edits to the copy never
            // affect the original.
            this.PropertyValues = new Dictionary<string, string>(other.PropertyValues, StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Gets or sets the $top value.
        /// </summary>
        public int? Top { get; set; }
        /// <summary>
        /// Gets or sets the $skip value.
        /// </summary>
        public int? Skip { get; set; }
        /// <summary>
        /// Gets or sets the $filter expression.
        /// </summary>
        public string Filter { get; set; }
        /// <summary>
        /// Gets or sets the $orderby expression.
        /// </summary>
        public string OrderBy { get; set; }
        /// <summary>
        /// Gets or sets the $select expression.
        /// </summary>
        public string Select { get; set; }
        /// <summary>
        /// Gets or sets the $inlinecount value.
        /// </summary>
        public InlineCountMode InlineCount { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether the query should only request the total count of results matching the query.
        /// </summary>
        public bool CountOnly { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether to automatically follow "next" links if retrieved from the server.
        /// </summary>
        public bool FollowNextLinks { get; set; }
        /// <summary>
        /// Gets a collection of custom property value filters.
        /// </summary>
        public IDictionary<string, string> PropertyValues { get; private set; }

        /// <summary>
        /// Initializes an instance from a query collection.
        /// </summary>
        /// <param name="queryString">Query string collection.</param>
        /// <returns>New instance.</returns>
        public static PackageQueryOptions FromQueryString(NameValueCollection queryString)
        {
            if (queryString == null)
                throw new ArgumentNullException("queryString");

            var top = queryString["$top"];
            var skip = queryString["$skip"];
            var filter = queryString["$filter"];
            var orderBy = queryString["$orderby"];
            var select = queryString["$select"];
            var inlineCount = queryString["$inlinecount"];

            // The filter, orderby and select values are unescaped here and escaped again by
            // WriteToQueryString, so the two methods round-trip these values.
            var query = new PackageQueryOptions()
            {
                Filter = filter != null ? Uri.UnescapeDataString(filter) : null,
                OrderBy = orderBy != null ? Uri.UnescapeDataString(orderBy) : null,
                Select = select != null ? Uri.UnescapeDataString(select) : null
            };
            // A non-numeric $top or $skip makes int.Parse throw FormatException, and an
            // out-of-range one throws OverflowException.
            if (top != null)
                query.Top = int.Parse(top);
            if (skip != null)
                query.Skip = int.Parse(skip);
            if (!string.IsNullOrEmpty(inlineCount))
                query.InlineCount = (InlineCountMode)Enum.Parse(typeof(InlineCountMode), inlineCount, true);
           
            return query;
        }
        /// <summary>
        /// Writes all parameters in this instance to a query collection.
        /// </summary>
        /// <param name="queryString"></param>
        public void WriteToQueryString(NameValueCollection queryString)
        {
            if (queryString == null)
                throw new ArgumentNullException("queryString");

            if (this.Top != null)
                queryString["$top"] = this.Top.ToString();

            if (this.Skip != null)
                queryString["$skip"] = this.Skip.ToString();

            if (this.Filter != null)
                queryString["$filter"] = Uri.EscapeDataString(this.Filter);

            if (this.OrderBy != null)
                queryString["$orderby"] = Uri.EscapeDataString(this.OrderBy);

            if (this.Select != null)
                queryString["$select"] = Uri.EscapeDataString(this.Select);

            // The None mode is never written, so omitting the parameter and choosing None read
            // back the same.
            if (this.InlineCount != InlineCountMode.None)
                queryString["$inlinecount"] = this.InlineCount.ToString().ToLowerInvariant();
        }
    }
}
