namespace PdfToolsWPF
{
    /// <summary>Row in the Organize page-number table.</summary>
    public class PageOrgItem
    {
        /// <summary>
        /// Both indexes default to zero until the caller sets them.
        /// </summary>
        public int OriginalIndex { get; set; }
        public int Index { get; set; }
        public string Label { get; set; } = "";
    }
}
