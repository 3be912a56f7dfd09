using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Privobex.NuGet
{
    /// <summary>
    /// Contains the target framework or framework and profile ID of the specified framework.
    /// </summary>
    [System.Serializable]
    public sealed class FrameworkIdentifier : IEquatable<FrameworkIdentifier>
    {
        /// <summary>
        /// Holds one entry for a single framework, or one entry per target for a portable library.
        /// Framework, Version and Profile read index 0 only when the library is not portable.
        /// </summary>
        private FrameworkName[] frameworks;

        /// <summary>
        /// Private, so instances come only from parsing or from the portable-target projections,
        /// and both always fill frameworks with at least one entry.
        /// </summary>
        private FrameworkIdentifier() { }

        /// <summary>
        /// The casts to object stop this operator from calling itself. Null equals only null.
        /// </summary>
        public static bool operator ==(FrameworkIdentifier a, FrameworkIdentifier b)
        {
            if ((object)a == null)
                return (object)b == null;
            return a.Equals(b);
        }

        public static bool operator !=(FrameworkIdentifier a, FrameworkIdentifier b)
        {
            if ((object)a == null)
                return (object)b != null;
            return !a.Equals(b);
        }

        /// <summary>
        /// Gets a value indicating whether the framework identifier refers to a portable library.
        /// </summary>
        public bool IsPortableLibrary { get; private set; }

        /// <summary>
        /// Gets the framework identifier.
        /// </summary>
        public string Framework
        {
            get
            {
                if (this.IsPortableLibrary)
                    return null;
                return this.frameworks[0].Identifier;
            }
        }

        /// <summary>
        /// Gets the target framework version number.
        /// </summary>
        public Version Version
        {
            get
            {
                if (this.IsPortableLibrary)
                    return null;
                return this.frameworks[0].Version;
            }
        }

        /// <summary>
        /// Gets the framework profile name, or <see langword="null"/> if the profile is not specified or this is a portable library.
        /// </summary>
        public string Profile
        {
            get
            {
                if (this.IsPortableLibrary)
                    return null;
                return this.frameworks[0].Profile;
            }
        }

        /// <summary>
        /// Emits one or more framework identifiers that make up the portable library target framework.
        /// </summary>
        /// <returns>The constituent part framework identifiers.</returns>
        /// <exception cref="InvalidOperationException">This object does not represent a portable library target framework.</exception>
        public IEnumerable<FrameworkIdentifier> GetPortableLibraryTargets()
        {
            if (!this.IsPortableLibrary)
                throw new InvalidOperationException("The framework identifier does not refer to a portable library.");
            // Each target becomes a standalone non-portable identifier, so its Framework and
            // Version can be read directly.
            return this.frameworks.Select(f => new FrameworkIdentifier { frameworks = new[] { f }, IsPortableLibrary = false });
        }

        /// <summary>
        /// Gets a framework identifier for the specified identifier within the portable library, or <see langword="null"/> if it's not found.
        /// </summary>
        /// <param name="framework">The framework identifier.</param>
        /// <returns>Framework identifier for the specified identifier within the portable library, or <see langword="null"/> if it's not found.</returns>
        public FrameworkIdentifier GetPortableLibraryTarget(string framework)
        {
            if (!this.IsPortableLibrary)
                throw new InvalidOperationException("The framework identifier does not refer to a portable library.");
            // Identifiers match ignoring case, and the first matching entry wins.
            return this.frameworks.Where(f => string.Equals(f.Identifier, framework, StringComparison.OrdinalIgnoreCase))
                .Select(f => new FrameworkIdentifier { frameworks = new[] { f }, IsPortableLibrary = false })
                .FirstOrDefault();
        }

        /// <summary>
        /// Determines if an assembly marked with this framework identifier can be referenced from an assembly marked with the specified framework identifier.
        /// </summary>
        /// <param name="other">The specified framework identifier.</param>
        /// <returns>
        ///   <see langword="true"/> is an assembly marked with this framework identifier can be referenced from the other identifier; otherwise, <see langword="false"/>.
        /// </returns>
        public bool CanBeReferencedBy(FrameworkIdentifier other)
        {
            if (other == null)
                throw new ArgumentNullException("other");

            // Here this is the library being referenced and other is the consumer.
            if (this.IsPortableLibrary && other.IsPortableLibrary)
            {
                // every framework in "other" needs to match some framework in this object
                if (this.frameworks.Length < other.frameworks.Length)
                    return false;
                // For example, portable-net45+win8 can be referenced by portable-net45, but not by
                // portable-net45+wp8, because wp8 matches no entry here.
                return other.frameworks.All(f => this.frameworks.Any(t => IsCompatible(t, f)));
            }

            // For example, portable-net45+sl5 can be referenced by net451 but not by net40, since
            // 4.5 is higher than 4.0.
            if (this.IsPortableLibrary && !other.IsPortableLibrary)
            {
                // test whether any of the framework entries is compatible with the non-PCL one
                return this.frameworks.Any(f => IsCompatible(f, other.frameworks[0]));
            }

            if (!this.IsPortableLibrary && other.IsPortableLibrary)
            {
                // Portable libraries can never reference non-PCL libraries
                return false;
            }

            // test whether the non-PCL versions are compatible
            return IsCompatible(this.frameworks[0], other.frameworks[0]);
        }

        /// <summary>
        /// Determines if this library can be referenced by an assembly marked with the specified framework identifier.
        /// </summary>
        /// <param name="other">The specified framework identifier.</param>
        /// <returns>
        ///   <see langword="true"/> is this assembly can be referenced from the other identifier; otherwise, <see langword="false"/>.
        /// </returns>
        public bool CanReference(FrameworkIdentifier other)
        {
            if (other == null)
                throw new ArgumentNullException("other");

            // The arguments are swapped because this is the consumer: it asks other whether other
            // can be referenced by this.
            return other.CanBeReferencedBy(this);
        }

        /// <summary>
        /// Picks the framework from the array that can be referenced from this framework and has the closest distance to the current framework.
        /// </summary>
        /// <param name="identifiers">The identifiers.</param>
        /// <returns>
        /// Picks the framework from the array that can be referenced from this framework and has the closest framework distance.
        /// </returns>
        public FrameworkIdentifier GetBestIdentifierWhichCanBeReferenced(IEnumerable<FrameworkIdentifier> identifiers)
        {
            if (identifiers == null)
                throw new ArgumentNullException("identifiers");

            // An equal entry wins before any ranking, even over a compatible entry with a higher
            // version. The sequence is enumerated several times, so a lazy source is re-run for
            // each pass.
            var exact = identifiers.FirstOrDefault(f => this.Equals(f));
            if (exact != null)
                return exact;

            var candidates = identifiers.Where(f => this.CanReference(f));
            if (!candidates.Any())
                return null;

            if (this.IsPortableLibrary)
            {
                // Candidates are ranked by the version they hold for this consumer's first target,
                // then its second, and so on. A candidate lacking a target gets a null version,
                // which sorts last in descending order.
                IOrderedEnumerable<FrameworkIdentifier> sortingQuery = candidates
                    .Where(f => f.IsPortableLibrary)
                    .OrderByDescending(f => f.GetPortableLibraryTarget(this.frameworks[0].Identifier)?.Version);

                // Each lambda captures its own framework, because foreach gives a fresh variable
                // per iteration. The lazy ThenByDescending relies on that.
                foreach (var framework in this.frameworks.Skip(1))
                    sortingQuery = sortingQuery.ThenByDescending(f => f.GetPortableLibraryTarget(framework.Identifier)?.Version);

                return sortingQuery.FirstOrDefault();
            }

            var bestNonPCL = candidates
                .Where(f => !f.IsPortableLibrary)
                .OrderByDescending(f => f.Version)
                .FirstOrDefault();

            // Each portable candidate is ranked by its best target for this framework. The
            // recursion ends because those targets are non-portable.
            var bestInPCL = candidates
                .Where(f => f.IsPortableLibrary)
                .Select(f => new { Framework = f, BestTarget = this.GetBestIdentifierWhichCanBeReferenced(f.GetPortableLibraryTargets()) })
                .Where(f => f.BestTarget != null)
                .OrderByDescending(f => f.BestTarget.Version)
                .FirstOrDefault();

            if (bestInPCL != null && bestNonPCL != null)
            {
                // On a tie the single-framework candidate wins. For example, for net45 with net40
                // and portable-net45+sl5, the portable one wins, 4.5 against 4.0.
                if (bestNonPCL.Version >= bestInPCL.BestTarget.Version)
                    return bestNonPCL;
                else
                    return bestInPCL.Framework;
            }

            if (bestNonPCL != null)
                return bestNonPCL;
            if (bestInPCL != null)
                return bestInPCL.Framework;

            return null;
        }

        public bool Equals(FrameworkIdentifier other)
        {
            if ((object)other == null)
                return false;
            if ((object)other == (object)this)
                return true;

            // SequenceEqual is order-sensitive, so portable lists with the same targets in a
            // different order are unequal.
            return this.IsPortableLibrary == other.IsPortableLibrary && this.frameworks.SequenceEqual(other.frameworks);
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as FrameworkIdentifier);
        }

        public override int GetHashCode()
        {
            if (this.frameworks == null || this.frameworks.Length == 0)
                return 0;
            // Hashing only the first entry stays consistent with Equals, which also requires the
            // same first entry.
            return this.IsPortableLibrary.GetHashCode() ^ this.frameworks[0].GetHashCode();
        }

        public override string ToString()
        {
            if (this.frameworks == null || this.frameworks.Length == 0)
                return string.Empty;

            // For example, "portable-net45+sl5".
            if (this.IsPortableLibrary)
                return "portable-" + string.Join("+", this.frameworks.Select(ToShortString));

            return ToShortString(this.frameworks[0]);
        }

        /// <summary>
        /// Parses a string into a FrameworkIdentifier instance. If the string specification is invalid, this function will throw an exception.
        /// </summary>
        /// <param name="s">The input string.</param>
        /// <returns>A FrameworkIdentifier object that is representative of the input string.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="s"/> is null or empty.</exception>
        /// <exception cref="ArgumentException">Invalid framework-related input.</exception>
        public static FrameworkIdentifier Parse(string s)
        {
            return Parse(s, FrameworkIdentifierParseFlags.Default);
        }


        /// <summary>
        /// Parses a string into a FrameworkIdentifier instance.
        /// </summary>
        /// <param name="s">The input string.</param>
        /// <returns>A FrameworkIdentifier object that is representative of the input string, or <see langword="null"/> if the input string <paramref name="s"/> is empty or cannot be converted.</returns>
        public static FrameworkIdentifier TryParse(string s)
        {
            return TryParse(s, FrameworkIdentifierParseFlags.Default);
        }

        /// <summary>
        /// Parses a string into a FrameworkIdentifier instance. If the string specification is invalid, this function will throw an exception.
        /// </summary>
        /// <param name="s">The input string.</param>
        /// <param name="flags">The <see cref="FrameworkIdentifierParseFlags"/> to use.</param>
        /// <returns>A FrameworkIdentifier object that is representative of the input string.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="s"/> is null or empty.</exception>
        /// <exception cref="ArgumentException">Invalid framework-related input.</exception>
        public static FrameworkIdentifier Parse(string s, FrameworkIdentifierParseFlags flags)
        {
            if (string.IsNullOrEmpty(s))
                throw new ArgumentNullException("s");

            Exception ex;
            var fx = Parse(s, out ex, flags);
            if (fx == null)
                throw ex;

            return fx;
        }

        /// <summary>
        /// Parses a string into a FrameworkIdentifier instance.
        /// </summary>
        /// <param name="s">The input string.</param>
        /// <param name="flags">The <see cref="FrameworkIdentifierParseFlags"/> to use.</param>
        /// <returns>A FrameworkIdentifier object that is representative of the input string, or <see langword="null"/> if the input string <paramref name="s"/> is empty or cannot be converted.</returns>
        public static FrameworkIdentifier TryParse(string s, FrameworkIdentifierParseFlags flags)
        {
            if (string.IsNullOrEmpty(s))
                return null;

            Exception error;
            return Parse(s, out error, flags);
        }

        private static FrameworkIdentifier Parse(string s, out Exception error, FrameworkIdentifierParseFlags flags)
        {
            error = null;

            // A name FrameworkName can parse is rewritten as identifier plus major and minor
            // digits, and then parsed like a short name. Version 4.5 gives ".NETFramework45".
            // Build and profile are dropped.
            var legacyFx = FrameworkName.TryParse(s);
            if (legacyFx != null)
                s = legacyFx.Identifier + legacyFx.Version.Major.ToString() + legacyFx.Version.Minor.ToString();

            if (s.StartsWith("portable-", StringComparison.OrdinalIgnoreCase))
            {
                // e.g. "portable-net45+sl40+win+wp71+sl5"
                var split = s.Substring("portable-".Length).Split(new[] { '+' });
                if (split.Length == 0)
                {
                    error = new ArgumentException("Invalid framework identifier.");
                    return null;
                }

                var frameworks = new FrameworkName[split.Length];
                for (int i = 0; i < split.Length; i++)
                {
                    // Rejects empty parts, as from "portable-net45++sl5" or a trailing '+', and a
                    // nested portable prefix.
                    if (split[i].Length == 0 || split[i].StartsWith("portable-", StringComparison.OrdinalIgnoreCase))
                    {
                        error = new ArgumentException("Invalid framework identifier.");
                        return null;
                    }

                    // One failing part fails the whole identifier, with that part's error.
                    frameworks[i] = ParseFrameworkName(split[i], out error, flags);
                    if (frameworks[i] == null)
                        return null;
                }

                return new FrameworkIdentifier { frameworks = frameworks, IsPortableLibrary = true };
            }

            var fx = ParseFrameworkName(s, out error, flags);
            if (fx == null)
                return null;
            return new FrameworkIdentifier { frameworks = new[] { fx }, IsPortableLibrary = false };
        }

        /// <summary>
        /// f is the leading name, v the digits, p the word after a hyphen. For example,
        /// "net40-client" gives f "net", v "40", p "client".
        /// </summary>
        private static readonly Regex NameRegex = new Regex(@"^(?<f>[^0-9\-]+)?(?<v>\d+)?(-(?<p>\w+))?$", RegexOptions.Compiled);
        /// <summary>
        /// Short and long forms both map to the canonical name, ignoring case. Unknown names pass
        /// through unchanged.
        /// </summary>
        private static Dictionary<string, string> CanonicalNames = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "net", ".NETFramework" },
            { ".NETFramework", ".NETFramework" },
            { "sl", "Silverlight" },
            { "Silverlight", "Silverlight" },
            { "netmf", ".NETMicroFramework" },
            { ".NETMicroFramework", ".NETMicroFramework" },
            { "win", "Windows" },
            { "winrt", "Windows" },
            { "Windows", "Windows" },
            { "WindowsRT", "Windows" },
            { "wp", "WindowsPhone" },
            { "WindowsPhone", "WindowsPhone" }
        };
        private static Dictionary<string, string> CanonicalProfiles = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "client", "Client" },
            { "full", "Full" },
            { "wp", "WindowsPhone" },
            { "cf", "CompactFramework" }
        };
        /// <summary>
        /// These reverse the canonical tables for ToString, so "Windows" prints as "win" and parses
        /// back to "Windows". Keep the two sets of tables in step.
        /// </summary>
        private static Dictionary<string, string> CanonicalShortNames = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { ".NETFramework", "net" },
            { "Silverlight", "sl"},
            { ".NETMicroFramework", "netmf"},
            { "Windows", "win"},
            { "WindowsPhone", "wp"}
        };
        private static Dictionary<string, string> CanonicalShortProfiles = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "Client", "client" },
            { "Full", "full" },
            { "WindowsPhone", "wp" },
            { "CompactFramework", "cf" }
        };

        private static FrameworkName ParseFrameworkName(string s, out Exception error, FrameworkIdentifierParseFlags flags)
        {
            error = null;

            // Special-cased before the regex, which would otherwise read "winrt45" as winrt with
            // version 4.5.
            if (string.Equals(s, "winrt45", StringComparison.OrdinalIgnoreCase) ||
                string.Equals(s, ".netcore45", StringComparison.OrdinalIgnoreCase))
            {
                return new FrameworkName("Windows", new Version(8, 0), null);
            }

            var match = NameRegex.Match(s);
            if (!match.Success)
            {
                error = new ArgumentException("Invalid framework identifier.");
                return null;
            }

            var fxIdentifier = match.Groups["f"].Value;
            // A bare version such as "45" means the .NET Framework.
            if (string.IsNullOrEmpty(fxIdentifier))
                fxIdentifier = "net";

            string canonicalName;
            if (!CanonicalNames.TryGetValue(fxIdentifier, out canonicalName))
                canonicalName = fxIdentifier;

            Version fxVersion = null;
            
            // Without AllowAnyVersion, a name with no digits gets a default version: "net" parses
            // as 2.0 and "win" as 8.0.
            if ((flags & FrameworkIdentifierParseFlags.AllowAnyVersion) == 0)
            {
                // if no version is specified, apply defaults for .NET and Windows
                switch (canonicalName)
                {
                    case ".NETFramework": fxVersion = new Version(2, 0); break;
                    case "Windows": fxVersion = new Version(8, 0); break;
                }
            }

            var fxVersionString = match.Groups["v"].Value;
            if (!string.IsNullOrEmpty(fxVersionString))
            {
                // Each digit is one version component: "4" gives 4.0, "45" gives 4.5, "451" gives
                // 4.5.1. Four or more digits are rejected.
                if (fxVersionString.Length == 1)
                {
                    fxVersion = new Version(fxVersionString[0] - '0', 0);
                }
                else if (fxVersionString.Length == 2)
                {
                    fxVersion = new Version(fxVersionString[0] - '0', fxVersionString[1] - '0');
                }
                else if (fxVersionString.Length == 3)
                {
                    fxVersion = new Version(fxVersionString[0] - '0', fxVersionString[1] - '0', fxVersionString[2] - '0');
                }
                else if (fxVersionString.Length > 3)
                {
                    error = new ArgumentException("Invalid version specification on framework name.");
                    return null;
                }
            }
            else if (fxVersion == null)
            {
                // Without AllowAnyVersion, a missing version is an error for names other than net
                // and win. With it, the version stays null, which IsCompatible treats as matching
                // any version.
                if ((flags & FrameworkIdentifierParseFlags.AllowAnyVersion) == 0)
                {
                    error = new ArgumentNullException("Version is required on framework name.");
                    return null;
                }
            }

            var fxProfileString = match.Groups["p"].Value;
            if (string.IsNullOrEmpty(fxProfileString))
            {
                // apply default profiles
                if (canonicalName == ".NETFramework")
                {
                    // for .NET Framework, if version is 3.5 or 4.0, the profile is "Full"
                    if (fxVersion?.Major == 3 && fxVersion?.Minor == 5 ||
                        fxVersion?.Major == 4 && fxVersion?.Minor == 0)
                    {
                        // For example, "net40" gets the Full profile, while "net45" gets none.
                        return new FrameworkName(canonicalName, fxVersion, "Full");
                    }
                }

                return new FrameworkName(canonicalName, fxVersion, null);
            }

            string canonicalProfile;
            // An unknown profile is kept as written.
            if (!CanonicalProfiles.TryGetValue(fxProfileString, out canonicalProfile))
                canonicalProfile = fxProfileString;

            return new FrameworkName(canonicalName, fxVersion, canonicalProfile);
        }

        /// <summary>
        /// referencedFramework is the library's target and framework is the consumer's. The checks
        /// run in order, and the first decisive one returns.
        /// </summary>
        private static bool IsCompatible(FrameworkName referencedFramework, FrameworkName framework)
        {
            if (referencedFramework == framework)
                return true;

            // the identifier must match
            if (!string.Equals(referencedFramework.Identifier, framework.Identifier, StringComparison.OrdinalIgnoreCase))
                return false;

            // if the version is not specified, any version is considered compatible
            if (framework.Version == null || referencedFramework.Version == null)
                return true;

            // the referenced version cannot be higher than the consuming framework's version
            if (referencedFramework.Version > framework.Version)
                return false;

            // if the profile is not specified, or is "Full", the same target framework version makes the frameworks compatible
            if (string.IsNullOrEmpty(referencedFramework.Profile) || string.IsNullOrEmpty(framework.Profile) || framework.Profile == "Full")
                return true;

            // if both profiles are specified, they must match
            if (referencedFramework.Profile == framework.Profile)
                return true;

            // For example, a net40-client library cannot serve a net40-cf consumer, but it can
            // serve net40, whose profile is Full. Profiles are compared case-sensitively, so they
            // rely on being canonical from parsing.
            return false;
        }

        /// <summary>
        /// Reverses parsing. Each version component is written as digits, and Build only when set,
        /// since it is -1 otherwise; a version left null by AllowAnyVersion writes no digits. A
        /// known profile is shortened, so 4.0 with profile Client prints as "net40-client".
        /// </summary>
        private string ToShortString(FrameworkName framework)
        {
            string fx;
            CanonicalShortNames.TryGetValue(framework.Identifier, out fx);
            var sb = new StringBuilder();
            sb.Append(fx ?? framework.Identifier);
            if (framework.Version != null)
            {
                sb.Append(framework.Version.Major);
                sb.Append(framework.Version.Minor);
                if (framework.Version.Build >= 0)
                    sb.Append(framework.Version.Build);
            }
            if (!string.IsNullOrEmpty(framework.Profile))
            {
                string profile;
                CanonicalShortProfiles.TryGetValue(framework.Profile ?? string.Empty, out profile);
                sb.Append('-');
                sb.Append(profile ?? framework.Profile);
            }
            return sb.ToString();
        }
    }
}
