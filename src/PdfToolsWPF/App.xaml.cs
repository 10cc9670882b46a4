using PDFtoImage;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Threading;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;

namespace PdfToolsWPF
{
    public partial class App : Application
    {
    }
}
