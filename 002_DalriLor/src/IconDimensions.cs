namespace DalriLor
{
    /// <summary>
    /// The size of an icon image, in pixels.
    /// </summary>
    public struct IconDimensions
    {
        public IconDimensions(int width, int height)
        {
            this.Width = width;
            this.Height = height;
        }

        public int Width { get; private set; }
        public int Height { get; private set; }
    }
}
