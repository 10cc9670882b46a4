/*
 * Builds and runs a localized modal upgrade prompt and reports which of its actions the user
 * picked. Show looks up each label in a per-language string table, stacks the heading, feature
 * checklist, purchase buttons and a key/cancel row in code, then blocks in ShowDialog. The click
 * handlers only record a Choice and close the window. After the dialog closes, a purchase choice
 * opens its checkout URL with tracking parameters appended. HitLockedZone is a separate helper
 * that maps a mouse press to the first visible zone under the pointer.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace PdfToolsWPF
{
    /// <summary>Localized upgrade prompt shown when the user clicks a PRO-locked control.</summary>
    internal static class UpsellDialog
    {
        private const string AllAccessUrl = "https://buy.stripe.com/YOUR_PAYMENT_LINK_ID";

        /// <summary>
        /// Outer key is the language code and inner key is the label id. Each of the four languages
        /// defines the same seven ids, and the head and feature texts take one format argument.
        /// </summary>
        private static readonly Dictionary<string, Dictionary<string, string>> S = new()
        {
            ["sk"] = new() {
                ["head"] = "Odomknite {0} Pro",
                ["feature"] = "Funkcia „{0}“ je súčasťou Pro.",
                ["buy"] = "Odomknúť Pro — €8.99",
                ["all"] = "All-Access — všetkých 7 appiek za €24.99",
                ["key"] = "Už mám licenčný kľúč",
                ["later"] = "Teraz nie",
                ["note"] = "Jednorazová platba · bez predplatného · 30-dňová záruka vrátenia peňazí" },
            ["en"] = new() {
                ["head"] = "Unlock {0} Pro",
                ["feature"] = "“{0}” is part of Pro.",
                ["buy"] = "Unlock Pro — €8.99",
                ["all"] = "All-Access — all 7 apps for €24.99",
                ["key"] = "I already have a license key",
                ["later"] = "Not now",
                ["note"] = "One-time payment · no subscription · 30-day money-back guarantee" },
            ["cz"] = new() {
                ["head"] = "Odemkněte {0} Pro",
                ["feature"] = "Funkce „{0}“ je součástí Pro.",
                ["buy"] = "Odemknout Pro — €8.99",
                ["all"] = "All-Access — všech 7 aplikací za €24.99",
                ["key"] = "Už mám licenční klíč",
                ["later"] = "Teď ne",
                ["note"] = "Jednorázová platba · bez předplatného · 30denní záruka vrácení peněz" },
            ["de"] = new() {
                ["head"] = "{0} Pro freischalten",
                ["feature"] = "„{0}“ ist Teil von Pro.",
                ["buy"] = "Pro freischalten — 8,99 €",
                ["all"] = "All-Access — alle 7 Apps für 24,99 €",
                ["key"] = "Ich habe bereits einen Lizenzschlüssel",
                ["later"] = "Jetzt nicht",
                ["note"] = "Einmalzahlung · kein Abo · 30 Tage Geld-zurück-Garantie" },
        };

        /// <summary>
        /// An unknown language falls back to the "en" table, but an id missing from the chosen
        /// table throws KeyNotFoundException rather than falling back.
        /// </summary>
        private static string L(string lang, string key) =>
            (S.TryGetValue(lang, out var m) ? m : S["en"])[key];

        /// <summary>
        /// None is what remains when the window is closed without picking an action, either by
        /// "later" or by the title-bar close button.
        /// </summary>
        public enum Choice { None, BuyPro, BuyAllAccess, HaveKey }

        public static Choice Show(Window owner, string lang, string appName, string utmCampaign,
            string buyProUrl, IReadOnlyList<string> features, string? highlight, string? utmContent = null)
        {
            // The click lambdas below capture this local, so whatever the last handler wrote
            // before Close is what Show returns.
            var choice = Choice.None;
            // The background brush is read once here, so it keeps that value if the theme changes
            // while the dialog is open. The text colours below use SetResourceReference and follow
            // such changes.
            var dlg = new Window
            {
                Title = $"{appName} Pro",
                Width = 440, SizeToContent = SizeToContent.Height,
                ResizeMode = ResizeMode.NoResize, WindowStartupLocation = WindowStartupLocation.CenterOwner, Owner = owner,
                Background = (Brush)Application.Current.Resources["ThemeBg"],
                FontFamily = new FontFamily("Segoe UI"), FontSize = 12.5
            };
            var panel = new StackPanel { Margin = new Thickness(22, 18, 22, 18) };
            var head = new TextBlock
            {
                Text = string.Format(L(lang, "head"), appName),
                FontSize = 17, FontWeight = FontWeights.Bold, TextWrapping = TextWrapping.Wrap,
                Margin = new Thickness(0, 0, 0, 6)
            };
            head.SetResourceReference(TextBlock.ForegroundProperty, "ThemeText");
            panel.Children.Add(head);
            // With no highlighted feature, the "is part of Pro" line is left out and no checklist
            // row is emphasised.
            if (highlight != null)
            {
                var hl = new TextBlock
                {
                    Text = string.Format(L(lang, "feature"), highlight), TextWrapping = TextWrapping.Wrap,
                    Margin = new Thickness(0, 0, 0, 4)
                };
                hl.SetResourceReference(TextBlock.ForegroundProperty, "ThemeText2");
                panel.Children.Add(hl);
            }
            var list = new StackPanel { Margin = new Thickness(0, 10, 0, 14) };
            foreach (var f in features)
            {
                // The match uses ordinal string equality, so the highlight must equal the feature
                // text exactly for its row to get SemiBold weight and the stronger ThemeText
                // colour.
                bool mine = f == highlight;
                var tb = new TextBlock { TextWrapping = TextWrapping.Wrap, Margin = new Thickness(0, 3, 0, 3), FontWeight = mine ? FontWeights.SemiBold : FontWeights.Normal };
                tb.Inlines.Add(new Run("✓  ") { Foreground = new SolidColorBrush(Color.FromRgb(22, 163, 74)), FontWeight = FontWeights.Bold });
                tb.Inlines.Add(new Run(f));
                tb.SetResourceReference(TextBlock.ForegroundProperty, mine ? "ThemeText" : "ThemeText2");
                list.Children.Add(tb);
            }
            panel.Children.Add(list);
            // FindResource throws if the owner cannot resolve "PrimaryBtn" or "SecBtn", so the
            // owner window must have these styles in scope.
            var buyBtn = new Button { Content = L(lang, "buy"), Height = 40, FontSize = 14, Style = (Style)owner.FindResource("PrimaryBtn") };
            buyBtn.Click += (_, _) => { choice = Choice.BuyPro; dlg.Close(); };
            panel.Children.Add(buyBtn);
            var allBtn = new Button { Content = L(lang, "all"), Height = 36, Margin = new Thickness(0, 8, 0, 0), Style = (Style)owner.FindResource("SecBtn") };
            allBtn.Click += (_, _) => { choice = Choice.BuyAllAccess; dlg.Close(); };
            panel.Children.Add(allBtn);
            var note = new TextBlock
            {
                Text = L(lang, "note"), FontSize = 11, TextWrapping = TextWrapping.Wrap,
                TextAlignment = TextAlignment.Center, Margin = new Thickness(0, 10, 0, 12)
            };
            note.SetResourceReference(TextBlock.ForegroundProperty, "ThemeText3");
            panel.Children.Add(note);
            var bottomRow = new Grid();
            bottomRow.ColumnDefinitions.Add(new ColumnDefinition());
            // Column 0 is star-sized and takes the spare width for the key link, and the Auto
            // column holds the cancel button flush right.
            bottomRow.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            var keyLink = new TextBlock
            {
                Text = L(lang, "key"), FontSize = 12, Cursor = System.Windows.Input.Cursors.Hand, TextDecorations = TextDecorations.Underline, VerticalAlignment = VerticalAlignment.Center
            };
            keyLink.SetResourceReference(TextBlock.ForegroundProperty, "ThemeText2");
            keyLink.MouseLeftButtonUp += (_, _) => { choice = Choice.HaveKey; dlg.Close(); };
            bottomRow.Children.Add(keyLink);
            var cancelBtn = new Button { Content = L(lang, "later"), Height = 30, Style = (Style)owner.FindResource("SecBtn") };
            cancelBtn.Click += (_, _) => dlg.Close();
            Grid.SetColumn(cancelBtn, 1);
            bottomRow.Children.Add(cancelBtn);
            panel.Children.Add(bottomRow);
            dlg.Content = panel;
            // This blocks until one of the handlers or the user closes the window, so choice is
            // final on the next line.
            dlg.ShowDialog();
            // Example: with campaign "merge" and no utmContent, this gives
            // "?utm_source=app&utm_medium=upsell&utm_campaign=merge&utm_content=button". The
            // string is appended directly to the target URL.
            string ut = "?utm_source=app&utm_medium=upsell&utm_campaign=" + utmCampaign + "&utm_content=" + (utmContent ?? "button");
            // HaveKey opens nothing here; acting on it is left to the caller.
            if (choice == Choice.BuyPro) Open(buyProUrl + ut);
            if (choice == Choice.BuyAllAccess) Open(AllAccessUrl + ut);
            return choice;
        }

        /// <summary>Returns the name of the first zone (feature row / locked panel) the MouseLeftButtonDown hit, or null.</summary>
        public static string? HitLockedZone(System.Windows.Input.MouseButtonEventArgs e, IEnumerable<(FrameworkElement el, string prop)> zones)
        {
            // Zones are tested in the order given and the first hit wins, so put inner or
            // overlapping zones before the elements that contain them.
            foreach (var (el, prop) in zones)
            {
                // Null, hidden and zero-width elements are skipped, since a collapsed element
                // could otherwise report a zero-size box at the click point.
                if (el == null || !el.IsVisible || el.ActualWidth <= 0) continue;
                var p = e.GetPosition(el);
                // The bounds are inclusive. For a 100×30 element, a press at (50,10) relative to
                // it matches, but one at (-2,10) does not.
                if (p.X >= 0 && p.Y >= 0 && p.X <= el.ActualWidth && p.Y <= el.ActualHeight)
                    return prop;
            }
            return null;
        }

        private static void Open(string url)
        {
            // UseShellExecute must be true for a URL to open in the default browser on .NET Core,
            // where it defaults to false. Any launch failure is ignored and the method returns
            // normally.
            try { System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo { FileName = url, UseShellExecute = true }); }
            catch { }
        }
    }
}
