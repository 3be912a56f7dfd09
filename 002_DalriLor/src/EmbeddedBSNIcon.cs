/*
 * Builds a BSN resource name from a requested icon size and the base path fixed at construction.
 */
namespace DalriLor
{
    internal sealed class EmbeddedBSNIcon : Icon
    {
        private readonly string _BaseResourcePath;
        public EmbeddedBSNIcon(string baseResourcePath)
        {
            _BaseResourcePath = baseResourcePath;
        }
        protected override string GetResourceName(IconDimensions dimensions)
        {
            // Height precedes width, so height 16, width 32 and base "a.png" give
            // "BSN/16x32/a.png".
            return $"BSN/{dimensions.Height}x{dimensions.Width}/{_BaseResourcePath}";
        }
    }
}
