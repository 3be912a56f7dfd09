/*
 * Builds a Virtuallnk resource name from a requested icon size and the base path fixed at
 * construction.
 */
namespace DalriLor
{
    internal sealed class EmbeddedVirtuallnkIcon : Icon
    {
        private readonly string _BaseResourcePath;
        public EmbeddedVirtuallnkIcon(string baseResourcePath)
        {
            _BaseResourcePath = baseResourcePath;
        }
        protected override string GetResourceName(IconDimensions dimensions)
        {
            // Height precedes width, so height 32, width 64 and base "d.png" give
            // "Virtuallnk/32x64/d.png".
            return $"Virtuallnk/{dimensions.Height}x{dimensions.Width}/{_BaseResourcePath}";
        }
    }
}
