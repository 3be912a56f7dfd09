/*
 * Two-valued enum in which None is the zero default value.
 */
namespace Privobex.NuGet.Packages
{
    public enum InlineCountMode
    {
        None,
        AllPages
    }
}
