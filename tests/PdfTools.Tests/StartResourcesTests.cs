/*
 * Opens the app assembly's compiled WPF resources and asserts that the main window and both theme
 * dictionaries are present as BAML, and that each theme's BAML contains every listed resource key.
 */
using System.Collections;
using System.Linq;
using System.Resources;
using System.Text;
using PdfToolsWPF;
using Xunit;

namespace PdfTools.Tests
{
    public class StartResourcesTests
    {
        // StartupUri="MainWindow.xaml" and ApplyTheme's Themes/LightTheme.xaml and Themes/DarkTheme.xaml.
        [Fact]
        public void ResourcesHoldTheWindowAndBothThemes_EachWithEveryKeyTheCodeReads()
        {
            var assembly = typeof(LicenseValidator).Assembly;
            // WPF stores compiled XAML in the assembly's .g.resources stream, keyed by the
            // lower-cased path with .xaml replaced by .baml.
            using var stream = assembly.GetManifestResourceStream("PdfTools.g.resources")!;
            using var reader = new ResourceReader(stream);
            var entries = reader.Cast<DictionaryEntry>().ToDictionary(e => (string)e.Key, e => e.Value);

            Assert.Contains("mainwindow.baml", entries.Keys);
            foreach (var theme in new[] { "themes/lighttheme.baml", "themes/darktheme.baml" })
            {
                Assert.Contains(theme, entries.Keys);
                var baml = (System.IO.Stream)entries[theme]!;
                var bytes = new byte[baml.Length];
                baml.ReadExactly(bytes);
                string text = Encoding.UTF8.GetString(bytes);
                // Prefixing the length as a char means "ThemeText" is searched as (char)9 +
                // "ThemeText", which the entry for "ThemeText2", written after (char)10, cannot
                // satisfy.
                foreach (var key in new[] { "ThemeText", "ThemeSubtitle", "ThemeText2", "ThemeText3", "ThemeBg",
                                            "ThemeProLock", "ThemeIcon", "PrimaryBtn", "SecBtn" })
                    Assert.Contains((char)key.Length + key, text); // BAML writes each key after its length
            }
        }
    }
}
