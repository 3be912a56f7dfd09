/*
 * Exposes twenty SVG images as shared Icon values under PrivobexLibIcons.IPrinciples. Each is
 * built once by passing a bare file name to EmbeddedIPrinciplesIcon and is then read as a plain
 * static field.
 */
namespace DalriLor
{
    public static partial class PrivobexLibIcons
    {
        public static class IPrinciples
        {
            public static readonly Icon Downarrow = new EmbeddedIPrinciplesIcon("downarrow.svg");
            public static readonly Icon Leftarrow = new EmbeddedIPrinciplesIcon("leftarrow.svg");
            /// <summary>
            /// The Small… and server names run the file name's words together in lowercase, so only
            /// the first letter is raised: "smallapplicationicon.svg" becomes Smallapplicationicon.
            /// </summary>
            public static readonly Icon Primaryservericon = new EmbeddedIPrinciplesIcon("primaryservericon.svg");
            public static readonly Icon Servergroupicon = new EmbeddedIPrinciplesIcon("servergroupicon.svg");
            public static readonly Icon Servericon = new EmbeddedIPrinciplesIcon("servericon.svg");
            public static readonly Icon Smallapplicationicon = new EmbeddedIPrinciplesIcon("smallapplicationicon.svg");
            public static readonly Icon Smallbuildsicon = new EmbeddedIPrinciplesIcon("smallbuildsicon.svg");
            public static readonly Icon Smallcloseicon = new EmbeddedIPrinciplesIcon("smallcloseicon.svg");
            public static readonly Icon Smallconfigurationicon = new EmbeddedIPrinciplesIcon("smallconfigurationicon.svg");
            public static readonly Icon Smalldeleteicon = new EmbeddedIPrinciplesIcon("smalldeleteicon.svg");
            public static readonly Icon Smalldeploymentsicon = new EmbeddedIPrinciplesIcon("smalldeploymentsicon.svg");
            public static readonly Icon Smallediticon = new EmbeddedIPrinciplesIcon("smallediticon.svg");
            public static readonly Icon Smallhomeicon = new EmbeddedIPrinciplesIcon("smallhomeicon.svg");
            public static readonly Icon Smallsettingsicon = new EmbeddedIPrinciplesIcon("smallsettingsicon.svg");
            public static readonly Icon Smallworkflowicon = new EmbeddedIPrinciplesIcon("smallworkflowicon.svg");
            /// <summary>
            /// A hyphen is not legal in a C# identifier, so "status-fail.svg" becomes Status_fail.
            /// The five Status_ fields (fail, na, pending, success, warning) are separate objects,
            /// and this class holds no lookup from a status value to its field.
            /// </summary>
            public static readonly Icon Status_fail = new EmbeddedIPrinciplesIcon("status-fail.svg");
            public static readonly Icon Status_na = new EmbeddedIPrinciplesIcon("status-na.svg");
            public static readonly Icon Status_pending = new EmbeddedIPrinciplesIcon("status-pending.svg");
            public static readonly Icon Status_success = new EmbeddedIPrinciplesIcon("status-success.svg");
            public static readonly Icon Status_warning = new EmbeddedIPrinciplesIcon("status-warning.svg");
        }
    }
}
