/*
 * Builds a fixed-width activation window entirely in code: a title, a buy button that opens the
 * given URL, a key text box, and a row with cancel and activate buttons. All visible text comes
 * from the t lookup, using keys such as lic_title. Activate checks the trimmed key with
 * LicenseValidator.VerifyKey, writes it to licensePath, and then clears the validator's cache so
 * the next IsProUnlocked call reads the new file. The dialog closes with DialogResult true only
 * after a valid key has been saved, and cancelling closes it with false.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace PdfToolsWPF
{
    // ── Built-in License Activation Dialog ────────────────────────────────────
    // Pure WPF — no XAML file needed.
    internal class LicenseDialog : Window
    {
        private readonly string _licensePath;
        /// <summary>
        /// Maps a text key to its display string, and is kept so the click handler can show
        /// translated message boxes after construction.
        /// </summary>
        private readonly Func<string, string> _t;
        /// <summary>
        /// Read by BtnOk_Click, which gets the text exactly as typed, untrimmed.
        /// </summary>
        private TextBox _txtKey;

        internal LicenseDialog(string licensePath, Func<string, string> t, string buyUrl)
        {
            _licensePath = licensePath;
            _t           = t;

            Title                 = t("lic_title");
            Width                 = 420;
            // The width is fixed while the height follows the stacked content, so extra or wrapped
            // text grows the window instead of being clipped.
            SizeToContent         = SizeToContent.Height;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            Background            = new SolidColorBrush(Color.FromRgb(24, 20, 14));
            ResizeMode            = ResizeMode.NoResize;

            var panel = new StackPanel { Margin = new Thickness(28, 24, 28, 24) };

            panel.Children.Add(new TextBlock
            {
                Text       = t("lic_title"),
                FontSize   = 20,
                FontWeight = FontWeights.Bold,
                Foreground = Brushes.White,
                Margin     = new Thickness(0, 0, 0, 6)
            });
            panel.Children.Add(new TextBlock
            {
                Text         = t("lic_sub"),
                FontSize     = 12,
                Foreground   = new SolidColorBrush(Color.FromRgb(253, 230, 199)),
                Margin       = new Thickness(0, 0, 0, 20),
                TextWrapping = System.Windows.TextWrapping.Wrap
            });

            var btnBuy = new Button
            {
                Content           = t("lic_buy"),
                Height            = 42,
                Background        = new SolidColorBrush(Color.FromRgb(217, 119, 6)),
                Foreground        = Brushes.White,
                BorderThickness   = new Thickness(0),
                FontSize          = 14,
                FontWeight        = FontWeights.SemiBold,
                Cursor            = Cursors.Hand,
                Margin            = new Thickness(0, 0, 0, 20)
            };
            // UseShellExecute makes the operating system open the URL with its default handler;
            // without it, Process.Start would try to run the URL as an executable.
            btnBuy.Click += (_, _) => Process.Start(new ProcessStartInfo(buyUrl) { UseShellExecute = true });
            panel.Children.Add(btnBuy);

            panel.Children.Add(new TextBlock
            {
                Text            = t("lic_or"),
                FontSize        = 11,
                TextAlignment   = System.Windows.TextAlignment.Center,
                Foreground      = new SolidColorBrush(Color.FromRgb(180, 140, 90)),
                Margin          = new Thickness(0, 0, 0, 10)
            });

            _txtKey = new TextBox
            {
                Height          = 38,
                FontSize        = 13,
                Padding         = new Thickness(10, 8, 10, 8),
                Background      = new SolidColorBrush(Color.FromRgb(38, 30, 18)),
                Foreground      = Brushes.White,
                CaretBrush      = Brushes.White,
                BorderBrush     = new SolidColorBrush(Color.FromRgb(146, 90, 20)),
                BorderThickness = new Thickness(1),
                Margin          = new Thickness(0, 0, 0, 16)
            };
            panel.Children.Add(_txtKey);

            // Columns 0 and 1 share the spare width equally and column 2 fits its content, so the
            // empty spacer in column 0 pushes cancel and activate toward the right edge.
            var btnRow = new Grid();
            btnRow.ColumnDefinitions.Add(new ColumnDefinition());
            btnRow.ColumnDefinitions.Add(new ColumnDefinition());
            btnRow.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            var btnCancel = new Button
            {
                Content         = t("lic_cancel"),
                Margin          = new Thickness(0, 0, 8, 0),
                Background      = new SolidColorBrush(Color.FromRgb(38, 30, 18)),
                Foreground      = new SolidColorBrush(Color.FromRgb(253, 230, 199)),
                BorderBrush     = new SolidColorBrush(Color.FromRgb(146, 90, 20)),
                BorderThickness = new Thickness(1),
                Padding         = new Thickness(14, 8, 14, 8),
                Cursor          = Cursors.Hand
            };
            // Assigning DialogResult only works on a window opened with ShowDialog, and that call
            // then returns false to the caller.
            btnCancel.Click += (_, _) => { DialogResult = false; Close(); };

            var btnAct = new Button
            {
                Content         = t("lic_activate"),
                Background      = new SolidColorBrush(Color.FromRgb(217, 119, 6)),
                Foreground      = Brushes.White,
                BorderThickness = new Thickness(0),
                Padding         = new Thickness(18, 8, 18, 8),
                FontWeight      = FontWeights.SemiBold,
                Cursor          = Cursors.Hand
            };
            btnAct.Click += BtnOk_Click;

            Grid.SetColumn(btnCancel, 1);
            Grid.SetColumn(btnAct, 2);
            btnRow.Children.Add(new System.Windows.UIElement()); // spacer col 0
            btnRow.Children.Add(btnCancel);
            btnRow.Children.Add(btnAct);

            panel.Children.Add(btnRow);
            Content = panel;
        }

        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            // Only surrounding whitespace is removed here, because VerifyKey does its own
            // upper-casing and space stripping, so a lowercase key still passes.
            string key = _txtKey.Text.Trim();
            // On an invalid key nothing is written and the dialog stays open for another try.
            if (!LicenseValidator.VerifyKey(key))
            {
                MessageBox.Show(_t("lic_invalid"), _t("lic_title"), MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            try
            {
                // The folder may not exist on first activation, and CreateDirectory does nothing
                // if it already exists.
                Directory.CreateDirectory(Path.GetDirectoryName(_licensePath)!);
                // The key is stored as entered rather than normalized, and IsProUnlocked runs it
                // through VerifyKey again, which normalizes it then.
                File.WriteAllText(_licensePath, key);
                // Without this, a cached false from an earlier IsProUnlocked call would keep the
                // locked state for the rest of the session.
                LicenseValidator.InvalidateCache();
            }
            catch
            {
                // Any directory or write failure ends up here, and the dialog stays open with
                // DialogResult unset.
                MessageBox.Show(_t("lic_save_err"), _t("lic_title"), MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            MessageBox.Show(_t("lic_success"), _t("lic_title"), MessageBoxButton.OK, MessageBoxImage.Information);
            DialogResult = true;
            Close();
        }
    }
}
