/*
 * Tests for parsing, printing, comparing and choosing target-framework identifiers, including
 * portable-library identifiers, and for picking dependency groups by framework. Each test parses
 * short or long names through a small helper and asserts on the result. The tests share no state
 * and can run in any order.
 */
using System;
using System.Linq;
using Privobex.NuGet;
using Privobex.NuGet.Packages;
using PackageDependency = Privobex.NuGet.Packages.Dependencies.PackageDependency;
using Xunit;

namespace Privobex.Tests
{
    public class FrameworkTests
    {
        /// <summary>
        /// Parse throws ArgumentException on bad text (see the double plus sign below), so any
        /// malformed name here fails the test at once.
        /// </summary>
        private static FrameworkIdentifier Fx(string s)
        {
            return FrameworkIdentifier.Parse(s);
        }

        [Fact]
        public void FrameworkNamesParseAndReference()
        {
            var client = Fx("net40-client");

            Assert.Equal(".NETFramework", client.Framework);
            Assert.Equal(new Version(4, 0), client.Version);
            Assert.Equal("Client", client.Profile);
            Assert.Equal("net40-client", client.ToString());
            // A bare "sl" with no version only parses with AllowAnyVersion, and it prints back
            // without a version.
            Assert.Equal("sl", FrameworkIdentifier.Parse("sl", FrameworkIdentifierParseFlags.AllowAnyVersion).ToString());
            Assert.True(client.CanBeReferencedBy(Fx("net45")));
            Assert.True(Fx("net45").CanReference(client));
            // net451 is too new for a net45 consumer, and net20 is older than net40, so the best
            // candidate that can still be referenced is net40.
            Assert.Equal(Fx("net40"), Fx("net45").GetBestIdentifierWhichCanBeReferenced(new[] { Fx("net20"), Fx("net40"), Fx("net451") }));
        }

        [Fact]
        public void LongAndPortableNames()
        {
            Assert.Equal(Fx("net45"), Fx(".NETFramework,Version=v4.5"));
            // Equal identifiers must also hash the same, so short and long spellings can share a
            // dictionary key.
            Assert.Equal(Fx("net45").GetHashCode(), Fx(".NETFramework,Version=v4.5").GetHashCode());
            // the long form's profile is dropped, so v4.0 gets the Full profile
            Assert.Equal("net40-full", Fx(".NETFramework,Version=v4.0,Profile=Client").ToString());
            // TryParse returns null for an unknown name, where Parse would throw.
            Assert.Null(FrameworkIdentifier.TryParse("net4567"));
            Assert.Throws<ArgumentException>(() => Fx("portable-net45++sl5"));

            var portable = Fx("portable-net45+sl5");
            Assert.True(portable.IsPortableLibrary);
            Assert.Null(portable.Framework);
            // The sl5 target is printed in its two-digit form, sl50.
            Assert.Equal("portable-net45+sl50", portable.ToString());
            Assert.Equal(new[] { ".NETFramework", "Silverlight" }, portable.GetPortableLibraryTargets().Select(t => t.Framework));
            // The lookup finds the Silverlight target from the lowercase name "silverlight".
            Assert.Equal(new Version(5, 0), portable.GetPortableLibraryTarget("silverlight").Version);
            // A single-framework identifier has no portable targets to list, so asking for them
            // throws.
            Assert.Throws<InvalidOperationException>(() => Fx("net45").GetPortableLibraryTargets());
        }

        /// <summary>
        /// For example, portable-net45+sl5 works in net451 but not in net40, and
        /// portable-net45+win8 works in portable-net45 but not in portable-net45+wp8.
        /// </summary>
        [Theory]
        [InlineData("net40-client", "net40", true)]
        [InlineData("net40-client", "net40-client", true)]
        [InlineData("net40-client", "net40-cf", false)]
        [InlineData("net45", "net40", false)]
        [InlineData("sl5", "net45", false)]
        [InlineData("portable-net45+sl5", "net451", true)]
        [InlineData("portable-net45+sl5", "net40", false)]
        [InlineData("portable-net45+win8", "portable-net45", true)]
        [InlineData("portable-net45+win8", "portable-net45+wp8", false)]
        [InlineData("net45", "portable-net45+sl5", false)]
        public void CanBeReferencedByAcrossProfilesAndPortableLibraries(string library, string consumer, bool expected)
        {
            Assert.Equal(expected, Fx(library).CanBeReferencedBy(Fx(consumer)));
        }

        [Fact]
        public void BestFrameworkPick()
        {
            // an equal entry wins first; a portable candidate wins over a lower single framework
            Assert.Equal(Fx("net45"), Fx("net45").GetBestIdentifierWhichCanBeReferenced(new[] { Fx("net40"), Fx("net45") }));
            Assert.Equal(Fx("portable-net45+sl5"), Fx("net45").GetBestIdentifierWhichCanBeReferenced(new[] { Fx("net40"), Fx("portable-net45+sl5") }));
            // When a single framework and a portable identifier offer the same version, the single
            // framework wins.
            Assert.Equal(Fx("net45"), Fx("net451").GetBestIdentifierWhichCanBeReferenced(new[] { Fx("net45"), Fx("portable-net45+sl5") }));
            // Neither candidate can be referenced by net20, so the result is null rather than a
            // fallback.
            Assert.Null(Fx("net20").GetBestIdentifierWhichCanBeReferenced(new[] { Fx("net40"), Fx("sl5") }));
            // portable candidates rank by the consumer's first target, then its second
            Assert.Equal(Fx("portable-net40+sl5"), Fx("portable-net45+sl5").GetBestIdentifierWhichCanBeReferenced(new[] { Fx("portable-net40+sl4"), Fx("portable-net40+sl5"), Fx("net45") }));
        }

        [Fact]
        public void ForFrameworkPicksTheBestGroup()
        {
            var dependencies = new[]
            {
                new PackageDependency("Any", new NuGetVersionRange("1.0")),
                new PackageDependency("Old", new NuGetVersionRange("1.0"), "net20"),
                new PackageDependency("New", new NuGetVersionRange("1.0"), "net45"),
                new PackageDependency("New2", new NuGetVersionRange("1.0"), ".NETFramework,Version=v4.5"),
                new PackageDependency("Silver", new NuGetVersionRange("1.0"), "sl5"),
            };

            // Any has no framework and is always kept. The short and long net45 spellings form one
            // group, and that group is the best match for net451.
            Assert.Equal(new[] { "Any", "New", "New2" }, dependencies.ForFramework(Fx("net451")).Select(d => d.PackageId));
            Assert.Equal(new[] { "Any", "Old" }, dependencies.ForFramework(Fx("net40")).Select(d => d.PackageId));
            // No group can be referenced by win8, so only the dependency with no framework is
            // left.
            Assert.Equal(new[] { "Any" }, dependencies.ForFramework(Fx("win8")).Select(d => d.PackageId));
            // A null framework applies no filter and returns all five dependencies.
            Assert.Equal(5, dependencies.ForFramework(null).Count());
        }
    }
}
