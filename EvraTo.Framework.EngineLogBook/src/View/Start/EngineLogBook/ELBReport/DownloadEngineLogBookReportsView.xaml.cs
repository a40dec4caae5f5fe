/*
 * Code-behind for the Engine Log Book reports download user control; its constructor only calls
 * InitializeComponent, which builds the control from its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.EngineLogBook.View.Start.EngineLogBook.ELBReport
{
    /// <summary>
    /// Interaction logic for DownloadEngineLogBookReportsView.xaml
    /// </summary>
    public partial class DownloadEngineLogBookReportsView : UserControl
    {
        public DownloadEngineLogBookReportsView()
        {
            InitializeComponent();
        }
    }
}
