/*
 * Exercises NuGetFeedClient and PackageDependencyResolver against the feed of the shared
 * SampleFeed fixture. Its assertions pin down the feed's contents: Sample.Core in 1.0, 1.5 and
 * 2.0, six packages in all, served two per page. Most tests build queries or imports and check
 * ids, versions, properties and counts. One starts its own feed from a temporary folder of
 * packages written for it.
 */
using System;
using System.IO;
using System.Linq;
using Privobex.NuGet;
using Privobex.NuGet.Packages;
using Privobex.NuGet.Packages.Dependencies;
using Privobex.NuGet.Packages.IO;
using Xunit;
using PackageDependency = Privobex.NuGet.Packages.Dependencies.PackageDependency;
using DependencyResolutionOptions = Privobex.NuGet.Packages.Dependencies.DependencyResolutionOptions;

namespace Privobex.Tests
{
    public class FeedTests : IClassFixture<SampleFeed>
    {
        private readonly NuGetFeedClient client;

        /// <summary>
        /// xUnit makes a new instance and client for each test, but all of them talk to the one
        /// feed the class fixture started.
        /// </summary>
        public FeedTests(SampleFeed feed)
        {
            this.client = new NuGetFeedClient(feed.BaseUrl);
        }

        [Fact]
        public void ListsAFeedWithQueryOptions()
        {
            // The lower-case id still matches because the feed compares filter values without
            // case. Versions sorted descending with skip 1 and top 1 leave 1.5, while the inline
            // count still reports all three matches.
            var options = new PackageQueryOptions { Filter = "Id eq 'sample.core'", OrderBy = "Version desc", Skip = 1, Top = 1, InlineCount = InlineCountMode.AllPages };

            var list = this.client.DownloadPackagesList(options);

            var package = list.Single();
            Assert.Equal(3, list.TotalCount);
            Assert.Equal("Sample.Core", package.Id);
            Assert.Equal(SemanticVersion.Parse("1.5"), package.Version);
            Assert.Equal(new[] { "Privobex Samples" }, package.Authors);
            Assert.Equal("Core library, version 1.5.", package.Summary);
            // LastUpdated must be UTC and PackageSize a long, which checks ReadProperty's handling
            // of m:type.
            Assert.Equal(DateTimeKind.Utc, package.LastUpdated.Kind);
            Assert.IsType<long>(package.TryGetProperty("PackageSize").Value.PropertyValue);
            Assert.False(package.GetPropertyValueOrDefault<bool>("RequireLicenseAcceptance"));
            Assert.EndsWith("/package/Sample.Core/1.5", package.GetPropertyValueOrDefault<string>("DownloadUrl"));

            // With $select naming only Version, Description is absent, yet Id still arrives
            // through the Atom title fallback.
            var selected = this.client.DownloadPackagesList(new PackageQueryOptions { Filter = "Id eq 'Sample.App'", Select = "Version" }).Single();
            Assert.Equal("Sample.App", selected.Id);
            Assert.Null(selected.Description);
        }

        [Fact]
        public void PropertyValuesNarrowTheFilter()
        {
            var options = new PackageQueryOptions { Filter = "Title eq 'Sample.Log'", OrderBy = "Version", FollowNextLinks = true };
            // Expects only the 1.2 log package, and the caller's Filter text unchanged afterwards.
            options.PropertyValues["Version"] = "1.2";

            Assert.Equal(new[] { "Sample.Log 1.2" }, this.client.DownloadPackagesList(options).Select(p => p.Id + " " + p.Version));
            Assert.Equal("Title eq 'Sample.Log'", options.Filter);
        }

        [Fact]
        public void ListLongerThanOnePageFollowsNextLinksOnlyWhenAsked()
        {
            // Without FollowNextLinks only the first page of two arrives, though the inline count
            // says six. Following links gathers all six distinct packages with TotalCount left
            // null, since no inline count was asked for.
            var firstPage = this.client.DownloadPackagesList(new PackageQueryOptions { OrderBy = "Id", InlineCount = InlineCountMode.AllPages });
            var all = this.client.DownloadPackagesList(new PackageQueryOptions { OrderBy = "Id", FollowNextLinks = true });

            Assert.Equal(2, firstPage.Count());
            Assert.Equal(6, firstPage.TotalCount);
            Assert.Equal(6, all.Count());
            Assert.Null(all.TotalCount);
            Assert.Equal(6, all.Select(p => p.Id + p.Version).Distinct().Count());
        }

        [Fact]
        public void CountOnlyGivesTheCountWithoutPackages()
        {
            var options = new PackageQueryOptions { CountOnly = true };
            options.PropertyValues["Id"] = "Sample.Core";

            var count = this.client.DownloadPackagesList(options);

            Assert.Equal(3, count.TotalCount);
            Assert.Empty(count);
        }

        [Fact]
        public void ResolvesTheHighestVersionThatFitsEveryRange()
        {
            var app = TestFiles.Get(this.client, "Sample.App", "1.0.0");

            // Each dependency resolves to the highest version its ranges allow, and each result
            // names the app as its only dependent.
            var resolved = PackageDependencyResolver.ResolveDependencies(this.client, new[] { app }, DependencyResolutionOptions.Default).ToList();

            Assert.Equal(new[] { "Sample.Core 1.5", "Sample.Log 1.2" }, resolved.Select(r => r.ResolvedPackage.Id + " " + r.ResolvedPackage.Version).OrderBy(s => s));
            Assert.All(resolved, r => Assert.Equal(new[] { app }, r.DependentPackages));
        }

        [Fact]
        public void AnEmptyDependencyGroupNamesNoPackage()
        {
            var folder = TestFiles.NewFolder();
            // The net45 group is empty, and the test expects it to add nothing, leaving only Leaf
            // from the net40 group.
            TestFiles.WritePackage(Path.Combine(folder, "Grouped.1.0.nupkg"), "Grouped", "1.0",
                "<group targetFramework=\"net40\"><dependency id=\"Leaf\" version=\"1.0\" /></group><group targetFramework=\"net45\" />");
            TestFiles.WritePackage(Path.Combine(folder, "Leaf.1.0.nupkg"), "Leaf", "1.0", "");
            using (var server = TestFiles.StartFeed(folder, 100))
            {
                var client = new NuGetFeedClient(server.BaseUrl);

                var resolved = PackageDependencyResolver.ResolveDependencies(client, new[] { TestFiles.Get(client, "Grouped", "1.0") }, DependencyResolutionOptions.Default);

                var leaf = Assert.Single(resolved).ResolvedPackage;
                Assert.Equal("Leaf 1.0", leaf.Id + " " + leaf.Version);
            }
        }

        [Fact]
        public void DependencyMetadataIsHighestFirstWithinTheRange()
        {
            // A range written as "1.0" admits 1.0 and every higher version, so all three come back
            // highest first. An unknown id gives an empty sequence.
            var versions = this.client.GetDependencyMetadata(new PackageDependency("Sample.Core", new NuGetVersionRange("1.0"))).Select(p => p.Version.ToString());

            Assert.Equal(new[] { "2.0", "1.5", "1.0" }, versions);
            Assert.Empty(this.client.GetDependencyMetadata(new PackageDependency("Sample.Missing")));
        }

        [Fact]
        public void UseMinVersionTakesTheMinimumOfABareVersion()
        {
            // UseMinVersion picks Sample.Log 1.0, where the default resolution picks 1.2, while
            // Sample.Core still comes out as 1.5.
            var required = this.client.GetAllRequiredPackages(new[] { new PackageImport("Sample.App", SemanticVersion.Parse("1.0.0"), null) }, DependencyResolutionOptions.UseMinVersion);

            Assert.Equal(new[] { "Sample.App 1.0.0", "Sample.Core 1.5", "Sample.Log 1.0" }, required.Select(p => p.Id + " " + p.Version).OrderBy(s => s));
        }

        [Fact]
        public void NoDependenciesGivesOnlyTheImports()
        {
            var imports = new[] { new PackageImport("Sample.App", SemanticVersion.Parse("1.0.0"), null), new PackageImport("Sample.Core", SemanticVersion.Parse("2.0"), null) };

            var required = this.client.GetAllRequiredPackages(imports, DependencyResolutionOptions.NoDependencies);

            // The imports come back in the order given. An import the feed lacks throws
            // InvalidOperationException naming its id.
            Assert.Equal(new[] { "Sample.App 1.0.0", "Sample.Core 2.0" }, required.Select(p => p.Id + " " + p.Version));
            var missing = Assert.Throws<InvalidOperationException>(() => this.client.GetAllRequiredPackages(new[] { new PackageImport("Sample.Missing", SemanticVersion.Parse("1.0"), null) }, DependencyResolutionOptions.Default));
            Assert.Contains("Sample.Missing", missing.Message);
        }

        [Fact]
        public void ConflictingRangesOfTwoDependentsThrow()
        {
            var app = TestFiles.Get(this.client, "Sample.App", "1.0.0");
            // This package exists only in memory. Its Sample.Core 2.0 requirement cannot be met
            // together with the app's range, so resolving both must throw
            // VersionRangeConflictException.
            var plugin = new NuGetPackage(
                new NuGetPackagePropertyInfo("Id", "Plugin"),
                new NuGetPackagePropertyInfo("Version", SemanticVersion.Parse("1.0")),
                new NuGetPackagePropertyInfo("Dependencies", "Sample.Core:2.0"));

            Assert.Throws<VersionRangeConflictException>(() => PackageDependencyResolver.ResolveDependencies(this.client, new[] { app, plugin }, DependencyResolutionOptions.Default));
        }
    }
}
