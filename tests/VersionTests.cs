/*
 * Tests SemanticVersion parsing, ordering, equality and formatting, and NuGetVersionRange parsing,
 * formatting in "N" and "G" forms, containment checks, combining and pinning. Each test builds its
 * values from strings and checks them on the spot.
 */
using System;
using Privobex.NuGet;
using Xunit;

namespace Privobex.Tests
{
    public class VersionTests
    {
        [Fact]
        public void SemanticVersionParsesComparesAndFormats()
        {
            var version = SemanticVersion.Parse("1.2.3-beta");

            Assert.Equal(1, version.Major);
            Assert.Equal(2, version.Minor);
            Assert.Equal(3, version.Patch);
            // With only three numeric parts, the fourth part (Build) stays null.
            Assert.Null(version.Build);
            Assert.Equal("beta", version.SpecialVersion);
            Assert.Equal("1.2.3-beta", version.ToString());
            Assert.True(version < SemanticVersion.Parse("1.2.3"));
            Assert.True(version > SemanticVersion.Parse("1.2.2"));
            Assert.Null(SemanticVersion.TryParse("1.2-3x"));
            // A numeric part too large for its field makes TryParse return null.
            Assert.Null(SemanticVersion.TryParse("1.99999999999"));
            // Five numeric parts is one more than the version allows.
            Assert.Throws<ArgumentException>(() => SemanticVersion.Parse("1.2.3.4.5"));
        }

        [Fact]
        public void VersionOrderingRules()
        {
            // a prerelease sorts below its release, and a missing part below a zero part
            Assert.True(SemanticVersion.Parse("1.0-beta") < SemanticVersion.Parse("1.0"));
            Assert.True(SemanticVersion.Parse("1.0") < SemanticVersion.Parse("1.0.0"));
            // 1.0 and 1.0.0 differ because a missing part is kept distinct from zero.
            Assert.NotEqual(SemanticVersion.Parse("1.0"), SemanticVersion.Parse("1.0.0"));
            // The special-version label is compared without regard to case.
            Assert.Equal(SemanticVersion.Parse("1.0-Beta"), SemanticVersion.Parse("1.0-beta"));
            Assert.Equal(new SemanticVersion(1, 0), SemanticVersion.Parse("1.0"));
            // Labels compare as text, not as numbers, so "rc10" sorts below "rc2" because "1"
            // comes before "2".
            Assert.True(SemanticVersion.Parse("1.0-rc10") < SemanticVersion.Parse("1.0-rc2"));
        }

        [Fact]
        public void VersionRangeParsesFormatsAndContains()
        {
            var range = new NuGetVersionRange("(1.0,2.0]");

            Assert.Equal("(1.0,2.0]", range.ToString("N"));
            // The "G" format writes the range as an inequality: the open lower end uses <, and the
            // closed upper end uses ≤.
            Assert.Equal("1.0 < x ≤ 2.0", range.ToString("G"));
            Assert.False(range.ContainsVersion(SemanticVersion.Parse("1.0")));
            Assert.True(range.ContainsVersion(SemanticVersion.Parse("1.5")));
            Assert.True(range.ContainsVersion(SemanticVersion.Parse("2.0")));
            Assert.False(range.ContainsVersion(SemanticVersion.Parse("2.1")));
        }

        /// <summary>
        /// A bare version is an inclusive minimum with no upper bound. "[1.0,)" means the same
        /// thing and prints back as the bare "1.0".
        /// </summary>
        [Theory]
        [InlineData("1.0", "1.0", "1.0 ≤ x", "0.9", "5.0")]
        [InlineData("[1.0]", "[1.0]", "x = 1.0", "1.1", "1.0")]
        [InlineData("[1.0,)", "1.0", "1.0 ≤ x", "0.9", "3.0")]
        [InlineData("(,2.0)", "(,2.0)", "x < 2.0", "2.0", "1.9")]
        [InlineData("(1.0,)", "(1.0,)", "1.0 < x", "1.0", "1.1")]
        public void EachRangeForm(string text, string nuget, string friendly, string outside, string inside)
        {
            var range = new NuGetVersionRange(text);

            Assert.Equal(nuget, range.ToString("N"));
            Assert.Equal(friendly, range.ToString("G"));
            Assert.False(range.ContainsVersion(SemanticVersion.Parse(outside)));
            Assert.True(range.ContainsVersion(SemanticVersion.Parse(inside)));
        }

        [Fact]
        public void InvalidRangeAndFormatAreRejected()
        {
            // A range can hold at most two bounds, so three values are rejected.
            Assert.Throws<ArgumentException>(() => new NuGetVersionRange("1.0,2.0,3.0"));
            // Only the "N" and "G" format strings are accepted.
            Assert.Throws<FormatException>(() => new NuGetVersionRange("1.0").ToString("X"));
        }

        [Fact]
        public void CombineIntersectsAndRequireExplicitMinVersionPins()
        {
            var combined = NuGetVersionRange.Combine(new NuGetVersionRange("[1.0,3.0)"), new NuGetVersionRange("(1.5,4.0]"), new NuGetVersionRange(null));

            // The intersection takes the higher lower bound, 1.5 (exclusive), and the lower upper
            // bound, 3.0 (exclusive). The null range adds no limit.
            Assert.Equal("(1.5,3.0)", combined.ToString("N"));
            // A bare minimum is pinned to that exact version.
            Assert.Equal("[1.2]", new NuGetVersionRange("1.2").RequireExplicitMinVersion().ToString("N"));
            var explicitRange = new NuGetVersionRange("[1.2,)");
            // A range that already has an explicit minimum is returned as the same instance.
            Assert.Same(explicitRange, explicitRange.RequireExplicitMinVersion());
        }

        [Fact]
        public void CombineThrowsOnConflict()
        {
            // 2.0 is excluded by the first range's upper bound but is the only version the second
            // allows, so they share no version.
            Assert.Throws<VersionRangeConflictException>(() => NuGetVersionRange.Combine(new NuGetVersionRange("[1.0,2.0)"), new NuGetVersionRange("[2.0]")));
            Assert.Throws<VersionRangeConflictException>(() => NuGetVersionRange.Combine(new NuGetVersionRange("[3.0,)"), new NuGetVersionRange("(,2.0]")));
        }
    }
}
