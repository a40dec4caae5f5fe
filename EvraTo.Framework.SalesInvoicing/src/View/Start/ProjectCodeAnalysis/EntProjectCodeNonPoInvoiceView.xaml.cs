/*
 * Code-behind for a WPF UserControl whose entire setup lives in its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.SalesInvoicing.View.Start.ProjectCodeAnalysis
{
    public partial class EntProjectCodeNonPoInvoiceView : UserControl
    {
        public EntProjectCodeNonPoInvoiceView()
        {
            // Loads the XAML markup; before this, the control has no content.
            InitializeComponent();
        }
    }
}
