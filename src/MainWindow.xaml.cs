/*
 * Main window of a WPF desktop program that merges, splits, rotates, compresses,
 * password-protects, watermarks, page-numbers and reorders PDF files, batch-processes a folder,
 * and runs OCR to plain text. Tool buttons call ActivateTool, which shows one panel and records
 * its name in _activePanel. File pickers and drag-and-drop store the input in _singleFilePath,
 * _mergeItems, _organizeItems or _batchFolderPath. BtnProcess_Click then dispatches on
 * _activePanel to one async worker, which does the PDF work on a thread-pool task and reports
 * through lblStatus. Visible text comes from the TR tables through T, chosen by _lang, and
 * language, theme and license state live as small files under the roaming application-data folder.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Microsoft.Win32;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using PDFtoImage;
using SkiaSharp;
using Windows.Graphics.Imaging;
using Windows.Media.Ocr;
using Windows.Storage.Streams;

namespace PdfToolsWPF
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Shown in lblVersion as "v" plus this value, and parsed with Version.TryParse in
        /// CheckForUpdateAsync to compare with the remote version, so it must stay in a dotted
        /// numeric form that System.Version accepts.
        /// </summary>
        private const string AppVersion = "1.5.0";
        /// <summary>
        /// Folder under the roaming ApplicationData folder that holds the language, settings and
        /// license files; SaveLanguage and SaveSettings create it when they write.
        /// </summary>
        private const string AppDataDir = "PdfTools";
        /// <summary>
        /// The constructor joins this with AppDataDir into _licensePath, which the license check,
        /// the license dialog and the deactivate handler all use.
        /// </summary>
        private const string LicenseName = "license.dat";
        /// <summary>
        /// Handed to LicenseDialog as its purchase link.
        /// </summary>
        private const string BuyProUrl = "https://pdftools.example/#pricing";
        /// <summary>
        /// Handed to UpsellDialog.Show as the purchase link shown in the upsell dialog.
        /// </summary>
        private const string BuyProStripeUrl = "https://buy.stripe.com/PAYMENT_LINK_PLACEHOLDER";

        /// <summary>
        /// The accepted language codes; LoadLanguage returns a saved value only if it appears here.
        /// Czech uses "cz" rather than the ISO "cs", and the TR table and the language buttons use
        /// the same "cz" code.
        /// </summary>
        private static readonly string[] LangCodes = { "sk", "en", "cz", "de" };

        /// <summary>
        /// Tools that share _singleFilePath. When ActivateTool switches to one of these from a
        /// different panel, it clears that path and resets the file labels, so a file picked for
        /// one tool is not carried into another. Merge, Organize and Batch keep their own inputs
        /// and are not listed.
        /// </summary>
        private static readonly HashSet<string> SingleFileTools = new HashSet<string>
        {
            "Split", "Rotate", "Compress", "Protect", "Watermark", "PageNum", "Ocr"
        };

        /// <summary>
        /// One shared client for the update check. The 8-second timeout bounds how long
        /// CheckForUpdateAsync can wait, and a timeout there is swallowed like any other failure.
        /// </summary>
        private static readonly HttpClient _http = new HttpClient { Timeout = TimeSpan.FromSeconds(8) };

        /// <summary>
        /// Keys of the feature names listed in the upsell dialog, each translated through T. They
        /// follow "upf_" plus the lower-cased panel name, which BtnProcess_Click relies on when it
        /// builds the key for a locked tool, e.g. "PageNum" becomes "upf_pagenum".
        /// </summary>
        private static readonly string[] UpsellFeatureKeys =
        {
            "upf_rotate", "upf_compress", "upf_protect", "upf_watermark", "upf_pagenum", "upf_organize", "upf_batch", "upf_ocr"
        };

        /// <summary>
        /// Theme flag, loaded from settings.dat by LoadSettings and flipped by BtnTheme_Click.
        /// </summary>
        private bool _isDark;
        /// <summary>
        /// True while BtnProcess_Click runs a job; another click during that time returns at once.
        /// </summary>
        private bool _isBusy;
        /// <summary>
        /// The newer version found by the update check, or null; ApplyLanguage uses it to
        /// re-translate the banner after a language change.
        /// </summary>
        private string _updateVersion;
        /// <summary>
        /// True while the update banner is visible; ShowUpdateBanner returns early when it is set,
        /// and HideUpdateBanner clears it.
        /// </summary>
        private bool _bannerShown;

        /// <summary>
        /// Set in the constructor after InitializeComponent; empty before that.
        /// </summary>
        private string _licensePath = "";
        /// <summary>
        /// Name of the visible panel. The same strings are compared in ActivateTool, Window_Drop
        /// and the BtnProcess_Click switch, so a new tool name must match in all of them.
        /// </summary>
        private string _activePanel = "Merge";
        /// <summary>
        /// Overwritten in the constructor by LoadLanguage before any text is set, so this initial
        /// value only matters if that call is removed.
        /// </summary>
        private string _lang = "sk";
        /// <summary>
        /// Bound to listMerge; the order of this collection is the page order of the merged output.
        /// </summary>
        private readonly ObservableCollection<PdfFileItem> _mergeItems = new ObservableCollection<PdfFileItem>();
        /// <summary>
        /// Input path for the tools in SingleFileTools; each of their workers treats an empty value
        /// as "nothing chosen" and stops with a status message.
        /// </summary>
        private string _singleFilePath = "";
        /// <summary>
        /// One entry per source page, bound to listOrganize; the entries left in it and their order
        /// decide the pages OrganizeAsync writes.
        /// </summary>
        private readonly ObservableCollection<PageOrgItem> _organizeItems = new ObservableCollection<PageOrgItem>();
        private string _organizeFilePath = "";
        /// <summary>
        /// Folder chosen for batch mode; BatchAsync checks again that it exists before reading it.
        /// </summary>
        private string _batchFolderPath = "";
        /// <summary>
        /// Element and feature-key pairs handed to UpsellDialog.HitLockedZone on each click;
        /// InitLockedZones sets it to an empty array.
        /// </summary>
        private (FrameworkElement, string)[] _lockedZones = Array.Empty<(FrameworkElement, string)>();

        /// <summary>
        /// Recomputed on each access from the current user's ApplicationData folder.
        /// </summary>
        private string LangPath =>
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), AppDataDir, "lang.dat");

        /// <summary>
        /// Key=value lines; LoadSettings reads only the "dark" key and SaveSettings writes only
        /// that line.
        /// </summary>
        private string SettingsPath =>
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), AppDataDir, "settings.dat");

        /// <summary>
        /// The call order matters: the language is loaded before InitializeComponent so _lang is
        /// set before any T call, the lists are bound once the controls exist, LoadSettings runs
        /// before ApplyTheme so the saved theme is the one applied, and ActivateTool comes last so
        /// the status line ends on the selected-tool message rather than the ready text set by
        /// ApplyLanguage.
        /// </summary>
        public MainWindow()
        {
            // The watermark and page-number tools create XFont objects, which PdfSharp resolves
            // through this process-wide resolver; it is installed only when none is set yet, so an
            // existing one is kept.
            if (GlobalFontSettings.FontResolver == null)
                GlobalFontSettings.FontResolver = new WindowsFontResolver();

            _lang = LoadLanguage();
            InitializeComponent();
            InitLockedZones();
            _licensePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), AppDataDir, LicenseName);
            listMerge.ItemsSource = _mergeItems;
            listOrganize.ItemsSource = _organizeItems;
            LoadSettings();
            ApplyTheme();
            UpdateProUI();
            ApplyLanguage();
            ActivateTool("Merge");
        }

        /// <summary>
        /// Looks a UI string up in the current language's table, then in the English table, and
        /// finally returns the key itself. A key missing from one language therefore shows the
        /// English text, and a key missing everywhere shows its own name, e.g. T("upf_merge")
        /// returns "upf_merge" because no table defines it.
        /// </summary>
        private string T(string key)
        {
            if (TR.TryGetValue(_lang, out var dict) && dict.TryGetValue(key, out var value))
                return value;
            if (TR["en"].TryGetValue(key, out var fallback))
                return fallback;
            return key;
        }

        private void ToolMerge_Click(object sender, RoutedEventArgs e) => ActivateTool("Merge");
        private void ToolSplit_Click(object sender, RoutedEventArgs e) => ActivateTool("Split");
        private void ToolRotate_Click(object sender, RoutedEventArgs e) => ActivateTool("Rotate");
        private void ToolCompress_Click(object sender, RoutedEventArgs e) => ActivateTool("Compress");
        private void ToolProtect_Click(object sender, RoutedEventArgs e) => ActivateTool("Protect");
        private void ToolWatermark_Click(object sender, RoutedEventArgs e) => ActivateTool("Watermark");
        private void ToolPageNum_Click(object sender, RoutedEventArgs e) => ActivateTool("PageNum");
        private void ToolOrganize_Click(object sender, RoutedEventArgs e) => ActivateTool("Organize");
        private void ToolBatch_Click(object sender, RoutedEventArgs e) => ActivateTool("Batch");
        private void ToolOcr_Click(object sender, RoutedEventArgs e) => ActivateTool("Ocr");

        /// <summary>
        /// Shows exactly one tool panel and records it as active. Switching from another panel to a
        /// single-file tool drops the shared input path and resets every single-file label,
        /// including the compress size; picking the tool that is already active keeps the chosen
        /// file.
        /// </summary>
        private void ActivateTool(string name)
        {
            if (name != _activePanel && SingleFileTools.Contains(name))
            {
                _singleFilePath = "";
                lblSplitFile.Text = T("no_file");
                lblRotateFile.Text = T("no_file");
                lblCompressFile.Text = T("no_file");
                lblCompressSize.Text = "";
                lblProtectFile.Text = T("no_file");
                lblWatermarkFile.Text = T("no_file");
                lblPageNumFile.Text = T("no_file");
                lblOcrFile.Text = T("no_file");
            }

            _activePanel = name;
            panelMerge.Visibility = name == "Merge" ? Visibility.Visible : Visibility.Collapsed;
            panelSplit.Visibility = name == "Split" ? Visibility.Visible : Visibility.Collapsed;
            panelRotate.Visibility = name == "Rotate" ? Visibility.Visible : Visibility.Collapsed;
            panelCompress.Visibility = name == "Compress" ? Visibility.Visible : Visibility.Collapsed;
            panelProtect.Visibility = name == "Protect" ? Visibility.Visible : Visibility.Collapsed;
            panelWatermark.Visibility = name == "Watermark" ? Visibility.Visible : Visibility.Collapsed;
            panelPageNum.Visibility = name == "PageNum" ? Visibility.Visible : Visibility.Collapsed;
            panelOrganize.Visibility = name == "Organize" ? Visibility.Visible : Visibility.Collapsed;
            panelBatch.Visibility = name == "Batch" ? Visibility.Visible : Visibility.Collapsed;
            panelOcr.Visibility = name == "Ocr" ? Visibility.Visible : Visibility.Collapsed;
            // The lower-cased panel name doubles as the translation key, e.g. "PageNum" →
            // "pagenum" → "Page numbers" in English.
            lblStatus.Text = string.Format(T("tool_selected_fmt"), T(name.ToLowerInvariant()));
        }

        /// <summary>
        /// Multi-select picker; each chosen path goes through AddMergeFile, which skips paths
        /// already in the list.
        /// </summary>
        private void BtnAddMerge_Click(object sender, RoutedEventArgs e)
        {
            var openDialog = new OpenFileDialog { Multiselect = true, Filter = "PDF Files|*.pdf" };
            if (openDialog.ShowDialog() != true) return;

            foreach (var file in openDialog.FileNames)
                AddMergeFile(file);
        }

        /// <summary>
        /// Adds one PDF to the merge list unless the same path string is already present; the
        /// comparison is exact and case-sensitive. The page count comes from opening the file in
        /// import mode, and any failure there is swallowed and shown as "?", so such a file still
        /// joins the list and only fails when MergeAsync opens it. The size is read outside the
        /// try, so an error from FileInfo propagates to the caller.
        /// </summary>
        private void AddMergeFile(string path)
        {
            if (_mergeItems.Any(x => x.FullPath == path)) return;

            int pages = 0;
            try
            {
                using var doc = PdfReader.Open(path, PdfDocumentOpenMode.Import);
                pages = doc.PageCount;
            }
            catch
            {
            }

            // The Index set here is provisional; RenumberMerge rewrites every index right after
            // the add.
            _mergeItems.Add(new PdfFileItem
            {
                Index = _mergeItems.Count + 1,
                Name = Path.GetFileName(path),
                FullPath = path,
                Pages = pages > 0 ? pages.ToString() : "?",
                SizeDisplay = FormatSize(new FileInfo(path).Length)
            });
            RenumberMerge();
        }

        /// <summary>
        /// Swaps the selected item with the one above through the indexer, then moves the selection
        /// so it follows the item. The first row (index 0) and no selection (-1) are both ignored.
        /// </summary>
        private void BtnMoveUp_Click(object sender, RoutedEventArgs e)
        {
            int index = listMerge.SelectedIndex;
            if (index <= 0) return;

            (_mergeItems[index], _mergeItems[index - 1]) = (_mergeItems[index - 1], _mergeItems[index]);
            listMerge.SelectedIndex = index - 1;
            RenumberMerge();
        }

        /// <summary>
        /// Mirror of the move-up handler; the last row and no selection are ignored.
        /// </summary>
        private void BtnMoveDown_Click(object sender, RoutedEventArgs e)
        {
            int index = listMerge.SelectedIndex;
            if (index < 0 || index >= _mergeItems.Count - 1) return;

            (_mergeItems[index], _mergeItems[index + 1]) = (_mergeItems[index + 1], _mergeItems[index]);
            listMerge.SelectedIndex = index + 1;
            RenumberMerge();
        }

        private void BtnRemoveMerge_Click(object sender, RoutedEventArgs e)
        {
            if (listMerge.SelectedItem is PdfFileItem item)
            {
                _mergeItems.Remove(item);
                RenumberMerge();
            }
        }

        /// <summary>
        /// Rewrites the 1-based Index shown in each row and calls Items.Refresh so the view
        /// re-reads every row, which shows the new numbers even if the item type raises no change
        /// notification.
        /// </summary>
        private void RenumberMerge()
        {
            for (int i = 0; i < _mergeItems.Count; i++)
                _mergeItems[i].Index = i + 1;
            listMerge.Items.Refresh();
        }

        /// <summary>
        /// Each single-file browse handler stores its pick in the shared _singleFilePath and
        /// updates only its own panel's label.
        /// </summary>
        private void BtnBrowseSplit_Click(object sender, RoutedEventArgs e)
        {
            var openDialog = new OpenFileDialog { Filter = "PDF Files|*.pdf" };
            if (openDialog.ShowDialog() != true) return;

            _singleFilePath = openDialog.FileName;
            lblSplitFile.Text = Path.GetFileName(_singleFilePath);
        }

        private void BtnBrowseRotate_Click(object sender, RoutedEventArgs e)
        {
            var openDialog = new OpenFileDialog { Filter = "PDF Files|*.pdf" };
            if (openDialog.ShowDialog() != true) return;

            _singleFilePath = openDialog.FileName;
            lblRotateFile.Text = Path.GetFileName(_singleFilePath);
        }

        /// <summary>
        /// Also shows the original size; CompressAsync reads the size again itself when it runs.
        /// </summary>
        private void BtnBrowseCompress_Click(object sender, RoutedEventArgs e)
        {
            var openDialog = new OpenFileDialog { Filter = "PDF Files|*.pdf" };
            if (openDialog.ShowDialog() != true) return;

            _singleFilePath = openDialog.FileName;
            lblCompressFile.Text = Path.GetFileName(_singleFilePath);
            lblCompressSize.Text = FormatSize(new FileInfo(_singleFilePath).Length);
        }

        private void SlCompress_Changed(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // Guards against the handler running before lblCompress has been created; the value is
            // shown as a whole percent, e.g. 72.6 is shown as "72%".
            if (lblCompress != null)
                lblCompress.Text = $"{(int)slCompress.Value}%";
        }

        private void BtnBrowseProtect_Click(object sender, RoutedEventArgs e)
        {
            var openDialog = new OpenFileDialog { Filter = "PDF Files|*.pdf" };
            if (openDialog.ShowDialog() != true) return;

            _singleFilePath = openDialog.FileName;
            lblProtectFile.Text = Path.GetFileName(_singleFilePath);
        }

        private void BtnBrowseWatermark_Click(object sender, RoutedEventArgs e)
        {
            var openDialog = new OpenFileDialog { Filter = "PDF Files|*.pdf" };
            if (openDialog.ShowDialog() != true) return;

            _singleFilePath = openDialog.FileName;
            lblWatermarkFile.Text = Path.GetFileName(_singleFilePath);
        }

        private void BtnBrowsePageNum_Click(object sender, RoutedEventArgs e)
        {
            var openDialog = new OpenFileDialog { Filter = "PDF Files|*.pdf" };
            if (openDialog.ShowDialog() != true) return;

            _singleFilePath = openDialog.FileName;
            lblPageNumFile.Text = Path.GetFileName(_singleFilePath);
        }

        /// <summary>
        /// The organize tool keeps its own path, so picking a file here does not affect the
        /// single-file tools.
        /// </summary>
        private void BtnBrowseOrganize_Click(object sender, RoutedEventArgs e)
        {
            var openDialog = new OpenFileDialog { Filter = "PDF Files|*.pdf" };
            if (openDialog.ShowDialog() != true) return;

            LoadOrganizeFile(openDialog.FileName);
        }

        /// <summary>
        /// Replaces the organize list with one entry per page of the chosen PDF. OriginalIndex is
        /// the zero-based source page and travels with the entry through moves, while Index is the
        /// 1-based position that RenumberOrganize rewrites; the label keeps the source number, so
        /// after moving the third page to the top its row reads "Page 3" with Index 1. If the file
        /// cannot be opened the list stays empty and the error goes to the status line, but the
        /// path is still stored.
        /// </summary>
        private void LoadOrganizeFile(string path)
        {
            _organizeFilePath = path;
            lblOrganizeFile.Text = Path.GetFileName(path);
            _organizeItems.Clear();
            try
            {
                using var doc = PdfReader.Open(path, PdfDocumentOpenMode.Import);
                for (int i = 0; i < doc.PageCount; i++)
                    _organizeItems.Add(new PageOrgItem { OriginalIndex = i, Index = i + 1, Label = $"Page {i + 1}" });
            }
            catch (Exception ex)
            {
                lblStatus.Text = string.Format(T("error_fmt"), ex.Message);
            }
        }

        /// <summary>
        /// Same swap and selection logic as the merge list, applied to the organize list.
        /// </summary>
        private void BtnMoveUpOrganize_Click(object sender, RoutedEventArgs e)
        {
            int index = listOrganize.SelectedIndex;
            if (index <= 0) return;

            (_organizeItems[index], _organizeItems[index - 1]) = (_organizeItems[index - 1], _organizeItems[index]);
            listOrganize.SelectedIndex = index - 1;
            RenumberOrganize();
        }

        private void BtnMoveDownOrganize_Click(object sender, RoutedEventArgs e)
        {
            int index = listOrganize.SelectedIndex;
            if (index < 0 || index >= _organizeItems.Count - 1) return;

            (_organizeItems[index], _organizeItems[index + 1]) = (_organizeItems[index + 1], _organizeItems[index]);
            listOrganize.SelectedIndex = index + 1;
            RenumberOrganize();
        }

        /// <summary>
        /// A removed entry is a page left out of the output; OrganizeAsync refuses to run once no
        /// entries remain.
        /// </summary>
        private void BtnRemoveOrganize_Click(object sender, RoutedEventArgs e)
        {
            if (listOrganize.SelectedItem is PageOrgItem item)
            {
                _organizeItems.Remove(item);
                RenumberOrganize();
            }
        }

        /// <summary>
        /// Same renumber-and-refresh step as RenumberMerge, for the organize list.
        /// </summary>
        private void RenumberOrganize()
        {
            for (int i = 0; i < _organizeItems.Count; i++)
                _organizeItems[i].Index = i + 1;
            listOrganize.Items.Refresh();
        }

        /// <summary>
        /// Counts only top-level *.pdf files (GetFiles without a search option does not recurse),
        /// which is the same set BatchAsync will process.
        /// </summary>
        private void BtnBrowseBatch_Click(object sender, RoutedEventArgs e)
        {
            var folderDialog = new OpenFolderDialog();
            if (folderDialog.ShowDialog() != true) return;

            _batchFolderPath = folderDialog.FolderName;
            lblBatchFolder.Text = _batchFolderPath;
            int found = Directory.Exists(_batchFolderPath) ? Directory.GetFiles(_batchFolderPath, "*.pdf").Length : 0;
            lblBatchFound.Text = string.Format(T("batch_found_fmt"), found);
        }

        private void BtnBrowseOcr_Click(object sender, RoutedEventArgs e)
        {
            var openDialog = new OpenFileDialog { Filter = "PDF Files|*.pdf" };
            if (openDialog.ShowDialog() != true) return;

            _singleFilePath = openDialog.FileName;
            lblOcrFile.Text = Path.GetFileName(_singleFilePath);
        }

        private void Window_Drop(object sender, DragEventArgs e)
        {
            // Anything other than a file-path drop, such as dragged text, is ignored.
            if (!e.Data.GetDataPresent(DataFormats.FileDrop)) return;

            var files = (string[])e.Data.GetData(DataFormats.FileDrop);

            // Merge takes every dropped file whose name ends in .pdf (case-insensitive, so
            // "REPORT.PDF" counts); other files in the same drop are skipped.
            if (_activePanel == "Merge")
            {
                foreach (var file in files)
                {
                    if (file.EndsWith(".pdf", StringComparison.OrdinalIgnoreCase))
                        AddMergeFile(file);
                }
                return;
            }

            // Organize uses only the first dropped path, and only if it is a .pdf.
            if (_activePanel == "Organize" && files.Length != 0 && files[0].EndsWith(".pdf", StringComparison.OrdinalIgnoreCase))
            {
                LoadOrganizeFile(files[0]);
                return;
            }

            // Batch accepts the first path only if it is an existing folder.
            if (_activePanel == "Batch" && files.Length != 0 && Directory.Exists(files[0]))
            {
                _batchFolderPath = files[0];
                lblBatchFolder.Text = _batchFolderPath;
                lblBatchFound.Text = string.Format(T("batch_found_fmt"), Directory.GetFiles(_batchFolderPath, "*.pdf").Length);
                return;
            }

            // The remaining branch stores the first dropped .pdf in the shared path and refreshes
            // the label of whichever single-file panel is active; a drop that matches no branch
            // changes nothing.
            if (files.Length != 0 && files[0].EndsWith(".pdf", StringComparison.OrdinalIgnoreCase))
            {
                _singleFilePath = files[0];
                if (_activePanel == "Split")
                    lblSplitFile.Text = Path.GetFileName(_singleFilePath);
                if (_activePanel == "Rotate")
                    lblRotateFile.Text = Path.GetFileName(_singleFilePath);
                if (_activePanel == "Compress")
                {
                    lblCompressFile.Text = Path.GetFileName(_singleFilePath);
                    lblCompressSize.Text = FormatSize(new FileInfo(_singleFilePath).Length);
                }
                if (_activePanel == "Protect")
                    lblProtectFile.Text = Path.GetFileName(_singleFilePath);
                if (_activePanel == "Watermark")
                    lblWatermarkFile.Text = Path.GetFileName(_singleFilePath);
                if (_activePanel == "PageNum")
                    lblPageNumFile.Text = Path.GetFileName(_singleFilePath);
                if (_activePanel == "Ocr")
                    lblOcrFile.Text = Path.GetFileName(_singleFilePath);
            }
        }

        /// <summary>
        /// Shows the copy cursor whenever file paths are dragged over the window, matching what
        /// Window_Drop can take.
        /// </summary>
        private void Window_DragOver(object sender, DragEventArgs e)
        {
            e.Effects = e.Data.GetDataPresent(DataFormats.FileDrop) ? DragDropEffects.Copy : DragDropEffects.None;
            e.Handled = true;
        }

        /// <summary>
        /// Single entry point for running the active tool. Pro tools are checked against the
        /// license first, and a locked one opens the upsell dialog for that tool. While a job runs,
        /// _isBusy and the disabled button block re-entry and the progress bar shows; the inner
        /// catch turns any worker exception into a status line and a message box, and the finally
        /// restores the controls whether the job succeeded, failed or returned early. As an async
        /// void handler nothing awaits it, so this catch is where worker errors end.
        /// </summary>
        private async void BtnProcess_Click(object sender, RoutedEventArgs e)
        {
            if (_isBusy) return;

            // Merge and Split are the only panels not listed, so they run without a license.
            bool isProTool = _activePanel switch
            {
                "Rotate" or "Compress" or "Organize" or "Protect" or "PageNum" or "Watermark" or "Batch" or "Ocr" => true,
                _ => false
            };
            if (isProTool && !LicenseValidator.IsProUnlocked(_licensePath))
            {
                lblStatus.Text = T("feature_locked");
                // Builds the feature key from the panel name, e.g. "Ocr" → "upf_ocr", an entry of
                // UpsellFeatureKeys.
                ShowUpsell("upf_" + _activePanel.ToLowerInvariant());
                return;
            }

            _isBusy = true;
            btnProcess.IsEnabled = false;
            pbProcess.Visibility = Visibility.Visible;
            lblStatus.Text = T("processing");

            try
            {
                try
                {
                    switch (_activePanel)
                    {
                        case "Merge": await MergeAsync(); break;
                        case "Split": await SplitAsync(); break;
                        case "Rotate": await RotateAsync(); break;
                        case "Compress": await CompressAsync(); break;
                        case "Protect": await ProtectAsync(); break;
                        case "Watermark": await WatermarkAsync(); break;
                        case "PageNum": await PageNumbersAsync(); break;
                        case "Organize": await OrganizeAsync(); break;
                        case "Batch": await BatchAsync(); break;
                        case "Ocr": await OcrAsync(); break;
                    }
                }
                catch (Exception ex)
                {
                    lblStatus.Text = string.Format(T("error_fmt"), ex.Message);
                    MessageBox.Show(ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            finally
            {
                _isBusy = false;
                btnProcess.IsEnabled = true;
                pbProcess.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Needs at least two files. The list is copied before Task.Run so the background work
        /// reads a fixed snapshot instead of the bound collection. Pages are imported file by file,
        /// in list order, into one new document; a file that fails to open aborts the whole merge
        /// and the exception reaches BtnProcess_Click.
        /// </summary>
        private async Task MergeAsync()
        {
            if (_mergeItems.Count < 2)
            {
                lblStatus.Text = T("merge_need2");
                return;
            }

            var saveDialog = new SaveFileDialog { Filter = "PDF Files|*.pdf", FileName = "merged.pdf" };
            if (saveDialog.ShowDialog() != true) return;

            var items = _mergeItems.ToList();

            await Task.Run(() =>
            {
                using var merged = new PdfDocument();
                foreach (var item in items)
                {
                    using var doc = PdfReader.Open(item.FullPath, PdfDocumentOpenMode.Import);
                    for (int i = 0; i < doc.PageCount; i++)
                        merged.AddPage(doc.Pages[i]);
                }
                merged.Save(saveDialog.FileName);
            });

            // Reports the number of input files, not the number of pages merged.
            lblStatus.Text = string.Format(T("merge_done_fmt"), items.Count, Path.GetFileName(saveDialog.FileName));
        }

        /// <summary>
        /// Writes its output next to the input. In split-all mode every page becomes its own file
        /// named with a three-digit page number, e.g. page 7 of report.pdf becomes report_p007.pdf;
        /// in range mode one file holds the chosen pages.
        /// </summary>
        private async Task SplitAsync()
        {
            if (string.IsNullOrEmpty(_singleFilePath))
            {
                lblStatus.Text = T("split_select");
                return;
            }

            string outDir = Path.GetDirectoryName(_singleFilePath);
            string baseName = Path.GetFileNameWithoutExtension(_singleFilePath);
            bool splitAll = rbSplitAll.IsChecked == true;
            // Assigned inside the Task.Run lambda and read after the await, when the task has
            // finished.
            int count = 0;

            await Task.Run(() =>
            {
                using var original = PdfReader.Open(_singleFilePath, PdfDocumentOpenMode.Import);
                if (splitAll)
                {
                    for (int i = 0; i < original.PageCount; i++)
                    {
                        using var singlePage = new PdfDocument();
                        singlePage.AddPage(original.Pages[i]);
                        singlePage.Save(Path.Combine(outDir, $"{baseName}_p{i + 1:D3}.pdf"));
                        count++;
                    }
                    return;
                }

                // The range boxes are read through Dispatcher.Invoke because this code runs on a
                // pool thread. Entries are 1-based and converted to zero-based; an unparsable From
                // means the first page and an unparsable To means the last page.
                int from = int.TryParse(Dispatcher.Invoke(() => txtSplitFrom.Text), out var fromPage) ? fromPage - 1 : 0;
                int to = int.TryParse(Dispatcher.Invoke(() => txtSplitTo.Text), out var toPage) ? toPage - 1 : original.PageCount - 1;
                // Clamps to the document, e.g. From 3 and To 99 on a 10-page file gives zero-based
                // 2..9, which writes report_p3-10.pdf with 8 pages; From "-5" becomes page 1.
                from = Math.Max(0, from);
                to = Math.Min(to, original.PageCount - 1);
                // An inverted range writes nothing and leaves count at 0, e.g. From 8 and To 3, or
                // To 0, which becomes -1.
                if (from > to) return;

                using var range = new PdfDocument();
                for (int i = from; i <= to; i++)
                    range.AddPage(original.Pages[i]);
                range.Save(Path.Combine(outDir, $"{baseName}_p{from + 1}-{to + 1}.pdf"));
                count = to - from + 1;
            });

            // In range mode a count of 0 means nothing was written and shows the invalid-range
            // message; in split-all mode the done message is shown with the page count.
            lblStatus.Text = splitAll || count > 0 ? string.Format(T("split_done_fmt"), count) : T("split_bad_range");
        }

        private async Task RotateAsync()
        {
            if (string.IsNullOrEmpty(_singleFilePath))
            {
                lblStatus.Text = T("rotate_select");
                return;
            }

            // 90 if rb90 is checked, else 180 if rb180 is, else 270.
            int degrees = rb90.IsChecked == true ? 90 : rb180.IsChecked == true ? 180 : 270;
            string outPath = Path.Combine(Path.GetDirectoryName(_singleFilePath),
                Path.GetFileNameWithoutExtension(_singleFilePath) + $"_rotated{degrees}.pdf");

            await Task.Run(() =>
            {
                using var doc = PdfReader.Open(_singleFilePath, PdfDocumentOpenMode.Modify);
                foreach (PdfPage page in doc.Pages)
                    page.Rotate = (page.Rotate + degrees) % 360;
                // Opened in Modify mode but saved to a new _rotated{degrees} file, so the input
                // file is not overwritten.
                doc.Save(outPath);
            });

            lblStatus.Text = string.Format(T("rotate_done_fmt"), degrees, Path.GetFileName(outPath));
        }

        /// <summary>
        /// Re-saves the PDF with content-stream compression turned on and writes
        /// name_compressed.pdf next to it.
        /// </summary>
        private async Task CompressAsync()
        {
            if (string.IsNullOrEmpty(_singleFilePath))
            {
                lblStatus.Text = T("compress_select");
                return;
            }

            string outPath = Path.Combine(Path.GetDirectoryName(_singleFilePath),
                Path.GetFileNameWithoutExtension(_singleFilePath) + "_compressed.pdf");
            long origSize = new FileInfo(_singleFilePath).Length;

            await Task.Run(() =>
            {
                using var doc = PdfReader.Open(_singleFilePath, PdfDocumentOpenMode.Modify);
                // Both options are set so stream compression is on whatever their defaults are.
                doc.Options.CompressContentStreams = true;
                doc.Options.NoCompression = false;
                doc.Save(outPath);
            });

            long newSize = new FileInfo(outPath).Length;
            // The percentage saved is 1 minus new/original, e.g. 2,000,000 bytes down to 1,500,000
            // gives 25; an output larger than the input gives a negative number.
            double saved = (1.0 - (double)newSize / origSize) * 100.0;
            lblStatus.Text = string.Format(T("compress_done_fmt"), FormatSize(origSize), FormatSize(newSize), $"{saved:F0}");
        }

        private async Task ProtectAsync()
        {
            if (string.IsNullOrEmpty(_singleFilePath))
            {
                lblStatus.Text = T("protect_select");
                return;
            }

            // Read from the PasswordBox on the UI thread, before the background task starts.
            string pwd = txtProtectPassword.Password;
            if (string.IsNullOrEmpty(pwd))
            {
                lblStatus.Text = T("protect_need_pwd");
                return;
            }

            string outPath = Path.Combine(Path.GetDirectoryName(_singleFilePath),
                Path.GetFileNameWithoutExtension(_singleFilePath) + "_protected.pdf");

            await Task.Run(() =>
            {
                using var doc = PdfReader.Open(_singleFilePath, PdfDocumentOpenMode.Modify);
                // The same string becomes both the user password, needed to open the file, and the
                // owner password, which governs permissions; PdfSharp encrypts the document when
                // it saves with these set.
                doc.SecuritySettings.UserPassword = pwd;
                doc.SecuritySettings.OwnerPassword = pwd;
                doc.Save(outPath);
            });

            lblStatus.Text = string.Format(T("protect_done_fmt"), Path.GetFileName(outPath));
        }

        /// <summary>
        /// Draws the trimmed watermark text across every page, centered and tilted by 45 degrees,
        /// and saves the result as name_watermarked.pdf.
        /// </summary>
        private async Task WatermarkAsync()
        {
            if (string.IsNullOrEmpty(_singleFilePath))
            {
                lblStatus.Text = T("watermark_select");
                return;
            }

            string text = txtWatermark.Text.Trim();
            if (string.IsNullOrEmpty(text))
            {
                lblStatus.Text = T("watermark_need_text");
                return;
            }

            string outPath = Path.Combine(Path.GetDirectoryName(_singleFilePath),
                Path.GetFileNameWithoutExtension(_singleFilePath) + "_watermarked.pdf");

            await Task.Run(() =>
            {
                using var doc = PdfReader.Open(_singleFilePath, PdfDocumentOpenMode.Modify);
                // 44 pt bold Arial, drawn with a gray brush at alpha 70 of 255, so the page
                // content stays visible under it.
                var font = new XFont("Arial", 44, XFontStyleEx.Bold);
                var brush = new XSolidBrush(XColor.FromArgb(70, 128, 128, 128));
                foreach (PdfPage page in doc.Pages)
                {
                    // One XGraphics per page, disposed at the end of each loop pass.
                    using var gfx = XGraphics.FromPdfPage(page);
                    var size = gfx.MeasureString(text, font);
                    // Moves the origin to the page center; sizes are in points (1/72 inch), so a
                    // portrait A4 page of 595 × 842 pt gets its origin at about (297.5, 421).
                    gfx.TranslateTransform(page.Width.Point / 2, page.Height.Point / 2);
                    gfx.RotateTransform(-45);
                    // Offsetting by half the measured size puts the middle of the text on the
                    // rotated origin.
                    gfx.DrawString(text, font, brush, -size.Width / 2, -size.Height / 2, XStringFormats.TopLeft);
                    // Undoes the rotation and translation in reverse order, restoring the original
                    // coordinate system.
                    gfx.RotateTransform(45);
                    gfx.TranslateTransform(-page.Width.Point / 2, -page.Height.Point / 2);
                }
                doc.Save(outPath);
            });

            lblStatus.Text = string.Format(T("watermark_done_fmt"), Path.GetFileName(outPath));
        }

        /// <summary>
        /// Stamps "Page i of N" on every page and saves the result as name_numbered.pdf; the label
        /// format is fixed in code.
        /// </summary>
        private async Task PageNumbersAsync()
        {
            if (string.IsNullOrEmpty(_singleFilePath))
            {
                lblStatus.Text = T("pagenum_select");
                return;
            }

            string outPath = Path.Combine(Path.GetDirectoryName(_singleFilePath),
                Path.GetFileNameWithoutExtension(_singleFilePath) + "_numbered.pdf");

            await Task.Run(() =>
            {
                using var doc = PdfReader.Open(_singleFilePath, PdfDocumentOpenMode.Modify);
                var font = new XFont("Arial", 9);
                int total = doc.PageCount;
                for (int i = 0; i < total; i++)
                {
                    var page = doc.Pages[i];
                    using var gfx = XGraphics.FromPdfPage(page);
                    string label = $"Page {i + 1} of {total}";
                    var size = gfx.MeasureString(label, font);
                    // Centers the label horizontally, e.g. a 60 pt label on a 612 pt wide page
                    // starts at x = (612 - 60) / 2 = 276. XGraphics measures y downward from the
                    // top, so with TopLeft alignment the top of the text sits 24 points above the
                    // bottom edge.
                    gfx.DrawString(label, font, XBrushes.Black, (page.Width.Point - size.Width) / 2, page.Height.Point - 24, XStringFormats.TopLeft);
                }
                doc.Save(outPath);
            });

            lblStatus.Text = string.Format(T("pagenum_done_fmt"), Path.GetFileName(outPath));
        }

        /// <summary>
        /// Needs a loaded file with at least one page still listed, and writes name_organized.pdf
        /// next to the source.
        /// </summary>
        private async Task OrganizeAsync()
        {
            if (string.IsNullOrEmpty(_organizeFilePath) || _organizeItems.Count == 0)
            {
                lblStatus.Text = T("organize_select");
                return;
            }

            // Captures the source page indices in list order on the UI thread; removed pages are
            // missing from it and moved pages sit at their new positions.
            List<int> order = _organizeItems.Select(x => x.OriginalIndex).ToList();
            string outPath = Path.Combine(Path.GetDirectoryName(_organizeFilePath),
                Path.GetFileNameWithoutExtension(_organizeFilePath) + "_organized.pdf");

            await Task.Run(() =>
            {
                using var source = PdfReader.Open(_organizeFilePath, PdfDocumentOpenMode.Import);
                using var result = new PdfDocument();
                // Imports the source pages in that order, e.g. an order of [2, 0] from a
                // three-page file writes the third page followed by the first.
                foreach (int index in order)
                    result.AddPage(source.Pages[index]);
                result.Save(outPath);
            });

            lblStatus.Text = string.Format(T("organize_done_fmt"), order.Count, Path.GetFileName(outPath));
        }

        /// <summary>
        /// Applies one operation to every top-level .pdf in the folder: rotate each page by 90
        /// degrees, or re-save with content-stream compression. Each result is written next to its
        /// input as name_rotated90.pdf or name_compressed.pdf.
        /// </summary>
        private async Task BatchAsync()
        {
            if (string.IsNullOrEmpty(_batchFolderPath) || !Directory.Exists(_batchFolderPath))
            {
                lblStatus.Text = T("batch_select_folder");
                return;
            }

            // The list is taken once, so files written during this run are not processed in it; a
            // later run will include them, since they also end in .pdf.
            string[] files = Directory.GetFiles(_batchFolderPath, "*.pdf");
            if (files.Length == 0)
            {
                lblStatus.Text = T("batch_no_pdfs");
                return;
            }

            // Read before Task.Run so the pool thread never touches the radio button.
            bool doRotate = rbBatchRotate.IsChecked == true;
            int processed = 0;

            await Task.Run(() =>
            {
                foreach (var file in files)
                {
                    // A file that fails to open or save is skipped without a message; only
                    // successes raise the count, so one bad file out of ten shows as 9/10.
                    try
                    {
                        using var doc = PdfReader.Open(file, PdfDocumentOpenMode.Modify);
                        string suffix;
                        if (doRotate)
                        {
                            foreach (PdfPage page in doc.Pages)
                                page.Rotate = (page.Rotate + 90) % 360;
                            suffix = "_rotated90";
                        }
                        else
                        {
                            doc.Options.CompressContentStreams = true;
                            doc.Options.NoCompression = false;
                            suffix = "_compressed";
                        }
                        string outPath = Path.Combine(Path.GetDirectoryName(file), Path.GetFileNameWithoutExtension(file) + suffix + ".pdf");
                        doc.Save(outPath);
                        processed++;
                    }
                    catch
                    {
                    }
                }
            });

            lblStatus.Text = string.Format(T("batch_done_fmt"), processed, files.Length);
        }

        /// <summary>
        /// Recognizes text one page at a time with the Windows OCR engine and saves all pages as
        /// one UTF-8 text file. Each page is rendered with PDFtoImage and SkiaSharp on a pool
        /// thread, encoded as PNG, and decoded into a SoftwareBitmap through a WinRT in-memory
        /// stream, because the OCR engine takes a SoftwareBitmap. The code after each await resumes
        /// on the UI thread, which is why it can update lblStatus inside the loop.
        /// </summary>
        private async Task OcrAsync()
        {
            if (string.IsNullOrEmpty(_singleFilePath))
            {
                lblStatus.Text = T("ocr_select");
                return;
            }

            // Uses the languages of the user profile; null means none of them has OCR support
            // installed, and the tool stops before asking for an output file.
            var engine = OcrEngine.TryCreateFromUserProfileLanguages();
            if (engine == null)
            {
                lblStatus.Text = T("ocr_no_engine");
                return;
            }

            var saveDialog = new SaveFileDialog
            {
                Filter = "Text Files|*.txt",
                FileName = Path.GetFileNameWithoutExtension(_singleFilePath) + "_ocr.txt"
            };
            if (saveDialog.ShowDialog() != true) return;

            // The whole PDF is read into memory once, and the same byte array serves the page
            // count and every page render.
            byte[] pdfBytes = await File.ReadAllBytesAsync(_singleFilePath);
            int pageCount = await Task.Run(() => Conversion.GetPageCount(pdfBytes, null));
            var text = new StringBuilder();

            for (int i = 0; i < pageCount; i++)
            {
                // A per-iteration copy for the lambda, since the for variable is shared by all
                // iterations.
                int pageIndex = i;
                byte[] png = await Task.Run(() =>
                {
                    // At 200 DPI an A4 page (8.27 × 11.69 in) renders to about 1654 × 2338 pixels.
                    var options = new PDFtoImage.RenderOptions(Dpi: 200, AntiAliasing: PdfAntiAliasing.All);
                    using var bitmap = Conversion.ToImage(pdfBytes, pageIndex, null, options);
                    // PNG is lossless, so the rendered page reaches the decoder without
                    // compression loss.
                    using var data = bitmap.Encode(SKEncodedImageFormat.Png, 100);
                    return data.ToArray();
                });

                using (var stream = new InMemoryRandomAccessStream())
                {
                    await stream.WriteAsync(png.AsBuffer());
                    // The stream position is at the end after writing; it must go back to 0 for
                    // the decoder to read the image.
                    stream.Seek(0);
                    var decoder = await BitmapDecoder.CreateAsync(stream);
                    using (var softwareBitmap = await decoder.GetSoftwareBitmapAsync())
                    {
                        var result = await engine.RecognizeAsync(softwareBitmap);
                        // Each page's text is preceded by a header line with its 1-based number
                        // and followed by a blank line.
                        text.AppendLine($"── Page {pageIndex + 1} ──");
                        text.AppendLine(result.Text);
                        text.AppendLine();
                        lblStatus.Text = string.Format(T("ocr_progress_fmt"), pageIndex + 1, pageCount);
                    }
                }
            }

            // Written only after every page has been recognized; an error on any page leaves no
            // output file.
            await File.WriteAllTextAsync(saveDialog.FileName, text.ToString(), Encoding.UTF8);
            lblStatus.Text = string.Format(T("ocr_done_fmt"), pageCount, Path.GetFileName(saveDialog.FileName));
        }

        private void BtnBuyPro_Click(object sender, RoutedEventArgs e)
        {
            // Passes no feature key, so ShowUpsell hands null for both the highlighted name and
            // the feature id.
            ShowUpsell(null);
        }

        private void BtnHaveKey_Click(object sender, RoutedEventArgs e)
        {
            // Passes T so the dialog can use the same translation tables; a true result refreshes
            // the Pro cards and lock markers.
            var dialog = new LicenseDialog(_licensePath, T, BuyProUrl) { Owner = this };
            if (dialog.ShowDialog() == true)
                UpdateProUI();
        }

        private void BtnManageLicense_Click(object sender, RoutedEventArgs e)
        {
            // After the user confirms, the license file is deleted and a failed delete is ignored.
            // The validator's cache is cleared before UpdateProUI, so the UI shows what
            // IsProUnlocked reports after the delete.
            if (MessageBox.Show(T("deact_confirm"), T("deact_title"), MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                try
                {
                    File.Delete(_licensePath);
                }
                catch
                {
                }
                LicenseValidator.InvalidateCache();
                UpdateProUI();
            }
        }

        /// <summary>
        /// Swaps the buy card and the active card, prefixes each Pro tool name with a lock symbol
        /// when there is no license, and refreshes the Pro card texts, which is why ApplyLanguage
        /// ends by calling it.
        /// </summary>
        private void UpdateProUI()
        {
            bool isPro = LicenseValidator.IsProUnlocked(_licensePath);
            proCard.Visibility = isPro ? Visibility.Collapsed : Visibility.Visible;
            proActiveCard.Visibility = isPro ? Visibility.Visible : Visibility.Collapsed;

            string lockPrefix = isPro ? "" : "🔒 ";
            tbRotateName.Text = lockPrefix + T("rotate");
            tbCompressName.Text = lockPrefix + T("compress");
            tbProtectName.Text = lockPrefix + T("protect");
            tbWatermarkName.Text = lockPrefix + T("watermark");
            tbPageNumName.Text = lockPrefix + T("pagenum");
            tbOrganizeName.Text = lockPrefix + T("organize");
            tbBatchName.Text = lockPrefix + T("batch");
            tbOcrName.Text = lockPrefix + T("ocr");

            // SetResourceReference binds the foreground to a theme key instead of a fixed brush,
            // so the color follows ApplyTheme when the merged dictionary is replaced.
            foreach (var label in new[] { tbRotateName, tbCompressName, tbProtectName, tbWatermarkName, tbPageNumName, tbOrganizeName, tbBatchName, tbOcrName })
                label.SetResourceReference(Control.ForegroundProperty, isPro ? "ThemeText" : "ThemeProLock");

            tbProCardTitle.Text = T("pro_card_title");
            tbProFeat1.Text = T("pro_feat_1");
            tbProFeat2.Text = T("pro_feat_2");
            tbProFeat3.Text = T("pro_feat_3");
            tbProFeat4.Text = T("pro_feat_4");
            tbProFeat5.Text = T("pro_feat_5");
            btnBuyPro.Content = T("buy_pro");
            btnHaveKey.Content = T("have_key");
            tbProActiveTitle.Text = T("pro_active_title");
            tbProActiveSub.Text = T("pro_active_sub");
            btnManageLicense.Content = T("manage_lic");
        }

        /// <summary>
        /// Rewrites every translatable label for _lang. It also starts CheckForUpdateAsync without
        /// awaiting it, so the labels are set while the request is pending, and each language
        /// change starts another check.
        /// </summary>
        private void ApplyLanguage()
        {
            lblVersion.Text = "v" + AppVersion;
            CheckForUpdateAsync();
            lblStatus.Text = T("ready");
            btnProcess.Content = T("process");
            btnDonate.Content = T("donate");

            tbMergeName.Text = T("merge");
            tbMergeDesc.Text = T("merge_desc");
            tbSplitName.Text = T("split");
            tbSplitDesc.Text = T("split_desc");
            tbRotateDesc.Text = T("rotate_desc");
            tbCompressDesc.Text = T("compress_desc");
            tbProtectDesc.Text = T("protect_desc");
            tbWatermarkDesc.Text = T("watermark_desc");
            tbPageNumDesc.Text = T("pagenum_desc");
            tbOrganizeDesc.Text = T("organize_desc");
            tbBatchDesc.Text = T("batch_desc");
            tbOcrDesc.Text = T("ocr_desc");

            tbPanelMerge.Text = T("panel_merge");
            tbPanelSplit.Text = T("panel_split");
            tbPanelRotate.Text = T("panel_rotate");
            tbPanelCompress.Text = T("panel_compress");
            tbPanelProtect.Text = T("panel_protect");
            tbPanelWatermark.Text = T("panel_watermark");
            tbPanelPageNum.Text = T("panel_pagenum");
            tbPanelOrganize.Text = T("panel_organize");
            tbPanelBatch.Text = T("panel_batch");
            tbPanelOcr.Text = T("panel_ocr");

            btnAddMerge.Content = T("add_pdfs");
            btnMoveUp.Content = T("move_up");
            btnMoveDown.Content = T("move_down");
            btnRemoveMerge.Content = T("remove");
            btnMoveUpOrganize.Content = T("move_up");
            btnMoveDownOrganize.Content = T("move_down");
            btnRemoveOrganize.Content = T("remove_page");

            btnBrowseSplit.Content = T("choose_pdf");
            btnBrowseRotate.Content = T("choose_pdf");
            btnBrowseCompress.Content = T("choose_pdf");
            btnBrowseProtect.Content = T("choose_pdf");
            btnBrowseWatermark.Content = T("choose_pdf");
            btnBrowsePageNum.Content = T("choose_pdf");
            btnBrowseOrganize.Content = T("choose_pdf");
            btnBrowseBatch.Content = T("choose_folder");
            btnBrowseOcr.Content = T("choose_pdf");

            // One check on the shared path covers all single-file labels; when a file is chosen
            // they keep its name across a language switch.
            if (string.IsNullOrEmpty(_singleFilePath))
            {
                lblSplitFile.Text = T("no_file");
                lblRotateFile.Text = T("no_file");
                lblCompressFile.Text = T("no_file");
                lblProtectFile.Text = T("no_file");
                lblWatermarkFile.Text = T("no_file");
                lblPageNumFile.Text = T("no_file");
                lblOcrFile.Text = T("no_file");
            }
            if (string.IsNullOrEmpty(_organizeFilePath))
                lblOrganizeFile.Text = T("no_file");
            if (string.IsNullOrEmpty(_batchFolderPath))
                lblBatchFolder.Text = T("no_folder");

            rbSplitAll.Content = T("split_all");
            rbSplitRange.Content = T("split_range");
            tbFromPage.Text = T("from_page");
            tbToPage.Text = T("to_page");
            tbRotationLabel.Text = T("rotation");
            chkAllPages.Content = T("all_pages");
            tbQualityLabel.Text = T("quality");
            tbPasswordLabel.Text = T("password_label");
            tbWatermarkTextLabel.Text = T("watermark_text_label");
            tbPageNumFormatLabel.Text = T("pagenum_format_label");
            tbBatchOpLabel.Text = T("batch_op_label");
            rbBatchRotate.Content = T("batch_rotate");
            rbBatchCompress.Content = T("batch_compress");
            tbOcrInfoLabel.Text = T("ocr_info_label");

            // Re-translates the banner if an update was already found, so its text matches the new
            // language.
            if (_updateVersion != null)
            {
                lblBannerMsg.Text = string.Format(T("update_msg"), _updateVersion);
                lblBannerDownload.Text = T("update_download");
            }

            UpdateLangButtons();
            UpdateProUI();
        }

        /// <summary>
        /// Highlights the button whose code matches _lang with the filled brush and white text; the
        /// others get a transparent background, a border at alpha 80 of 255 and the theme's
        /// ThemeSubtitle brush. That brush is read from the current resources on each call, which
        /// is why ApplyTheme calls this after swapping dictionaries.
        /// </summary>
        private void UpdateLangButtons()
        {
            var activeBrush = new SolidColorBrush(Color.FromRgb(217, 119, 6));
            var activeText = Brushes.White;
            var inactiveBackground = Brushes.Transparent;
            var inactiveText = (Brush)Application.Current.Resources["ThemeSubtitle"];
            var inactiveBorder = new SolidColorBrush(Color.FromArgb(80, 251, 191, 36));
            var thickness = new Thickness(1);

            foreach (var (button, code) in new[] { (btnLangSK, "sk"), (btnLangEN, "en"), (btnLangCZ, "cz"), (btnLangDE, "de") })
            {
                bool isActive = code == _lang;
                button.Background = isActive ? activeBrush : inactiveBackground;
                button.Foreground = isActive ? activeText : inactiveText;
                button.BorderBrush = isActive ? activeBrush : inactiveBorder;
                button.BorderThickness = thickness;
            }
        }

        /// <summary>
        /// Stores the code, writes it to lang.dat and relabels the window.
        /// </summary>
        private void SetLang(string lang)
        {
            _lang = lang;
            SaveLanguage();
            ApplyLanguage();
        }

        /// <summary>
        /// Each language button carries its code in Tag; a sender without a string Tag is ignored.
        /// </summary>
        private void BtnLang_Click(object sender, RoutedEventArgs e)
        {
            if (sender is Button button && button.Tag is string lang)
                SetLang(lang);
        }

        private void BtnDonate_Click(object sender, RoutedEventArgs e)
        {
            // UseShellExecute is needed on .NET Core and later for a URL to open in the default
            // browser.
            Process.Start(new ProcessStartInfo { FileName = "https://ko-fi.com/example", UseShellExecute = true });
        }

        private void LblEvneviaLink_Click(object sender, MouseButtonEventArgs e)
        {
            Process.Start(new ProcessStartInfo { FileName = "https://maker.example", UseShellExecute = true });
        }

        /// <summary>
        /// Returns the saved code when it is one of LangCodes; a missing, unreadable or unknown
        /// value falls back to the system UI culture. German, Czech and English map to their codes
        /// and anything else gives "sk", e.g. a German UI with no lang.dat gives "de" and a French
        /// one gives "sk". Runs before InitializeComponent, so it touches no controls.
        /// </summary>
        private string LoadLanguage()
        {
            try
            {
                if (File.Exists(LangPath))
                {
                    string saved = File.ReadAllText(LangPath).Trim();
                    // Array.IndexOf compares exactly and case-sensitively, so a saved "EN" is
                    // rejected and the system culture decides.
                    if (Array.IndexOf(LangCodes, saved) >= 0)
                        return saved;
                }
            }
            catch
            {
            }

            string system = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName.ToLower();
            if (system == "de") return "de";
            // The culture reports Czech as "cs", which maps to this program's "cz" code.
            if (system == "cs") return "cz";
            if (system == "en") return "en";
            return "sk";
        }

        /// <summary>
        /// Creates the folder first, because WriteAllText does not create directories; any I/O
        /// failure is ignored and the choice is then not persisted.
        /// </summary>
        private void SaveLanguage()
        {
            try
            {
                Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), AppDataDir));
                File.WriteAllText(LangPath, _lang, Encoding.UTF8);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Flips the theme, applies it at once and persists it to settings.dat.
        /// </summary>
        private void BtnTheme_Click(object sender, RoutedEventArgs e)
        {
            _isDark = !_isDark;
            ApplyTheme();
            SaveSettings();
        }

        /// <summary>
        /// Loads Themes/DarkTheme.xaml or Themes/LightTheme.xaml and makes it the only merged
        /// dictionary of the application, so any other merged dictionary is dropped. Resources used
        /// through DynamicResource or SetResourceReference pick up the new values, while ThemeIcon
        /// is copied once into the button content here.
        /// </summary>
        private void ApplyTheme()
        {
            var theme = new ResourceDictionary
            {
                Source = new Uri("Themes/" + (_isDark ? "Dark" : "Light") + "Theme.xaml", UriKind.Relative)
            };
            Application.Current.Resources.MergedDictionaries.Clear();
            Application.Current.Resources.MergedDictionaries.Add(theme);
            btnTheme.Content = (string)Application.Current.Resources["ThemeIcon"];
            UpdateLangButtons();
        }

        private void LoadSettings()
        {
            try
            {
                if (!File.Exists(SettingsPath)) return;

                foreach (var line in File.ReadAllLines(SettingsPath))
                {
                    // A limit of 2 keeps any further '=' inside the value; only "dark" is read,
                    // and only the exact value "1" turns it on.
                    var parts = line.Split('=', 2);
                    if (parts.Length >= 2 && parts[0] == "dark")
                        _isDark = parts[1] == "1";
                }
            }
            catch
            {
            }
        }

        private void SaveSettings()
        {
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(SettingsPath));
                // Overwrites the whole file with the single dark line.
                File.WriteAllLines(SettingsPath, new[] { "dark=" + (_isDark ? "1" : "0") });
            }
            catch
            {
            }
        }

        /// <summary>
        /// Uses binary units: 1073741824 is 1024³ and 1048576 is 1024². Below one megabyte it
        /// prints whole kilobytes, so 500 bytes shows as "0 KB", while 1,572,864 bytes is 1.5 ×
        /// 1048576 and shows as "1.5 MB". Formatting follows the current culture, so the decimal
        /// separator may be a comma.
        /// </summary>
        private static string FormatSize(long bytes)
        {
            if (bytes >= 1073741824L)
                return $"{bytes / 1073741824.0:F1} GB";
            if (bytes >= 1048576L)
                return $"{bytes / 1048576.0:F1} MB";
            return $"{bytes / 1024.0:F0} KB";
        }

        /// <summary>
        /// Fetches a small JSON document and pulls the "version" string out with a regular
        /// expression instead of a JSON parser. Network errors, the 8-second timeout and parse
        /// failures are all swallowed, so the check never reaches the user except as a banner.
        /// </summary>
        private async Task CheckForUpdateAsync()
        {
            try
            {
                string json = await _http.GetStringAsync("https://pdftools.example/version.json");
                var match = Regex.Match(json, "\"version\"\\s*:\\s*\"([^\"]+)\"");
                if (!match.Success) return;

                string latest = match.Groups[1].Value.Trim();
                // Compares the versions as System.Version, numerically by part, so "1.10.0" counts
                // as newer than "1.9.0"; an equal or unparsable remote version shows nothing.
                if (Version.TryParse(latest, out var latestVersion) && Version.TryParse(AppVersion, out var currentVersion) && latestVersion > currentVersion)
                    Dispatcher.Invoke(() => ShowUpdateBanner(latest));
            }
            catch
            {
            }
        }

        /// <summary>
        /// Remembers the version so ApplyLanguage can re-translate the banner later; repeat calls
        /// while it is shown are ignored.
        /// </summary>
        private void ShowUpdateBanner(string version)
        {
            if (_bannerShown) return;

            _updateVersion = version;
            lblBannerMsg.Text = string.Format(T("update_msg"), version);
            lblBannerDownload.Text = T("update_download");
            bannerPanel.Visibility = Visibility.Visible;
            _bannerShown = true;
        }

        /// <summary>
        /// Clearing _bannerShown lets a later check show the banner again, e.g. after the next
        /// language change.
        /// </summary>
        private void HideUpdateBanner()
        {
            bannerPanel.Visibility = Visibility.Collapsed;
            _bannerShown = false;
        }

        private void BtnBannerClose_Click(object sender, RoutedEventArgs e)
        {
            HideUpdateBanner();
        }

        private void BannerDownload_Click(object sender, MouseButtonEventArgs e)
        {
            Process.Start(new ProcessStartInfo { FileName = "https://pdftools.example", UseShellExecute = true });
        }

        /// <summary>
        /// Starts with no locked zones and hooks a window-wide preview handler, which sees left
        /// clicks before the child controls under the pointer.
        /// </summary>
        private void InitLockedZones()
        {
            _lockedZones = new (FrameworkElement, string)[0];
            PreviewMouseLeftButtonDown += LockedZone_PreviewMouseLeftButtonDown;
        }

        /// <summary>
        /// Runs on every left click in the window. With a Pro license it returns at once; otherwise
        /// UpsellDialog.HitLockedZone maps the click to a feature key from _lockedZones, and on a
        /// match the event is marked handled, so the control under the pointer gets no click, and
        /// the upsell dialog opens.
        /// </summary>
        private void LockedZone_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (LicenseValidator.IsProUnlocked(_licensePath)) return;

            string featureKey = UpsellDialog.HitLockedZone(e, _lockedZones);
            if (featureKey == null) return;

            e.Handled = true;
            ShowUpsell(featureKey);
        }

        /// <summary>
        /// Passes the translated names of all Pro features, the translated name of the requested
        /// feature, and its id without the "upf_" prefix, e.g. "upf_ocr" → "ocr". A result other
        /// than the default value opens the license-key dialog.
        /// </summary>
        private void ShowUpsell(string featureKey)
        {
            var result = UpsellDialog.Show(this, _lang, "PDF Tools", "pdf-tools", BuyProStripeUrl,
                Array.ConvertAll(UpsellFeatureKeys, k => T(k)),
                featureKey == null ? null : T(featureKey),
                featureKey?.Replace("upf_", ""));
            if (result != default)
                BtnHaveKey_Click(this, new RoutedEventArgs());
        }

        /// <summary>
        /// Translation tables keyed by language code (the same codes as LangCodes) and then by UI
        /// key; T falls back to "en" for any key a language lacks. Format strings use {0}, {1} and
        /// {2} slots filled by string.Format at the call sites, so a translation must keep the same
        /// slot numbers, e.g. compress_done_fmt needs all three.
        /// </summary>
        private static readonly Dictionary<string, Dictionary<string, string>> TR = new Dictionary<string, Dictionary<string, string>>
        {
            ["sk"] = new Dictionary<string, string>
            {
                ["ready"] = "Vyberte nástroj vyššie na začatie",
                ["process"] = "Spracovať PDF",
                ["donate"] = "♥  Podporte vývoj",
                ["upf_rotate"] = "Otáčanie strán",
                ["upf_compress"] = "Kompresia PDF",
                ["upf_protect"] = "Ochrana heslom",
                ["upf_watermark"] = "Vodoznak",
                ["upf_pagenum"] = "Číslovanie strán",
                ["upf_organize"] = "Usporiadanie a mazanie strán",
                ["upf_batch"] = "Dávkové spracovanie",
                ["upf_ocr"] = "OCR — rozpoznanie textu zo skenov",
                ["merge"] = "Spojiť",
                ["merge_desc"] = "Spojiť PDF súbory",
                ["split"] = "Rozdeliť",
                ["split_desc"] = "Extrahovať strany",
                ["rotate"] = "Otočiť",
                ["rotate_desc"] = "Opraviť orientáciu",
                ["compress"] = "Komprimovať",
                ["compress_desc"] = "Zmenšiť veľkosť",
                ["panel_merge"] = "SPOJIŤ PDF",
                ["panel_split"] = "ROZDELIŤ PDF",
                ["panel_rotate"] = "OTOČIŤ PDF",
                ["panel_compress"] = "KOMPRIMOVAŤ PDF",
                ["add_pdfs"] = "Pridať PDF",
                ["move_up"] = "↑ Hore",
                ["move_down"] = "↓ Dole",
                ["remove"] = "Odstrániť",
                ["choose_pdf"] = "Vybrať PDF",
                ["no_file"] = "Žiadny súbor nevybraný",
                ["split_all"] = "Rozdeliť na jednotlivé strany",
                ["split_range"] = "Extrahovať rozsah strán:",
                ["from_page"] = "Od strany:",
                ["to_page"] = "do:",
                ["rotation"] = "Rotácia:",
                ["all_pages"] = "Použiť na všetky strany (odznač pre rozsah strán)",
                ["quality"] = "Kvalita obrázkov po kompresii:",
                ["update_msg"] = "↑ Dostupná nová verzia v{0}  —",
                ["update_download"] = "Stiahnuť ↗",
                ["pro_card_title"] = "Odomknúť PDF Tools Pro — €8.99",
                ["pro_feat_1"] = "→  Otočenie a kompresia PDF",
                ["pro_feat_2"] = "→  Ochrana PDF heslom",
                ["pro_feat_3"] = "→  Vodoznaky a čísla strán",
                ["pro_feat_4"] = "→  Presúvanie a mazanie strán",
                ["pro_feat_5"] = "→  Hromadné spracovanie celých priečinkov",
                ["buy_pro"] = "Kúpiť Pro — €8.99",
                ["have_key"] = "Mám licenčný kľúč",
                ["pro_active_title"] = "PDF Tools Pro — Aktivované",
                ["pro_active_sub"] = "Všetky funkcie Pro odomknuté",
                ["protect"] = "Chrániť heslom",
                ["protect_desc"] = "Pridať heslo",
                ["watermark"] = "Vodoznak",
                ["watermark_desc"] = "Pridať text",
                ["pagenum"] = "Čísla strán",
                ["pagenum_desc"] = "Očíslovať strany",
                ["organize"] = "Usporiadať",
                ["organize_desc"] = "Presunúť / odstrániť strany",
                ["batch"] = "Hromadne",
                ["batch_desc"] = "Spracovať celý priečinok",
                ["panel_protect"] = "CHRÁNIŤ PDF HESLOM",
                ["panel_watermark"] = "PRIDAŤ VODOZNAK",
                ["panel_pagenum"] = "PRIDAŤ ČÍSLA STRÁN",
                ["panel_organize"] = "USPORIADAŤ STRANY",
                ["panel_batch"] = "HROMADNÉ SPRACOVANIE PRIEČINKA",
                ["password_label"] = "Heslo:",
                ["watermark_text_label"] = "Text vodoznaku:",
                ["pagenum_format_label"] = "Formát: „Strana X z Y“, na spodku každej strany.",
                ["batch_op_label"] = "Operácia:",
                ["batch_rotate"] = "Otočiť o 90°",
                ["batch_compress"] = "Komprimovať",
                ["choose_folder"] = "Vybrať priečinok",
                ["no_folder"] = "Žiadny priečinok nevybraný",
                ["remove_page"] = "Odstrániť stranu",
                ["manage_lic"] = "Deaktivovať",
                ["deact_confirm"] = "Naozaj chcete deaktivovať licenciu?",
                ["deact_title"] = "Deaktivovať licenciu",
                ["lic_title"] = "Odomknúť Pro",
                ["lic_sub"] = "Kúpili ste licenciu? Vložte kľúč nižšie.",
                ["lic_buy"] = "Kúpiť Pro →",
                ["lic_or"] = "— alebo zadajte existujúci kľúč —",
                ["lic_activate"] = "Aktivovať",
                ["lic_cancel"] = "Zrušiť",
                ["lic_invalid"] = "❌ Neplatný licenčný kľúč.",
                ["lic_success"] = "Pro verzia aktivovaná! Ďakujeme.",
                ["lic_save_err"] = "Chyba pri ukladaní licencie.",
                ["feature_locked"] = "Táto funkcia je súčasťou Pro verzie.",
                ["tool_selected_fmt"] = "Vybraný nástroj: {0}",
                ["processing"] = "Spracúva sa…",
                ["error_fmt"] = "Chyba: {0}",
                ["merge_need2"] = "Pridajte aspoň 2 PDF súbory na spojenie",
                ["merge_done_fmt"] = "Spojených {0} PDF → {1}",
                ["split_select"] = "Vyberte PDF súbor na rozdelenie",
                ["split_done_fmt"] = "Rozdelenie hotové — extrahovaných {0} strán",
                ["split_bad_range"] = "Neplatný rozsah strán",
                ["rotate_select"] = "Vyberte PDF súbor na otočenie",
                ["rotate_done_fmt"] = "Otočené o {0}° → {1}",
                ["compress_select"] = "Vyberte PDF súbor na kompresiu",
                ["compress_done_fmt"] = "Komprimované: {0} → {1} (o {2}% menšie)",
                ["protect_select"] = "Vyberte PDF súbor na ochranu heslom",
                ["protect_need_pwd"] = "Najprv zadajte heslo",
                ["protect_done_fmt"] = "Chránené heslom → {0}",
                ["watermark_select"] = "Vyberte PDF súbor na pridanie vodoznaku",
                ["watermark_need_text"] = "Najprv zadajte text vodoznaku",
                ["watermark_done_fmt"] = "Vodoznak pridaný → {0}",
                ["pagenum_select"] = "Vyberte PDF súbor na očíslovanie",
                ["pagenum_done_fmt"] = "Čísla strán pridané → {0}",
                ["organize_select"] = "Vyberte PDF súbor na usporiadanie",
                ["organize_done_fmt"] = "Usporiadaných {0} strán → {1}",
                ["batch_select_folder"] = "Vyberte priečinok na hromadné spracovanie",
                ["batch_no_pdfs"] = "V priečinku sa nenašli žiadne PDF súbory",
                ["batch_done_fmt"] = "Hromadné spracovanie hotové — spracovaných {0}/{1} PDF súborov",
                ["batch_found_fmt"] = "{0} PDF súbor(ov) nájdených v priečinku",
                ["ocr"] = "OCR",
                ["ocr_desc"] = "Extrahovať text zo skenov",
                ["panel_ocr"] = "EXTRAHOVAŤ TEXT (OCR)",
                ["ocr_select"] = "Vyberte PDF na rozpoznanie textu",
                ["ocr_no_engine"] = "Rozpoznávanie textu nie je na tomto počítači dostupné (chýba jazykový OCR balík Windows)",
                ["ocr_progress_fmt"] = "Rozpoznávam text — strana {0}/{1}",
                ["ocr_done_fmt"] = "Hotovo — text z {0} strán uložený do {1}",
                ["ocr_info_label"] = "Používa vstavané rozpoznávanie textu Windows (offline, žiadne dáta neopúšťajú počítač). Funguje najlepšie na skenovaných dokumentoch a fotografiách textu. Výsledok sa uloží ako .txt súbor."
            },
            ["en"] = new Dictionary<string, string>
            {
                ["ready"] = "Select a tool above to get started",
                ["process"] = "Process PDF",
                ["donate"] = "♥  Support development",
                ["upf_rotate"] = "Rotate pages",
                ["upf_compress"] = "Compress PDF",
                ["upf_protect"] = "Password protection",
                ["upf_watermark"] = "Watermark",
                ["upf_pagenum"] = "Page numbers",
                ["upf_organize"] = "Reorder and delete pages",
                ["upf_batch"] = "Batch processing",
                ["upf_ocr"] = "OCR — text from scanned pages",
                ["merge"] = "Merge",
                ["merge_desc"] = "Combine PDFs",
                ["split"] = "Split",
                ["split_desc"] = "Extract pages",
                ["rotate"] = "Rotate",
                ["rotate_desc"] = "Fix orientation",
                ["compress"] = "Compress",
                ["compress_desc"] = "Reduce file size",
                ["panel_merge"] = "MERGE PDFs",
                ["panel_split"] = "SPLIT PDF",
                ["panel_rotate"] = "ROTATE PDF",
                ["panel_compress"] = "COMPRESS PDF",
                ["add_pdfs"] = "Add PDFs",
                ["move_up"] = "↑ Move Up",
                ["move_down"] = "↓ Move Down",
                ["remove"] = "Remove",
                ["choose_pdf"] = "Choose PDF",
                ["no_file"] = "No file selected",
                ["split_all"] = "Split into individual pages",
                ["split_range"] = "Extract page range:",
                ["from_page"] = "From page:",
                ["to_page"] = "to:",
                ["rotation"] = "Rotation:",
                ["all_pages"] = "Apply to all pages (uncheck to enter page range)",
                ["quality"] = "Image quality after compression:",
                ["update_msg"] = "↑ New version v{0} available  —",
                ["update_download"] = "Download ↗",
                ["pro_card_title"] = "Unlock PDF Tools Pro — €8.99",
                ["pro_feat_1"] = "→  Rotate & compress PDFs",
                ["pro_feat_2"] = "→  Password-protect your PDFs",
                ["pro_feat_3"] = "→  Watermarks & page numbers",
                ["pro_feat_4"] = "→  Reorder & delete pages",
                ["pro_feat_5"] = "→  Batch-process entire folders",
                ["buy_pro"] = "Buy Pro — €8.99",
                ["have_key"] = "I have a license key",
                ["pro_active_title"] = "PDF Tools Pro — Active",
                ["pro_active_sub"] = "All Pro features unlocked",
                ["protect"] = "Protect",
                ["protect_desc"] = "Add password",
                ["watermark"] = "Watermark",
                ["watermark_desc"] = "Add text stamp",
                ["pagenum"] = "Page numbers",
                ["pagenum_desc"] = "Number pages",
                ["organize"] = "Organize",
                ["organize_desc"] = "Reorder / delete pages",
                ["batch"] = "Batch",
                ["batch_desc"] = "Process whole folder",
                ["panel_protect"] = "PASSWORD PROTECT PDF",
                ["panel_watermark"] = "ADD WATERMARK",
                ["panel_pagenum"] = "ADD PAGE NUMBERS",
                ["panel_organize"] = "ORGANIZE PAGES",
                ["panel_batch"] = "BATCH PROCESS FOLDER",
                ["password_label"] = "Password:",
                ["watermark_text_label"] = "Watermark text:",
                ["pagenum_format_label"] = "Format: \"Page X of Y\", centered at the bottom of each page.",
                ["batch_op_label"] = "Operation:",
                ["batch_rotate"] = "Rotate 90°",
                ["batch_compress"] = "Compress",
                ["choose_folder"] = "Choose folder",
                ["no_folder"] = "No folder selected",
                ["remove_page"] = "Remove page",
                ["manage_lic"] = "Deactivate",
                ["deact_confirm"] = "Are you sure you want to deactivate your license?",
                ["deact_title"] = "Deactivate license",
                ["lic_title"] = "Unlock Pro",
                ["lic_sub"] = "Purchased a license? Paste your key below.",
                ["lic_buy"] = "Buy Pro →",
                ["lic_or"] = "— or enter an existing key —",
                ["lic_activate"] = "Activate",
                ["lic_cancel"] = "Cancel",
                ["lic_invalid"] = "❌ Invalid license key.",
                ["lic_success"] = "Pro unlocked! Thank you.",
                ["lic_save_err"] = "Error saving license.",
                ["feature_locked"] = "This feature is part of the Pro version.",
                ["tool_selected_fmt"] = "Selected tool: {0}",
                ["processing"] = "Processing…",
                ["error_fmt"] = "Error: {0}",
                ["merge_need2"] = "Add at least 2 PDF files to merge",
                ["merge_done_fmt"] = "Merged {0} PDFs → {1}",
                ["split_select"] = "Select a PDF file to split",
                ["split_done_fmt"] = "Split done — extracted {0} pages",
                ["split_bad_range"] = "Invalid page range",
                ["rotate_select"] = "Select a PDF file to rotate",
                ["rotate_done_fmt"] = "Rotated {0}° → {1}",
                ["compress_select"] = "Select a PDF file to compress",
                ["compress_done_fmt"] = "Compressed: {0} → {1} ({2}% smaller)",
                ["protect_select"] = "Select a PDF file to protect",
                ["protect_need_pwd"] = "Enter a password first",
                ["protect_done_fmt"] = "Password protected → {0}",
                ["watermark_select"] = "Select a PDF file to watermark",
                ["watermark_need_text"] = "Enter watermark text first",
                ["watermark_done_fmt"] = "Watermark added → {0}",
                ["pagenum_select"] = "Select a PDF file to number",
                ["pagenum_done_fmt"] = "Page numbers added → {0}",
                ["organize_select"] = "Select a PDF file to organize",
                ["organize_done_fmt"] = "Organized {0} pages → {1}",
                ["batch_select_folder"] = "Select a folder to batch process",
                ["batch_no_pdfs"] = "No PDF files found in this folder",
                ["batch_done_fmt"] = "Batch done — processed {0}/{1} PDF files",
                ["batch_found_fmt"] = "{0} PDF file(s) found in this folder",
                ["ocr"] = "OCR",
                ["ocr_desc"] = "Extract text from scans",
                ["panel_ocr"] = "EXTRACT TEXT (OCR)",
                ["ocr_select"] = "Select a PDF to extract text from",
                ["ocr_no_engine"] = "Text recognition isn't available on this PC (missing Windows OCR language pack)",
                ["ocr_progress_fmt"] = "Recognizing text — page {0}/{1}",
                ["ocr_done_fmt"] = "Done — text from {0} pages saved to {1}",
                ["ocr_info_label"] = "Uses Windows' built-in text recognition (offline, no data leaves your PC). Works best on scanned documents and photos of text. The result is saved as a .txt file."
            },
            ["cz"] = new Dictionary<string, string>
            {
                ["ready"] = "Vyberte nástroj výše pro začátek",
                ["process"] = "Zpracovat PDF",
                ["donate"] = "♥  Podpořte vývoj",
                ["upf_rotate"] = "Otáčení stran",
                ["upf_compress"] = "Komprese PDF",
                ["upf_protect"] = "Ochrana heslem",
                ["upf_watermark"] = "Vodoznak",
                ["upf_pagenum"] = "Číslování stran",
                ["upf_organize"] = "Uspořádání a mazání stran",
                ["upf_batch"] = "Dávkové zpracování",
                ["upf_ocr"] = "OCR — rozpoznání textu ze skenů",
                ["merge"] = "Sloučit",
                ["merge_desc"] = "Sloučit PDF soubory",
                ["split"] = "Rozdělit",
                ["split_desc"] = "Extrahovat stránky",
                ["rotate"] = "Otočit",
                ["rotate_desc"] = "Opravit orientaci",
                ["compress"] = "Komprimovat",
                ["compress_desc"] = "Zmenšit soubor",
                ["panel_merge"] = "SLOUČIT PDF",
                ["panel_split"] = "ROZDĚLIT PDF",
                ["panel_rotate"] = "OTOČIT PDF",
                ["panel_compress"] = "KOMPRIMOVAT PDF",
                ["add_pdfs"] = "Přidat PDF",
                ["move_up"] = "↑ Nahoru",
                ["move_down"] = "↓ Dolů",
                ["remove"] = "Odebrat",
                ["choose_pdf"] = "Vybrat PDF",
                ["no_file"] = "Žádný soubor nevybrán",
                ["split_all"] = "Rozdělit na stránky",
                ["split_range"] = "Extrahovat rozsah stránek:",
                ["from_page"] = "Od stránky:",
                ["to_page"] = "do:",
                ["rotation"] = "Rotace:",
                ["all_pages"] = "Použít na všechny stránky (odznačit pro rozsah stránek)",
                ["quality"] = "Kvalita obrázků po kompresi:",
                ["update_msg"] = "↑ Dostupná nová verze v{0}  —",
                ["update_download"] = "Stáhnout ↗",
                ["pro_card_title"] = "Odemknout PDF Tools Pro — €8.99",
                ["pro_feat_1"] = "→  Otočení a komprese PDF",
                ["pro_feat_2"] = "→  Ochrana PDF heslem",
                ["pro_feat_3"] = "→  Vodoznaky a čísla stránek",
                ["pro_feat_4"] = "→  Přesouvání a mazání stránek",
                ["pro_feat_5"] = "→  Hromadné zpracování celých složek",
                ["buy_pro"] = "Koupit Pro — €8.99",
                ["have_key"] = "Mám licenční klíč",
                ["pro_active_title"] = "PDF Tools Pro — Aktivováno",
                ["pro_active_sub"] = "Všechny funkce Pro odemčeny",
                ["protect"] = "Chránit heslem",
                ["protect_desc"] = "Přidat heslo",
                ["watermark"] = "Vodoznak",
                ["watermark_desc"] = "Přidat text",
                ["pagenum"] = "Čísla stránek",
                ["pagenum_desc"] = "Očíslovat stránky",
                ["organize"] = "Uspořádat",
                ["organize_desc"] = "Přesunout / odstranit stránky",
                ["batch"] = "Hromadně",
                ["batch_desc"] = "Zpracovat celou složku",
                ["panel_protect"] = "CHRÁNIT PDF HESLEM",
                ["panel_watermark"] = "PŘIDAT VODOZNAK",
                ["panel_pagenum"] = "PŘIDAT ČÍSLA STRÁNEK",
                ["panel_organize"] = "USPOŘÁDAT STRÁNKY",
                ["panel_batch"] = "HROMADNÉ ZPRACOVÁNÍ SLOŽKY",
                ["password_label"] = "Heslo:",
                ["watermark_text_label"] = "Text vodoznaku:",
                ["pagenum_format_label"] = "Formát: „Strana X z Y“, dole na každé stránce.",
                ["batch_op_label"] = "Operace:",
                ["batch_rotate"] = "Otočit o 90°",
                ["batch_compress"] = "Komprimovat",
                ["choose_folder"] = "Vybrat složku",
                ["no_folder"] = "Žádná složka nevybrána",
                ["remove_page"] = "Odebrat stránku",
                ["manage_lic"] = "Deaktivovat",
                ["deact_confirm"] = "Opravdu chcete deaktivovat licenci?",
                ["deact_title"] = "Deaktivovat licenci",
                ["lic_title"] = "Odemknout Pro",
                ["lic_sub"] = "Zakoupili jste licenci? Vložte klíč níže.",
                ["lic_buy"] = "Koupit Pro →",
                ["lic_or"] = "— nebo zadejte existující klíč —",
                ["lic_activate"] = "Aktivovat",
                ["lic_cancel"] = "Zrušit",
                ["lic_invalid"] = "❌ Neplatný licenční klíč.",
                ["lic_success"] = "Pro verze aktivována! Děkujeme.",
                ["lic_save_err"] = "Chyba při ukládání licence.",
                ["feature_locked"] = "Tato funkce je součástí verze Pro.",
                ["tool_selected_fmt"] = "Vybraný nástroj: {0}",
                ["processing"] = "Zpracovává se…",
                ["error_fmt"] = "Chyba: {0}",
                ["merge_need2"] = "Přidejte alespoň 2 PDF soubory ke sloučení",
                ["merge_done_fmt"] = "Sloučeno {0} PDF → {1}",
                ["split_select"] = "Vyberte PDF soubor k rozdělení",
                ["split_done_fmt"] = "Rozdělení hotovo — extrahováno {0} stránek",
                ["split_bad_range"] = "Neplatný rozsah stránek",
                ["rotate_select"] = "Vyberte PDF soubor k otočení",
                ["rotate_done_fmt"] = "Otočeno o {0}° → {1}",
                ["compress_select"] = "Vyberte PDF soubor ke kompresi",
                ["compress_done_fmt"] = "Komprimováno: {0} → {1} (o {2}% menší)",
                ["protect_select"] = "Vyberte PDF soubor k ochraně heslem",
                ["protect_need_pwd"] = "Nejprve zadejte heslo",
                ["protect_done_fmt"] = "Chráněno heslem → {0}",
                ["watermark_select"] = "Vyberte PDF soubor k přidání vodoznaku",
                ["watermark_need_text"] = "Nejprve zadejte text vodoznaku",
                ["watermark_done_fmt"] = "Vodoznak přidán → {0}",
                ["pagenum_select"] = "Vyberte PDF soubor k očíslování",
                ["pagenum_done_fmt"] = "Čísla stránek přidána → {0}",
                ["organize_select"] = "Vyberte PDF soubor k uspořádání",
                ["organize_done_fmt"] = "Uspořádáno {0} stránek → {1}",
                ["batch_select_folder"] = "Vyberte složku k hromadnému zpracování",
                ["batch_no_pdfs"] = "Ve složce nebyly nalezeny žádné PDF soubory",
                ["batch_done_fmt"] = "Hromadné zpracování hotovo — zpracováno {0}/{1} PDF souborů",
                ["batch_found_fmt"] = "{0} PDF soubor(ů) nalezeno ve složce",
                ["ocr"] = "OCR",
                ["ocr_desc"] = "Extrahovat text ze skenů",
                ["panel_ocr"] = "EXTRAHOVAT TEXT (OCR)",
                ["ocr_select"] = "Vyberte PDF k rozpoznání textu",
                ["ocr_no_engine"] = "Rozpoznávání textu není na tomto počítači dostupné (chybí jazykový OCR balíček Windows)",
                ["ocr_progress_fmt"] = "Rozpoznávám text — strana {0}/{1}",
                ["ocr_done_fmt"] = "Hotovo — text z {0} stran uložen do {1}",
                ["ocr_info_label"] = "Používá vestavěné rozpoznávání textu Windows (offline, žádná data neopouští počítač). Funguje nejlépe na skenovaných dokumentech a fotografiích textu. Výsledek se uloží jako .txt soubor."
            },
            ["de"] = new Dictionary<string, string>
            {
                ["ready"] = "Wählen Sie oben ein Werkzeug aus",
                ["process"] = "PDF verarbeiten",
                ["donate"] = "♥  Entwicklung unterstützen",
                ["upf_rotate"] = "Seiten drehen",
                ["upf_compress"] = "PDF komprimieren",
                ["upf_protect"] = "Passwortschutz",
                ["upf_watermark"] = "Wasserzeichen",
                ["upf_pagenum"] = "Seitenzahlen",
                ["upf_organize"] = "Seiten ordnen und löschen",
                ["upf_batch"] = "Stapelverarbeitung",
                ["upf_ocr"] = "OCR — Text aus Scans erkennen",
                ["merge"] = "Zusammenführen",
                ["merge_desc"] = "PDFs zusammenführen",
                ["split"] = "Aufteilen",
                ["split_desc"] = "Seiten extrahieren",
                ["rotate"] = "Drehen",
                ["rotate_desc"] = "Ausrichtung korrigieren",
                ["compress"] = "Komprimieren",
                ["compress_desc"] = "Dateigröße reduzieren",
                ["panel_merge"] = "PDFs ZUSAMMENFÜHREN",
                ["panel_split"] = "PDF AUFTEILEN",
                ["panel_rotate"] = "PDF DREHEN",
                ["panel_compress"] = "PDF KOMPRIMIEREN",
                ["add_pdfs"] = "PDFs hinzufügen",
                ["move_up"] = "↑ Nach oben",
                ["move_down"] = "↓ Nach unten",
                ["remove"] = "Entfernen",
                ["choose_pdf"] = "PDF auswählen",
                ["no_file"] = "Keine Datei ausgewählt",
                ["split_all"] = "In einzelne Seiten aufteilen",
                ["split_range"] = "Seitenbereich extrahieren:",
                ["from_page"] = "Von Seite:",
                ["to_page"] = "bis:",
                ["rotation"] = "Rotation:",
                ["all_pages"] = "Auf alle Seiten anwenden (deaktivieren für Seitenbereich)",
                ["quality"] = "Bildqualität nach Komprimierung:",
                ["update_msg"] = "↑ Neue Version v{0} verfügbar  —",
                ["update_download"] = "Herunterladen ↗",
                ["pro_card_title"] = "PDF Tools Pro freischalten — €8.99",
                ["pro_feat_1"] = "→  PDFs drehen & komprimieren",
                ["pro_feat_2"] = "→  PDFs mit Passwort schützen",
                ["pro_feat_3"] = "→  Wasserzeichen & Seitenzahlen",
                ["pro_feat_4"] = "→  Seiten verschieben & löschen",
                ["pro_feat_5"] = "→  Ganze Ordner stapelverarbeiten",
                ["buy_pro"] = "Pro kaufen — €8.99",
                ["have_key"] = "Ich habe einen Lizenzschlüssel",
                ["pro_active_title"] = "PDF Tools Pro — Aktiviert",
                ["pro_active_sub"] = "Alle Pro-Funktionen freigeschaltet",
                ["protect"] = "Schützen",
                ["protect_desc"] = "Passwort hinzufügen",
                ["watermark"] = "Wasserzeichen",
                ["watermark_desc"] = "Textstempel hinzufügen",
                ["pagenum"] = "Seitenzahlen",
                ["pagenum_desc"] = "Seiten nummerieren",
                ["organize"] = "Organisieren",
                ["organize_desc"] = "Seiten verschieben / löschen",
                ["batch"] = "Stapel",
                ["batch_desc"] = "Ganzen Ordner verarbeiten",
                ["panel_protect"] = "PDF MIT PASSWORT SCHÜTZEN",
                ["panel_watermark"] = "WASSERZEICHEN HINZUFÜGEN",
                ["panel_pagenum"] = "SEITENZAHLEN HINZUFÜGEN",
                ["panel_organize"] = "SEITEN ORGANISIEREN",
                ["panel_batch"] = "ORDNER STAPELVERARBEITUNG",
                ["password_label"] = "Passwort:",
                ["watermark_text_label"] = "Wasserzeichentext:",
                ["pagenum_format_label"] = "Format: „Seite X von Y“, unten zentriert auf jeder Seite.",
                ["batch_op_label"] = "Vorgang:",
                ["batch_rotate"] = "Um 90° drehen",
                ["batch_compress"] = "Komprimieren",
                ["choose_folder"] = "Ordner auswählen",
                ["no_folder"] = "Kein Ordner ausgewählt",
                ["remove_page"] = "Seite entfernen",
                ["manage_lic"] = "Deaktivieren",
                ["deact_confirm"] = "Möchten Sie Ihre Lizenz wirklich deaktivieren?",
                ["deact_title"] = "Lizenz deaktivieren",
                ["lic_title"] = "Pro freischalten",
                ["lic_sub"] = "Lizenz gekauft? Schlüssel unten eingeben.",
                ["lic_buy"] = "Pro kaufen →",
                ["lic_or"] = "— oder vorhandenen Schlüssel eingeben —",
                ["lic_activate"] = "Aktivieren",
                ["lic_cancel"] = "Abbrechen",
                ["lic_invalid"] = "❌ Ungültiger Lizenzschlüssel.",
                ["lic_success"] = "Pro freigeschaltet! Vielen Dank.",
                ["lic_save_err"] = "Fehler beim Speichern der Lizenz.",
                ["feature_locked"] = "Diese Funktion ist Teil der Pro-Version.",
                ["tool_selected_fmt"] = "Ausgewähltes Werkzeug: {0}",
                ["processing"] = "Wird verarbeitet…",
                ["error_fmt"] = "Fehler: {0}",
                ["merge_need2"] = "Fügen Sie mindestens 2 PDF-Dateien zum Zusammenführen hinzu",
                ["merge_done_fmt"] = "{0} PDFs zusammengeführt → {1}",
                ["split_select"] = "Wählen Sie eine PDF-Datei zum Aufteilen",
                ["split_done_fmt"] = "Aufteilung abgeschlossen — {0} Seiten extrahiert",
                ["split_bad_range"] = "Ungültiger Seitenbereich",
                ["rotate_select"] = "Wählen Sie eine PDF-Datei zum Drehen",
                ["rotate_done_fmt"] = "Um {0}° gedreht → {1}",
                ["compress_select"] = "Wählen Sie eine PDF-Datei zum Komprimieren",
                ["compress_done_fmt"] = "Komprimiert: {0} → {1} ({2}% kleiner)",
                ["protect_select"] = "Wählen Sie eine PDF-Datei zum Schützen",
                ["protect_need_pwd"] = "Geben Sie zuerst ein Passwort ein",
                ["protect_done_fmt"] = "Mit Passwort geschützt → {0}",
                ["watermark_select"] = "Wählen Sie eine PDF-Datei für das Wasserzeichen",
                ["watermark_need_text"] = "Geben Sie zuerst einen Wasserzeichentext ein",
                ["watermark_done_fmt"] = "Wasserzeichen hinzugefügt → {0}",
                ["pagenum_select"] = "Wählen Sie eine PDF-Datei zum Nummerieren",
                ["pagenum_done_fmt"] = "Seitenzahlen hinzugefügt → {0}",
                ["organize_select"] = "Wählen Sie eine PDF-Datei zum Organisieren",
                ["organize_done_fmt"] = "{0} Seiten organisiert → {1}",
                ["batch_select_folder"] = "Wählen Sie einen Ordner für die Stapelverarbeitung",
                ["batch_no_pdfs"] = "Keine PDF-Dateien in diesem Ordner gefunden",
                ["batch_done_fmt"] = "Stapelverarbeitung abgeschlossen — {0}/{1} PDF-Dateien verarbeitet",
                ["batch_found_fmt"] = "{0} PDF-Datei(en) in diesem Ordner gefunden",
                ["ocr"] = "OCR",
                ["ocr_desc"] = "Text aus Scans extrahieren",
                ["panel_ocr"] = "TEXT EXTRAHIEREN (OCR)",
                ["ocr_select"] = "Wählen Sie eine PDF zur Texterkennung aus",
                ["ocr_no_engine"] = "Texterkennung ist auf diesem PC nicht verfügbar (Windows-OCR-Sprachpaket fehlt)",
                ["ocr_progress_fmt"] = "Text wird erkannt — Seite {0}/{1}",
                ["ocr_done_fmt"] = "Fertig — Text aus {0} Seiten gespeichert in {1}",
                ["ocr_info_label"] = "Nutzt die integrierte Texterkennung von Windows (offline, keine Daten verlassen Ihren PC). Funktioniert am besten bei gescannten Dokumenten und Textfotos. Das Ergebnis wird als .txt-Datei gespeichert."
            }
        };
    }
}
