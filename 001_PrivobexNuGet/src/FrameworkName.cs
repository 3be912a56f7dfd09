/*
 * Holds a framework's identifier, version and profile and parses only the long comma-separated
 * form into one. TryParse feeds the constructor. Equals, GetHashCode and the == and != operators
 * all compare the three parts together.
 */
using System;
using System.Text.RegularExpressions;

namespace Privobex.NuGet
{
    /// <summary>
    /// One framework entry: identifier, version and profile, compared by value. Version may be
    /// null when parsing allowed any version.
    /// </summary>
    [Serializable]
    internal sealed class FrameworkName
    {
        /// <summary>
        /// The long form, for example ".NETFramework,Version=v4.0,Profile=Client".
        /// </summary>
        private static readonly Regex LongNameRegex = new Regex(@"^\s*(?<i>[^,=\s]+)\s*,\s*Version\s*=\s*v?(?<v>\d+(\.\d+){1,3})\s*(,\s*Profile\s*=\s*(?<p>[^,=\s]+)\s*)?$", RegexOptions.IgnoreCase | RegexOptions.Compiled);

        public FrameworkName(string identifier, Version version, string profile)
        {
            this.Identifier = identifier;
            this.Version = version;
            this.Profile = profile;
        }

        public string Identifier { get; private set; }
        public Version Version { get; private set; }
        public string Profile { get; private set; }

        public static bool operator ==(FrameworkName a, FrameworkName b)
        {
            // The casts to object make these plain reference checks. Without them, `a == null`
            // would call this same operator again and recurse without end.
            if ((object)a == null)
                return (object)b == null;
            return a.Equals(b);
        }

        public static bool operator !=(FrameworkName a, FrameworkName b)
        {
            return !(a == b);
        }

        /// <summary>
        /// Reads the long form; returns null for anything else, such as "net45".
        /// </summary>
        public static FrameworkName TryParse(string s)
        {
            if (string.IsNullOrEmpty(s))
                return null;

            var match = LongNameRegex.Match(s);
            if (!match.Success)
                return null;

            // An absent profile group gives an empty Value. It is turned into null so the result
            // equals a FrameworkName built with no profile.
            var profile = match.Groups["p"].Value;
            // Example: " .NETFramework, Version=v4.0 " gives identifier ".NETFramework", Version
            // 4.0 and a null profile. The leading v is optional and two to four numeric parts are
            // required, so "Version=4" does not match and yields null.
            return new FrameworkName(match.Groups["i"].Value, new Version(match.Groups["v"].Value), profile.Length > 0 ? profile : null);
        }

        public override bool Equals(object obj)
        {
            var other = obj as FrameworkName;
            if ((object)other == null)
                return false;
            // Identifier and Profile compare ordinally and with case, even though the regex
            // ignored case, so ".netframework" and ".NETFramework" differ. Version's own == treats
            // two nulls as equal.
            return this.Identifier == other.Identifier && this.Version == other.Version && this.Profile == other.Profile;
        }

        public override int GetHashCode()
        {
            // Null parts hash like the empty string or 0, so two instances that Equals accepts
            // always hash alike.
            return (this.Identifier ?? string.Empty).GetHashCode() ^ (this.Version == null ? 0 : this.Version.GetHashCode()) ^ (this.Profile ?? string.Empty).GetHashCode();
        }
    }
}
