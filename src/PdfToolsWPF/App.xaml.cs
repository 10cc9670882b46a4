using System.Windows;

namespace PdfToolsWPF
{
    public partial class App : Application
    {
    }
}
