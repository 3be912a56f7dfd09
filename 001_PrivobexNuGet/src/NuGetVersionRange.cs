/*
 * Parses NuGet-style version range strings into string bounds with exclusivity flags, tests
 * SemanticVersion values against them, intersects several ranges, and formats them back as bracket
 * notation ("N") or a readable inequality ("G"). Bounds stay as strings and are parsed with
 * SemanticVersion.Parse only when ContainsVersion or Combine compares them, so a malformed bound
 * fails there rather than in the constructor. Combine reports an empty intersection with
 * VersionRangeConflictException.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Privobex.NuGet
{
    /// <summary>
    /// Specifies a range of versions where they can be minimally and maximally inclusive or exclusive, or all inclusive.
    /// </summary>
    [Serializable]
    public sealed class NuGetVersionRange : IFormattable
    {
        /// <summary>
        /// Null or whitespace input returns with both bounds null, which makes the range
        /// IsLatestVersion. Trace for "(1.0, 2.0]": the parts are "(1.0" and " 2.0]", giving an
        /// exclusive MinVersion "1.0" and an inclusive MaxVersion "2.0".
        /// </summary>
        public NuGetVersionRange(string versionRange)
        {
            if (string.IsNullOrWhiteSpace(versionRange))
                return;

            // Only one or two comma-separated parts are accepted, so "[1.0,2.0,3.0]" reaches the
            // throw below.
            var ranges = versionRange.Split(',');

            // if we only have one range, NuGet will treat it as a min version unless surrounded by square brackets
            if (ranges.Length == 1)
            {
                ranges[0] = ranges[0].Trim();

                // "[1.2]" becomes an exact match with MinVersion and MaxVersion both "1.2"; a bare
                // "1.2" falls to the else branch as an inclusive minimum with no maximum.
                if (ranges[0].StartsWith("[") && ranges[0].EndsWith("]"))
                {
                    this.MinVersion = ranges[0].Substring(1, ranges[0].Length - 2);
                    this.MaxVersion = this.MinVersion;
                    this.IsMinVersionExplicit = true;
                }
                else
                {
                    this.MinVersion = ranges[0];
                    this.IsMinVersionExplicit = false;
                }
            }
            else if (ranges.Length == 2)
            {
                ranges[0] = ranges[0].Trim();
                ranges[1] = ranges[1].Trim();
                this.IsMinVersionExplicit = true;

                // if min version exists
                this.IsMinVersionExclusive = ranges[0].StartsWith("(");
                // TrimStart strips every leading bracket; an empty remainder leaves MinVersion
                // null, so "(,2.0)" has only an upper bound while IsMinVersionExplicit is still
                // set to true.
                string minVersion = ranges[0].TrimStart('(', '[');
                if (!String.IsNullOrWhiteSpace(minVersion))
                {
                    this.MinVersion = minVersion.Trim();
                }

                // if max version exists
                this.IsMaxVersionExclusive = ranges[1].EndsWith(")");
                // Exclusivity depends only on the closing character: ']' or no bracket at all
                // means inclusive. An empty remainder leaves MaxVersion null, as in "(1.0,)".
                string maxVersion = ranges[1].TrimEnd(')', ']');
                if (!String.IsNullOrWhiteSpace(maxVersion))
                {
                    this.MaxVersion = maxVersion.Trim();
                }
            }
            else
            {
                throw new ArgumentException("Invalid version range.");
            }
        }

        /// <summary>
        /// Used by RequireExplicitMinVersion and Combine; with every bound null the instance is a
        /// latest-version range.
        /// </summary>
        private NuGetVersionRange()
        {
        }

        public string MinVersion { get; private set; }
        public string MaxVersion { get; private set; }
        public bool IsMinVersionExclusive { get; private set; }
        public bool IsMaxVersionExclusive { get; private set; }

        /// <summary>
        /// True for empty input and for "(,)", since both parts trim to nothing.
        /// </summary>
        public bool IsLatestVersion
        {
            get { return this.MinVersion == null && this.MaxVersion == null; }
        }

        /// <summary>
        /// False for a bare version such as "1.0" and for ranges built by Combine, which never sets
        /// it.
        /// </summary>
        public bool IsMinVersionExplicit { get; private set; }

        public override string ToString()
        {
            return this.ToFriendlyString();
        }

        /// <summary>
        /// A null or empty format means "G". Matching is case-sensitive, so "g" throws
        /// FormatException.
        /// </summary>
        public string ToString(string format)
        {
            if (string.IsNullOrEmpty(format))
                format = "G";

            switch (format)
            {
                case "G":
                    return this.ToFriendlyString();

                case "N":
                    return this.ToNuGetString();

                default:
                    throw new FormatException(string.Format("The format string {0} is not supported.", format));
            }
        }

        /// <summary>
        /// The format provider is ignored; only the format string selects the output.
        /// </summary>
        string IFormattable.ToString(string format, IFormatProvider formatProvider)
        {
            return this.ToString(format);
        }

        /// <summary>
        /// Bounds are parsed again on every call. For "(1.0,2.0]", version 2.0 passes the inclusive
        /// maximum (2.0 &lt;= 2.0) and is contained, while 1.0 fails the exclusive minimum because
        /// it is not greater than 1.0.
        /// </summary>
        public bool ContainsVersion(SemanticVersion version)
        {
            if (version == null)
                throw new ArgumentNullException("version");

            // if this is just a package dependency with no range, then return true
            if (this.IsLatestVersion)
                return true;

            SemanticVersion minVersion = null;
            SemanticVersion maxVersion = null;

            if (!string.IsNullOrEmpty(this.MinVersion))
                minVersion = SemanticVersion.Parse(this.MinVersion);
            if (!string.IsNullOrEmpty(this.MaxVersion))
                maxVersion = SemanticVersion.Parse(this.MaxVersion);

            if (minVersion != null)
            {
                if (this.IsMinVersionExclusive && !(version > minVersion))
                    return false;
                else if (!this.IsMinVersionExclusive && !(version >= minVersion))
                    return false;
            }
            if (maxVersion != null)
            {
                if (this.IsMaxVersionExclusive && !(version < maxVersion))
                    return false;
                else if (!this.IsMaxVersionExclusive && !(version <= maxVersion))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Turns a bare minimum such as "1.0" into the exact range [1.0]; any other range,
        /// including one already explicit, is returned as the same instance.
        /// </summary>
        public NuGetVersionRange RequireExplicitMinVersion()
        {
            if (!this.IsMinVersionExplicit && !string.IsNullOrEmpty(this.MinVersion))
            {
                return new NuGetVersionRange
                {
                    MinVersion = this.MinVersion,
                    MaxVersion = this.MinVersion,
                    IsMaxVersionExclusive = false,
                    IsMinVersionExclusive = false,
                    IsMinVersionExplicit = true
                };
            }
            else
            {
                return this;
            }
        }

        /// <summary>
        /// Computes the intersection: the highest minimum and the lowest maximum win, and when two
        /// bounds are equal their exclusive flags are OR-ed so the stricter one holds. Example:
        /// "[1.0,3.0)" and "(1.0,2.0]" give min 1.0 exclusive (tie) and max 2.0 inclusive, i.e.
        /// "(1.0,2.0]".
        /// </summary>
        public static NuGetVersionRange Combine(IEnumerable<NuGetVersionRange> versions)
        {
            if (versions == null)
                throw new ArgumentNullException("versions");
            // An empty sequence throws ArgumentException, so callers must pass at least one range.
            if (!versions.Any())
                throw new ArgumentException();

            SemanticVersion min = null, max = null;
            bool minExclusive = false, maxExclusive = false;
            foreach (var version in versions)
            {
                // Unbounded entries add no constraint and are skipped.
                if (version.IsLatestVersion)
                    continue;

                if (version.MinVersion != null)
                {
                    if (min == null || min < SemanticVersion.Parse(version.MinVersion))
                    {
                        min = SemanticVersion.Parse(version.MinVersion);
                        minExclusive = version.IsMinVersionExclusive;
                    }
                    else if (version.MinVersion != null && min == SemanticVersion.Parse(version.MinVersion))
                    {
                        minExclusive |= version.IsMinVersionExclusive;
                    }
                }

                if (version.MaxVersion != null)
                {
                    if (max == null || max > SemanticVersion.Parse(version.MaxVersion))
                    {
                        max = SemanticVersion.Parse(version.MaxVersion);
                        maxExclusive = version.IsMaxVersionExclusive;
                    }
                    else if (version.MaxVersion != null && max == SemanticVersion.Parse(version.MaxVersion))
                    {
                        maxExclusive |= version.IsMaxVersionExclusive;
                    }
                }
            }

            // Reached when every entry was unbounded; the result is a latest-version range.
            if (min == null && max == null)
                return new NuGetVersionRange();

            if (min != null && max != null)
            {
                if (min > max)
                    throw new VersionRangeConflictException();

                // Equal bounds with either side exclusive admit no version, as in "[1.0,1.0)".
                if (min == max && (minExclusive || maxExclusive))
                    throw new VersionRangeConflictException();
            }

            // IsMinVersionExplicit is left false here, so a min-only result prints in the "N"
            // format as a bare version.
            return new NuGetVersionRange
            {
                MinVersion = min != null ? min.ToString() : null,
                MaxVersion = max != null ? max.ToString() : null,
                IsMinVersionExclusive = minExclusive,
                IsMaxVersionExclusive = maxExclusive,
            };
        }

        /// <summary>
        /// Forwards to the enumerable overload, so the same empty and null checks apply.
        /// </summary>
        public static NuGetVersionRange Combine(params NuGetVersionRange[] versions)
        {
            return Combine((IEnumerable<NuGetVersionRange>)versions);
        }

        /// <summary>
        /// Format "N" follows the constructor's syntax: "[1.0]", "1.0", "(1.0,)", "(,2.0)", "(1.0,2.0]".
        /// </summary>
        private string ToNuGetString()
        {
            if (this.IsLatestVersion)
                return string.Empty;

            // Equal bounds print as an exact match, and both exclusive flags are ignored in this
            // case.
            if (this.MinVersion == this.MaxVersion)
                return "[" + this.MinVersion + "]";

            // An inclusive minimum prints as a bare version, which the constructor reads back as
            // an inclusive minimum with IsMinVersionExplicit false.
            if (this.MaxVersion == null)
                return this.IsMinVersionExclusive ? "(" + this.MinVersion + ",)" : this.MinVersion;

            if (this.MinVersion == null)
                return "(," + this.MaxVersion + (this.IsMaxVersionExclusive ? ')' : ']');

            return string.Format("{0}{1},{2}{3}",
                this.IsMinVersionExclusive ? '(' : '[',
                this.MinVersion,
                this.MaxVersion,
                this.IsMaxVersionExclusive ? ')' : ']');
        }

        /// <summary>
        /// Format "G" examples: "x = 1.0", "1.0 ≤ x", "1.0 &lt; x", "1.0 &lt; x ≤ 2.0".
        /// </summary>
        private string ToFriendlyString()
        {
            // Follows the same case order as ToNuGetString, so the two formats agree on which
            // shape a range has.
            if (this.IsLatestVersion)
                return "Latest Version";
            if (this.MinVersion == this.MaxVersion)
                return "x = " + this.MinVersion;
            if (this.MaxVersion == null)
                return this.MinVersion + " " + (this.IsMinVersionExclusive ? '<' : '≤') + " x";
            if (this.MinVersion == null)
                return "x " + (this.IsMaxVersionExclusive ? '<' : '≤') + " " + this.MaxVersion;
            return string.Format("{0} {1} x {2} {3}", this.MinVersion, this.IsMinVersionExclusive ? '<' : '≤', this.IsMaxVersionExclusive ? '<' : '≤', this.MaxVersion);
        }
    }

    /// <summary>
    /// Thrown by Combine when the intersected bounds leave no version, either because min exceeds
    /// max or because equal bounds are exclusive.
    /// </summary>
    [Serializable]
    public class VersionRangeConflictException : Exception
    {
        public VersionRangeConflictException()
        {
        }

        public VersionRangeConflictException(string message)
            : base(message)
        {
        }

        public VersionRangeConflictException(string message, Exception inner)
            : base(message, inner)
        {
        }

        /// <summary>
        /// Deserialization constructor that lets the [Serializable] exception be rebuilt from
        /// SerializationInfo.
        /// </summary>
        protected VersionRangeConflictException(
          System.Runtime.Serialization.SerializationInfo info,
          System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
    }
}
