/*
 * Backs a WPF user control with no logic besides loading the matching XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Invoicing.View.Start.InvoiceComparator.SubView
{
    public partial class OcrDocValidationInfoDialogView : UserControl
    {
        public OcrDocValidationInfoDialogView()
        {
            InitializeComponent();
        }
    }
}
