/*
 * Tests reading package metadata from .nupkg and nuspec streams, comparing packages, editing and
 * saving packages.config, and round-tripping query options through a query string. Packages are
 * built on disk by the shared helper, which writes a fixed title, author list and license flag
 * around the given dependencies.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Text;
using Privobex.NuGet;
using Privobex.NuGet.Packages;
using Xunit;

namespace Privobex.Tests
{
    public class PackageTests
    {
        [Fact]
        public void PackageMetadataFromNupkgAndNuspec()
        {
            var file = TestFiles.WritePackage(Path.Combine(TestFiles.NewFolder(), "Flat.nupkg"), "Flat", "1.2.0",
                "<dependency id=\"A\" version=\"[1.0,2.0)\" /><dependency id=\"B\" />", "lib/net45/Flat.txt");

            var package = NuGetPackage.ReadFromNupkgFile(file);
            Assert.Equal("Flat", package.Id);
            Assert.Equal(SemanticVersion.Parse("1.2.0"), package.Version);
            Assert.Equal("Flat title", package.Title);
            // The nuspec's "Ann, Bob" author string is split at the comma and trimmed.
            Assert.Equal(new[] { "Ann", "Bob" }, package.Authors);
            Assert.True(package.GetPropertyValueOrDefault<bool>("RequireLicenseAcceptance"));
            // In the "N" format a dependency prints as id:range. B has no version, so its range
            // part is empty.
            Assert.Equal(new[] { "A:[1.0,2.0)", "B:" }, package.Dependencies.Select(d => d.ToString("N")));
            Assert.True(package.Dependencies[0].VersionRange.ContainsVersion(SemanticVersion.Parse("1.5")));

            using (var stream = File.OpenRead(file))
            {
                Assert.Equal("Flat", NuGetPackage.ReadFromNupkgFile(stream).Id);
                // Reading from a caller's stream leaves that stream open.
                Assert.True(stream.CanRead);
            }

            // The nuspec has no namespace and no dependencies element, and it still parses, with
            // an empty dependency list.
            var nuspec = "<package><metadata><id>Spec</id><version>2.0-beta</version></metadata></package>";
            var fromNuspec = NuGetPackage.ReadFromNuspecFile(new MemoryStream(Encoding.UTF8.GetBytes(nuspec)));
            Assert.Equal("2.0-beta", fromNuspec.Version.ToString());
            Assert.Empty(fromNuspec.Dependencies);
        }

        [Fact]
        public void GroupedDependenciesKeepTheirFrameworks()
        {
            var file = TestFiles.WritePackage(Path.Combine(TestFiles.NewFolder(), "Grouped.nupkg"), "Grouped", "1.0",
                "<group><dependency id=\"Any\" version=\"1.0\" /></group>" +
                "<group targetFramework=\"net40\"><dependency id=\"Old\" version=\"[1.0]\" /></group>" +
                "<group targetFramework=\"net45\"><dependency id=\"New\" version=\"2.0\" /></group>" +
                "<group targetFramework=\"sl5\" />");

            var dependencies = NuGetPackage.ReadFromNupkgFile(file).Dependencies;

            // A group with no targetFramework adds no framework suffix. The empty sl5 group still
            // yields one entry with an empty id, shown as "::sl5".
            Assert.Equal(new[] { "Any:1.0", "Old:[1.0]:net40", "New:2.0:net45", ":" + ":sl5" }, dependencies.Select(d => d.ToString("N")));
        }

        [Fact]
        public void PackageComparerMatchesIdAndVersion()
        {
            var a1 = new NuGetPackage(new NuGetPackagePropertyInfo("Id", "A"), new NuGetPackagePropertyInfo("Version", SemanticVersion.Parse("1.0")));
            // Lowercase property names "id" and "version" are matched the same as "Id" and
            // "Version".
            var a1Again = new NuGetPackage(new NuGetPackagePropertyInfo("id", "A"), new NuGetPackagePropertyInfo("version", SemanticVersion.Parse("1.0")));
            var a2 = new NuGetPackage(new NuGetPackagePropertyInfo("Id", "A"), new NuGetPackagePropertyInfo("Version", SemanticVersion.Parse("2.0")));

            Assert.True(PackageComparer.IdVersion.Equals(a1, a1Again));
            Assert.Equal(PackageComparer.IdVersion.GetHashCode(a1), PackageComparer.IdVersion.GetHashCode(a1Again));
            Assert.False(PackageComparer.IdVersion.Equals(a1, a2));
            // The Id comparer ignores the version, so A 1.0 and A 2.0 count as equal.
            Assert.True(PackageComparer.Id.Equals(a1, a2));
        }

        [Fact]
        public void PackagesConfigLoadsEditsAndSaves()
        {
            var file = Path.Combine(TestFiles.NewFolder(), "packages.config");
            File.WriteAllText(file, "<packages><package id=\"A\" version=\"1.0\" targetFramework=\"net45\" /><package id=\"B\" version=\"2.0\" /><package id=\"B\" version=\"2.1\" /></packages>");

            var config = PackagesConfigFile.Load(file);
            // B occurs twice, and one Remove drops both entries. Removing the absent C returns
            // false.
            Assert.True(config.Packages.Remove("B"));
            Assert.False(config.Packages.Remove("C"));
            // A is replaced, not duplicated. The replacement has no framework, so net45 is lost.
            config.Packages.AddOrReplace(new PackageImport("A", SemanticVersion.Parse("1.1"), null));
            config.Packages.AddOrReplace(new PackageImport("C", SemanticVersion.Parse("3.0-rc"), "net40-client"));

            var saved = new MemoryStream();
            config.Save(saved);
            saved.Position = 0;
            var loaded = PackagesConfigFile.Load(saved);

            Assert.Equal(new[] { "Id='A',Version='1.1'", "Id='C',Version='3.0-rc',TargetFramework='net40-client'" }, loaded.Packages.Select(p => p.ToString()));
            // A file with no packages prints as "none".
            Assert.Equal("none", PackagesConfigFile.Load(new StringReader("<packages />")).ToString());
        }

        [Theory]
        [InlineData("<other />", typeof(InvalidDataException))]
        [InlineData("<packages><package version=\"1.0\" /></packages>", typeof(InvalidDataException))]
        [InlineData("<packages><package id=\"A\" /></packages>", typeof(InvalidDataException))]
        [InlineData("<packages><package id=\"A\" version=\"one\" /></packages>", typeof(InvalidDataException))]
        [InlineData("<packages><package id=\"A\" version=\"*\" /></packages>", typeof(InvalidOperationException))]
        [InlineData("<packages><package id=\"A\" version=\"1.0\" targetFramework=\"net4567\" /></packages>", typeof(InvalidDataException))]
        public void PackagesConfigErrors(string xml, Type exception)
        {
            Assert.Throws(exception, () => PackagesConfigFile.Load(new StringReader(xml)));
        }

        [Fact]
        public void QueryOptionsRoundTripThroughAQueryString()
        {
            var options = new PackageQueryOptions { Top = 10, Skip = 20, Filter = "Id eq 'A & B'", OrderBy = "Version desc", Select = "Id,Version", InlineCount = InlineCountMode.AllPages };
            var query = new NameValueCollection();
            options.WriteToQueryString(query);

            // The value is percent-escaped: space becomes %20, the quote %27 and the ampersand
            // %26.
            Assert.Equal("Id%20eq%20%27A%20%26%20B%27", query["$filter"]);
            // The inline-count mode is written in lowercase.
            Assert.Equal("allpages", query["$inlinecount"]);

            var read = PackageQueryOptions.FromQueryString(query);
            Assert.Equal(10, read.Top);
            Assert.Equal(20, read.Skip);
            Assert.Equal("Id eq 'A & B'", read.Filter);
            Assert.Equal("Version desc", read.OrderBy);
            Assert.Equal("Id,Version", read.Select);
            Assert.Equal(InlineCountMode.AllPages, read.InlineCount);

            // A non-numeric $top fails with FormatException instead of being ignored.
            Assert.Throws<FormatException>(() => PackageQueryOptions.FromQueryString(new NameValueCollection { { "$top", "ten" } }));
        }
    }
}
