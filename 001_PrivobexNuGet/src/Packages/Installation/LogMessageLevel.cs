/*
 * Four levels whose underlying values ascend from Debug to Error.
 */
namespace Privobex.NuGet.Packages.Installation
{
    public enum LogMessageLevel
    {
        Debug,
        Information,
        Warning,
        Error
    }
}
