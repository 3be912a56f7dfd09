/*
 * Checks the embedded icon set through reflection. All public static fields of the nested icon
 * classes are collected once. One test opens each icon at 16x16 and reads a byte. The other checks
 * that a size an icon does not embed gives null.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using DalriLor;
using Xunit;

namespace Privobex.Tests
{
    public class IconTests
    {
        /// <summary>
        /// Every nested type counts as an icon group, and each public static field in it is taken
        /// to hold an Icon.
        /// </summary>
        private static readonly FieldInfo[] IconFields = typeof(PrivobexLibIcons).GetNestedTypes()
            .SelectMany(t => t.GetFields(BindingFlags.Public | BindingFlags.Static)).ToArray();

        [Fact]
        public void EveryIconOpensAt16x16()
        {
            // If this count does not match, an icon was added or removed without updating the
            // test.
            Assert.Equal(1416, IconFields.Length);
            foreach (var field in IconFields)
            {
                // OpenRead returns null for a size that is not embedded, so the check below names
                // the icon that failed.
                using (var image = ((Icon)field.GetValue(null)).OpenRead(new IconDimensions(16, 16)))
                {
                    Assert.True(image != null, field.DeclaringType.Name + "." + field.Name + " has no 16x16 image");
                    Assert.True(image.ReadByte() >= 0);
                }
            }
        }

        [Fact]
        public void ASizeThatIsNotEmbeddedGivesNull()
        {
            Assert.Null(PrivobexLibIcons.F3Silk.Accept.OpenRead(new IconDimensions(32, 32)));
            Assert.Null(PrivobexLibIcons.BSN.x1st.OpenRead(new IconDimensions(16, 32)));
        }
    }
}
