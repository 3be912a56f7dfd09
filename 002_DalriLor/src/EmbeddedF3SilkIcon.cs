/*
 * Builds an F3Silk resource name from a requested icon size and the base path fixed at
 * construction.
 */
namespace DalriLor
{
    internal sealed class EmbeddedF3SilkIcon : Icon
    {
        private readonly string _BaseResourcePath;
        public EmbeddedF3SilkIcon(string baseResourcePath)
        {
            _BaseResourcePath = baseResourcePath;
        }
        protected override string GetResourceName(IconDimensions dimensions)
        {
            // Height precedes width, so height 24, width 48 and base "b.png" give
            // "F3Silk/24x48/b.png".
            return $"F3Silk/{dimensions.Height}x{dimensions.Width}/{_BaseResourcePath}";
        }
    }
}
