/*
 * Tests WindowsFontResolver: ResolveTypeface must turn each bold/italic pair into its Arial face
 * name, and GetFont, run against a temporary fonts folder, must return the Arial file for a face,
 * then its Segoe UI file once the Arial one is deleted, then throw FileNotFoundException once both
 * are gone.
 */
using System;
using System.IO;
using System.Text;
using PdfToolsWPF;
using Xunit;

namespace PdfTools.Tests
{
    public class WindowsFontResolverTests
    {
        [Theory]
        [InlineData(false, false, "Arial")]
        [InlineData(true, false, "Arial#b")]
        [InlineData(false, true, "Arial#i")]
        [InlineData(true, true, "Arial#bi")]
        public void ResolveTypeface_NamesTheArialFace(bool isBold, bool isItalic, string face)
        {
            Assert.Equal(face, new WindowsFontResolver().ResolveTypeface("Arial", isBold, isItalic).FaceName);
        }

        // On Linux SpecialFolder.Fonts is $HOME/.fonts once that folder exists.
        [Theory]
        [InlineData("Arial", "arial.ttf", "segoeui.ttf")]
        [InlineData("Arial#b", "arialbd.ttf", "segoeuib.ttf")]
        [InlineData("Arial#i", "ariali.ttf", "segoeuii.ttf")]
        [InlineData("Arial#bi", "arialbi.ttf", "segoeuiz.ttf")]
        public void GetFont_ReadsTheArialFile_ElseSegoeUi_ElseThrows(string face, string arialFile, string segoeFile)
        {
            string? home = Environment.GetEnvironmentVariable("HOME");
            string dir = Directory.CreateTempSubdirectory().FullName;
            string fonts = Path.Combine(dir, ".fonts");
            Directory.CreateDirectory(fonts);
            // Each file holds its own name as text, so decoding the returned bytes shows which
            // file GetFont read.
            foreach (var file in new[] { "arial.ttf", "arialbd.ttf", "ariali.ttf", "arialbi.ttf",
                                         "segoeui.ttf", "segoeuib.ttf", "segoeuii.ttf", "segoeuiz.ttf" })
                File.WriteAllText(Path.Combine(fonts, file), file);
            try
            {
                Environment.SetEnvironmentVariable("HOME", dir);
                var resolver = new WindowsFontResolver();

                Assert.Equal(arialFile, Encoding.UTF8.GetString(resolver.GetFont(face)!));
                File.Delete(Path.Combine(fonts, arialFile));
                Assert.Equal(segoeFile, Encoding.UTF8.GetString(resolver.GetFont(face)!));
                // The other faces' files are still present, yet GetFont throws, because it only
                // looks at the two files mapped to the requested face.
                File.Delete(Path.Combine(fonts, segoeFile));
                Assert.Throws<FileNotFoundException>(() => resolver.GetFont(face));
            }
            finally
            {
                // HOME is process-wide, so it is restored even when an assertion fails, before the
                // temp folder is removed.
                Environment.SetEnvironmentVariable("HOME", home);
                Directory.Delete(dir, true);
            }
        }
    }
}
