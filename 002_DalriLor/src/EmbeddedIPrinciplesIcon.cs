/*
 * Builds an iPrinciples resource name from a requested icon size and the base path fixed at
 * construction.
 */
namespace DalriLor
{
    internal sealed class EmbeddedIPrinciplesIcon : Icon
    {
        private readonly string baseResourcePath;

        public EmbeddedIPrinciplesIcon(string baseResourcePath)
        {
            this.baseResourcePath = baseResourcePath;
        }
        protected override string GetResourceName(IconDimensions dimensions)
        {
            // Height precedes width, so height 16, width 16 and base "c.png" give
            // "iPrinciples/16x16/c.png".
            return $"iPrinciples/{dimensions.Height}x{dimensions.Width}/{baseResourcePath}";
        }
    }
}
