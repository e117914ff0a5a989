/*
 * Runs IsIPv4 against one case for each way it rejects input. Also checks that
 * HasWritePermissionOnDir removes its probe file and answers false for a folder that does not
 * exist.
 */
using System.IO;
using MillenniumPCGUI.Common;
using Xunit;

namespace MillenniumPCGUI.Tests
{
    /// <summary>
    /// The field checks ValidateFields runs before a save or apply, and the folder check before
    /// a file is written.
    /// </summary>
    public class CommonFunctionsTests
    {
        [Theory]
        [InlineData("255.255.255.255", true)]
        [InlineData("256.1.1.1", false)]
        [InlineData("1234.1.1.1", false)]
        [InlineData("1.2.3", false)]
        [InlineData("1.2.3.4.5", false)]
        [InlineData("1.2..4", false)]
        [InlineData("a.b.c.d", false)]
        [InlineData("", false)]
        public void IsIPv4AcceptsOnlyFourNumbersUpTo255(string address, bool expected)
        {
            Assert.Equal(expected, CommonFunctions.IsIPv4(address));
        }

        [Fact]
        public void IsEmptyStringIsTrueForNullAndEmptyOnly()
        {
            Assert.True(CommonFunctions.IsEmptyString(null));
            Assert.True(CommonFunctions.IsEmptyString(""));
            // A single space counts as content, so fields holding only whitespace are not empty
            // here.
            Assert.False(CommonFunctions.IsEmptyString(" "));
        }

        [Fact]
        public void HasWritePermissionOnDirIsTrueForWritableAndFalseForMissingFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            try
            {
                Assert.True(CommonFunctions.HasWritePermissionOnDir(dir));
                // The probe file is deleted again, so a successful check leaves the folder as it
                // was.
                Assert.Empty(Directory.GetFiles(dir));
                Assert.False(CommonFunctions.HasWritePermissionOnDir(Path.Combine(dir, "missing")));
            }
            finally
            {
                // The recursive delete removes the folder even when a failed assertion left files
                // in it.
                Directory.Delete(dir, true);
            }
        }
    }
}
