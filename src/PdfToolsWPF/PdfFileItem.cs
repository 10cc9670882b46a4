/*
 * Holds one PDF file's list position, name, full path, and its pages and size as display strings.
 */
namespace PdfToolsWPF
{
    public class PdfFileItem
    {
        public int Index { get; set; }
        public string Name { get; set; } = "";
        public string FullPath { get; set; } = "";
        public string Pages { get; set; } = "";
        public string SizeDisplay { get; set; } = "";
    }
}
