/*
 * Copies four embedded 16x16 icon images, one from each icon set, into a folder named on the
 * command line and prints each written file's size.
 */
using System;
using System.IO;
using DalriLor;

namespace WriteIcons
{
    /// <summary>
    /// Usage: WriteIcons &lt;folder&gt;. Writes one 16x16 icon of each set into the folder.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: WriteIcons <folder>");
                return 2;
            }

            var icons = new[]
            {
                Tuple.Create("Virtuallnk/16x16/Alert.png", PrivobexLibIcons.Virtuallnk.Alert),
                Tuple.Create("F3Silk/16x16/accept.png", PrivobexLibIcons.F3Silk.Accept),
                Tuple.Create("BSN/16x16/1st.gif", PrivobexLibIcons.BSN.x1st),
                Tuple.Create("iPrinciples/16x16/status-na.svg", PrivobexLibIcons.IPrinciples.Status_na)
            };

            Directory.CreateDirectory(args[0]);
            foreach (var icon in icons)
            {
                // Slashes become underscores to give a flat file name: "F3Silk/16x16/accept.png"
                // is written as "F3Silk_16x16_accept.png".
                var target = Path.Combine(args[0], icon.Item1.Replace('/', '_'));
                // The image stream is opened before the file is created, and both are closed
                // before the file's length is read back.
                using (var image = icon.Item2.OpenRead(new IconDimensions(16, 16)))
                using (var file = File.Create(target))
                    image.CopyTo(file);
                Console.WriteLine("{0}: {1} bytes", icon.Item1, new FileInfo(target).Length);
            }
            return 0;
        }
    }
}
