/*
 * WPF user control code-behind whose constructor only loads the layout declared in XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Invoicing.View.Start.InvoiceManagement.NonPO.SubViews
{
    public partial class ReplaceAccountCodesDialogView : UserControl
    {
        public ReplaceAccountCodesDialogView()
        {
            // Creates the XAML-declared elements; omitting it leaves nothing to display.
            this.InitializeComponent();
        }
    }
}
