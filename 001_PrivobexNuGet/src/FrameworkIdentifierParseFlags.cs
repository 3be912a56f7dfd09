/*
 * Bit flags for parsing framework identifiers; AllowAnyVersion is a single combinable bit.
 */
using System;

namespace Privobex.NuGet
{
    [Flags]
    public enum FrameworkIdentifierParseFlags
    {
        Default = 0,
        AllowAnyVersion = 0x1
    }
}
