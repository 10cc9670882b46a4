using System;
using System.IO;
using PdfSharp.Fonts;

namespace PdfToolsWPF
{
    /// <summary>
    /// PDFsharp font resolver that maps every requested face to the Windows Arial TTF files,
    /// falling back to Segoe UI when an Arial file is missing. Bold, Italic and BoldItalic map
    /// to their own TTF file.
    /// </summary>
    internal sealed class WindowsFontResolver : IFontResolver
    {
        /// <summary>
        /// Any face name other than the three styled ones reads the regular file. The bytes are
        /// read from disk on every call.
        /// </summary>
        public byte[]? GetFont(string faceName)
        {
            string fontDir = Environment.GetFolderPath(Environment.SpecialFolder.Fonts);

            // Lookup order is the Arial file for the style, then the Segoe UI file of the same
            // style, then an exception.
            string arialFile = faceName switch
            {
                "Arial#b"       => "arialbd.ttf",
                "Arial#i"       => "ariali.ttf",
                "Arial#bi"      => "arialbi.ttf",
                _               => "arial.ttf",
            };
            string arialPath = Path.Combine(fontDir, arialFile);
            if (File.Exists(arialPath)) return File.ReadAllBytes(arialPath);
            string segoeFile = faceName switch
            {
                "Arial#b"       => "segoeuib.ttf",
                "Arial#i"       => "segoeuii.ttf",
                "Arial#bi"      => "segoeuiz.ttf",
                _               => "segoeui.ttf",
            };
            string segoePath = Path.Combine(fontDir, segoeFile);
            if (File.Exists(segoePath)) return File.ReadAllBytes(segoePath);

            // Neither Arial nor Segoe UI found.
            throw new FileNotFoundException($"No usable system font found (Arial and Segoe UI are both missing from {fontDir}). " +
                "This feature needs at least one TrueType font installed on Windows.");
        }

        /// <summary>
        /// familyName is ignored, so ("Times", true, false) gives "Arial#b". These face names must
        /// match the cases in GetFont.
        /// </summary>
        public FontResolverInfo ResolveTypeface(string familyName, bool isBold, bool isItalic)
            => new FontResolverInfo(isBold ? (isItalic ? "Arial#bi" : "Arial#b") : (isItalic ? "Arial#i" : "Arial"));
    }
}
