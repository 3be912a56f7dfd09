/*
 * Represents a package version of one to four numeric parts plus an optional prerelease tag,
 * parsed from text or built from numbers or a System.Version. Missing minor, patch and build parts
 * are stored as -1, so Equals, Compare, GetHashCode and ToString can tell "1.0" from "1.0.0",
 * while the nullable properties expose them as null. All text parsing goes through the
 * single-argument TryParse, which Parse, the string constructor and the older out-parameter
 * methods build on. Ordering compares the numeric parts in turn, then ranks a release above any
 * prerelease with the same numbers.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Privobex.NuGet
{
    [Serializable]
    public sealed class SemanticVersion : IComparable, IComparable<SemanticVersion>, IEquatable<SemanticVersion>, IEquatable<String>, IComparable<string> {
        private static readonly Lazy<Regex> SemanticVersionRegex = new Lazy<Regex>(() => new Regex(@"^(?<1>[0-9]+)(\.(?<2>[0-9]+)){0,3}(-(?<3>[a-zA-Z][0-9a-zA-Z-]*))?$", RegexOptions.ExplicitCapture | RegexOptions.Singleline | RegexOptions.Compiled | RegexOptions.CultureInvariant));
        /// <summary>
        /// Same tag rule as group 3 above, used to check tags passed to the constructors.
        /// </summary>
        private static readonly Lazy<Regex> ValidatePrereleaseRegex = new Lazy<Regex>(() => new Regex(@"^[a-zA-Z][0-9a-zA-Z-]*$", RegexOptions.Compiled | RegexOptions.Singleline | RegexOptions.CultureInvariant));

        /// <summary>
        /// Built on first use of Version from the stored parts; PublicationOnly lets racing threads
        /// each build one, but only one result is kept.
        /// </summary>
        private Lazy<Version> getLegacyVersion;
        /// <summary>
        /// A value of -1 means the part was not given; the getters, ToString and BuildLegacyVersion
        /// test for a value of zero or more rather than exactly -1.
        /// </summary>
        private int innerMinor = -1;
        private int innerPatch = -1;
        private int innerBuild = -1;
        /// <summary>
        /// The exact text that was parsed, kept so OriginalString can return it unchanged; null for
        /// versions built from numbers.
        /// </summary>
        private string originalString;

        /// <summary>
        /// Parses through Parse and copies its parts, including its lazy legacy version, then keeps
        /// the caller's text; blank or invalid input throws from Parse.
        /// </summary>
        public SemanticVersion(string version) {
            var semVer = SemanticVersion.Parse(version);
            Major = semVer.Major;
            innerMinor = semVer.innerMinor;
            innerPatch = semVer.innerPatch;
            innerBuild = semVer.innerBuild;
            SpecialVersion = semVer.SpecialVersion;
            getLegacyVersion = semVer.getLegacyVersion;
            originalString = version;
        }

        /// <summary>
        /// The chained private constructor runs first, so a negative major is reported before
        /// minor, patch or build are checked.
        /// </summary>
        public SemanticVersion(int major, int minor, int patch, int build)
            : this(major, minor, patch, build, null) {
            if (minor < 0) throw new ArgumentOutOfRangeException("minor");
            if (patch < 0) throw new ArgumentOutOfRangeException("patch");
            if (build < 0) throw new ArgumentNullException("build");
        }

        /// <summary>
        /// Passing -1 as build leaves it unset; the tag is validated before the chained constructor
        /// runs, and a blank tag becomes null.
        /// </summary>
        public SemanticVersion(int major, int minor, int patch, string specialVersion)
            : this(major, minor, patch, -1, ValidatePrereleaseString(specialVersion)) {
            if (minor < 0) throw new ArgumentOutOfRangeException("minor");
            if (patch < 0) throw new ArgumentOutOfRangeException("patch");
        }

        /// <summary>
        /// Leaves both patch and build unset, so new SemanticVersion(1, 2, "beta") prints as
        /// "1.2-beta".
        /// </summary>
        public SemanticVersion(int major, int minor, string specialVersion)
            : this(major, minor, -1, -1, ValidatePrereleaseString(specialVersion)) {
            if (minor < 0) throw new ArgumentOutOfRangeException("minor");
        }

        /// <summary>
        /// Chains through the tag overload with null, so patch and build stay unset and the result
        /// equals a parse of "major.minor".
        /// </summary>
        public SemanticVersion(int major, int minor)
            : this(major, minor, null) {
        }

        /// <summary>
        /// Leaves build unset, so this matches a parse of "major.minor.patch" rather than one with
        /// a trailing ".0".
        /// </summary>
        public SemanticVersion(int major, int minor, int patch)
            : this(major, minor, patch, null) {
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public SemanticVersion(Version version)
            : this(version, null) {
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public SemanticVersion(Version version, string specialVersion) {
            if (version == null) {
                throw new ArgumentNullException("version");
            }

            Major = version.Major;
            // System.Version reports an absent Build or Revision as -1. The nested checks keep a
            // part only when every earlier part is present, so Version(1, 2) becomes "1.2".
            if (version.Minor >= 0) {
                innerMinor = version.Minor;
                if (version.Build >= 0) {
                    innerPatch = version.Build;
                    if (version.Revision >= 0) {
                        innerBuild = version.Revision;
                    }
                }
            }
            SpecialVersion = ValidatePrereleaseString(specialVersion);
            getLegacyVersion = new Lazy<Version>(BuildLegacyVersion, System.Threading.LazyThreadSafetyMode.PublicationOnly);
        }

        /// <summary>
        /// Shared by the public numeric constructors and TryParse. It stores parts as given, so
        /// callers pass -1 for any part they leave out and must already have validated the tag.
        /// </summary>
        private SemanticVersion(int major, int minor, int patch, int build, string prerelease) {
            if (major < 0) {
                throw new ArgumentOutOfRangeException("major");
            }
            Major = major;
            innerMinor = minor;
            innerPatch = patch;
            innerBuild = build;
            SpecialVersion = prerelease;
            getLegacyVersion = new Lazy<Version>(BuildLegacyVersion, System.Threading.LazyThreadSafetyMode.PublicationOnly);
        }

        /// <summary>
        /// Equality and ordering operators go through the static Equals and Compare, so null
        /// operands are allowed: two nulls are equal and null sorts below any version.
        /// </summary>
        public static bool operator ==(SemanticVersion version1, SemanticVersion version2) {
            return Equals(version1, version2);
        }

        public static bool operator !=(SemanticVersion version1, SemanticVersion version2) {
            return !Equals(version1, version2);
        }

        public static bool operator <(SemanticVersion version1, SemanticVersion version2) {
            return SemanticVersion.Compare(version1, version2) < 0;
        }

        public static bool operator <=(SemanticVersion version1, SemanticVersion version2) {
            return SemanticVersion.Compare(version1, version2) <= 0;
        }

        public static bool operator >(SemanticVersion version1, SemanticVersion version2) {
            return SemanticVersion.Compare(version1, version2) > 0;
        }

        public static bool operator >=(SemanticVersion version1, SemanticVersion version2) {
            return SemanticVersion.Compare(version1, version2) >= 0;
        }

        public int Major { get; private set; }

        public int? Minor {
            get {
                if (innerMinor < 0) {
                    return null;
                }
                return innerMinor;
            }
        }

        public int? Patch {
            get {
                if (innerPatch < 0) {
                    return null;
                }
                return innerPatch;
            }
        }

        public int? Build {
            get {
                if (innerBuild < 0) {
                    return null;
                }
                return innerBuild;
            }
        }
        /// <summary>
        /// The prerelease tag without its hyphen, or null when there is none.
        /// </summary>
        public string SpecialVersion { get; private set; }

        /// <summary>
        /// Converts to System.Version, which has no tag, so the prerelease part is lost; see
        /// BuildLegacyVersion.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public Version Version {
            get {
                return getLegacyVersion.Value;
            }
        }

        public string OriginalString {
            get {
                return originalString ?? ToString();
            }
        }

        /// <summary>
        /// Blank tags become null rather than empty, so a missing tag is always stored the same
        /// way; anything else must match the tag pattern or an ArgumentException is thrown.
        /// </summary>
        private static string ValidatePrereleaseString(string s) {
            if (String.IsNullOrWhiteSpace(s)) {
                return null;
            }
            if (!ValidatePrereleaseRegex.Value.IsMatch(s)) {
                throw new ArgumentException("The prerelease version is invalid.");
            }
            return s;
        }

        /// <summary>
        /// Unlike TryParse, this throws for blank input and for text that does not match, using
        /// different exception types for the two cases.
        /// </summary>
        public static SemanticVersion Parse(string version) {
            if (String.IsNullOrWhiteSpace(version)) {
                throw new ArgumentNullException("version");
            }

            SemanticVersion semVer;
            if (TryParse(version, out semVer)) {
                return semVer;
            }
            throw new ArgumentException("Invalid version number.");
        }

        public static SemanticVersion TryParse(string version) {
            if (String.IsNullOrWhiteSpace(version)) {
                return null;
            }

            var match = SemanticVersionRegex.Value.Match(version);

            if (!match.Success) {
                return null;
            }

            // A part with more digits than an int can hold matches the pattern but is not a
            // version, so it gives null like any other unparsable text.
            int major;
            if (!Int32.TryParse(match.Groups[1].Value, out major)) {
                return null;
            }

            // Group 2 holds the minor, patch and build digits in order, and parts beyond the
            // captured count stay -1. For "1.2.3-beta" there are two captures, giving minor 2,
            // patch 3 and build -1.
            var minorMatch = match.Groups[2].Captures;
            int minor = -1;
            int patch = -1;
            int build = -1;

            if (minorMatch.Count >= 1 && !Int32.TryParse(minorMatch[0].Value, out minor)) {
                return null;
            }

            if (minorMatch.Count >= 2 && !Int32.TryParse(minorMatch[1].Value, out patch)) {
                return null;
            }

            if (minorMatch.Count >= 3 && !Int32.TryParse(minorMatch[2].Value, out build)) {
                return null;
            }

            // Without a tag this is null, as from the constructors, so Equals and Compare agree.
            var special = match.Groups[3].Success ? match.Groups[3].Value : null;

            // originalString is set after construction because the private constructor has no
            // parameter for it.
            var semver = new SemanticVersion(major, minor, patch, build, special);
            semver.originalString = version;
            return semver;
        }

        /// <summary>
        /// Kept for older callers; these three wrappers all defer to the single-argument TryParse.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("Use the TryParse method without an out parameter instead.")]
        public static bool TryParse(string version, out SemanticVersion value) {
            value = TryParse(version);
            return value != null;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("This does the same thing as TryParse.")]
        public static bool TryParseStrict(string version, out SemanticVersion value) {
            value = TryParse(version);
            return value != null;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("This does the same thing as TryParse.")]
        public static SemanticVersion ParseOptionalVersion(string version) {
            return TryParse(version);
        }

        /// <summary>
        /// Compares every stored part, including -1 markers, so "1.0" and "1.0.0" are not equal.
        /// Tags compare ordinally ignoring case, so "1.0-Beta" equals "1.0-beta".
        /// </summary>
        public static bool Equals(SemanticVersion a, SemanticVersion b) {
            if (ReferenceEquals(a, b)) {
                return true;
            }

            if (ReferenceEquals(a, null) || ReferenceEquals(b, null)) {
                return false;
            }

            return a.Major == b.Major
                   && a.innerMinor == b.innerMinor
                   && a.innerPatch == b.innerPatch
                   && a.innerBuild == b.innerBuild
                   && String.Equals(a.SpecialVersion, b.SpecialVersion, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Compares two specified <see cref="SemanticVersion"/> values.
        /// </summary>
        /// <returns>A signed number indicating the relative values of <paramref name="a"/> and <paramref name="b"/>.</returns>
        public static int Compare(SemanticVersion a, SemanticVersion b) {
            if (ReferenceEquals(a, b)) {
                return 0;
            }

            if (ReferenceEquals(a, null)) {
                return -1;
            }

            if (ReferenceEquals(b, null)) {
                return 1;
            }

            if (a.Major != b.Major) {
                return (a.Major < b.Major) ? -1 : 1;
            }

            // A missing part is -1 and so sorts below any given part: 1.0 is less than 1.0.0
            // because its patch, -1, is less than 0.
            if (a.innerMinor != b.innerMinor) {
                return (a.innerMinor < b.innerMinor) ? -1 : 1;
            }

            if (a.innerPatch != b.innerPatch) {
                return (a.innerPatch < b.innerPatch) ? -1 : 1;
            }

            if (a.innerBuild != b.innerBuild) {
                return (a.innerBuild < b.innerBuild) ? -1 : 1;
            }

            // Null and empty special version both mean no prerelease - they're equal
            if (!String.IsNullOrEmpty(a.SpecialVersion) && !String.IsNullOrEmpty(b.SpecialVersion)) {
                // When both versions have tags, the tags are compared as text ordinally and
                // without case, so "alpha" < "beta" but also "beta10" < "beta2".
                return String.Compare(a.SpecialVersion, b.SpecialVersion, StringComparison.OrdinalIgnoreCase);
            }

            // A version without a tag ranks above the same numbers with one, so 1.0.0 > 1.0.0-rc.
            if (String.IsNullOrEmpty(a.SpecialVersion) && !String.IsNullOrEmpty(b.SpecialVersion)) {
                return 1;
            }

            if (!String.IsNullOrEmpty(a.SpecialVersion) && String.IsNullOrEmpty(b.SpecialVersion)) {
                return -1;
            }

            // Equal
            return 0;
        }

        /// <summary>
        /// Compares the current instance with a specified semantic version.
        /// </summary>
        /// <returns>A signed number indicating the relative values of the current instance and <paramref name="obj"/>.</returns>
        public int CompareTo(object obj) {
            // A null argument and a SemanticVersion both go to the typed CompareTo, so null
            // compares as less than this; strings are parsed, and any other type throws.
            SemanticVersion other = obj as SemanticVersion;
            if (!ReferenceEquals(other, null) || obj == null) {
                return CompareTo(other);
            }

            // Delegate to the string implementation
            string stringValue = obj as string;
            if (stringValue != null) {
                return ((IComparable<string>)this).CompareTo(stringValue);
            }

            throw new ArgumentException();
        }

        /// <summary>
        /// Compares the current instance with a specified semantic version.
        /// </summary>
        /// <returns>A signed number indicating the relative values of the current instance and <paramref name="other"/>.</returns>
        public int CompareTo(SemanticVersion other) {
            return SemanticVersion.Compare(this, other);
        }

        /// <summary>
        /// Writes parts only up to the first missing one, then the tag after a hyphen. Leading
        /// zeros in the parsed text are not kept, so "01.2" prints as "1.2".
        /// </summary>
        public override string ToString() {
            var builder = new StringBuilder(50);
            builder.Append(Major);
            if (innerMinor >= 0) {
                builder.Append('.');
                builder.Append(innerMinor);
                if (innerPatch >= 0) {
                    builder.Append('.');
                    builder.Append(innerPatch);
                    if (innerBuild >= 0) {
                        builder.Append('.');
                        builder.Append(innerBuild);
                    }
                }
            }

            if (!String.IsNullOrEmpty(SpecialVersion)) {
                builder.Append('-');
                builder.Append(SpecialVersion);
            }
            return builder.ToString();
        }

        public bool Equals(SemanticVersion other) {
            return SemanticVersion.Equals(this, other);
        }

        public override bool Equals(object obj) {
            return Equals(obj as SemanticVersion);
        }

        /// <summary>
        /// Packs the low bits of each part into one int: 4 bits of major, 8 of minor, 8 of patch
        /// and 12 of build. The tag is left out, so tags that are equal ignoring case hash alike. A
        /// -1 part sets all of its masked bits, so 1.0 and 1.0.0 hash differently.
        /// </summary>
        public override int GetHashCode() {
            int hash = 0;
            hash |= (this.Major & 0xF) << 28;
            hash |= (this.innerMinor & 0xFF) << 20;
            hash |= (this.innerPatch & 0xFF) << 12;
            hash |= (this.innerBuild & 0xFFF);
            return hash;
        }

        /// <summary>
        /// Blank or unparsable text becomes null, which never equals this instance.
        /// </summary>
        bool IEquatable<String>.Equals(string other) {
            return Equals(TryParse(other));
        }

        /// <summary>
        /// Empty or unparsable strings compare as less than any version, so this returns 1 for
        /// them.
        /// </summary>
        int IComparable<string>.CompareTo(string other) {
            if (String.IsNullOrEmpty(other)) {
                return 1;
            }

            SemanticVersion otherVersion = TryParse(other);

            if (ReferenceEquals(otherVersion, null)) {
                return 1;
            }

            return CompareTo(otherVersion);
        }

        /// <summary>
        /// A missing minor becomes 0 because System.Version needs at least two parts, while a
        /// missing patch or build is left off, so "3" gives Version 3.0 and "1.2.3" gives 1.2.3.
        /// </summary>
        private Version BuildLegacyVersion() {
            int minor = Minor ?? 0;
            if (innerPatch >= 0) {
                if (innerBuild >= 0) {
                    return new Version(Major, minor, innerPatch, innerBuild);
                } else {
                    return new Version(Major, minor, innerPatch);
                }
            } else {
                return new Version(Major, minor);
            }
        }
    }
}
