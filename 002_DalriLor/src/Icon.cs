using System.IO;

namespace DalriLor
{
    /// <summary>
    /// An icon whose images are embedded in this assembly, one resource per size.
    /// </summary>
    public abstract class Icon
    {
        protected abstract string GetResourceName(IconDimensions dimensions);

        /// <summary>
        /// Opens the embedded image for the size, or returns null where that size is not embedded.
        /// </summary>
        public Stream OpenRead(IconDimensions dimensions)
        {
            return typeof(Icon).Assembly.GetManifestResourceStream(this.GetResourceName(dimensions));
        }
    }
}
