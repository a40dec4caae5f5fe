/*
 * Builds a memo dialog from its XAML markup: the constructor loads the layout and fills the named
 * control fields.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.CreateInvoiceMemo
{
    /// <summary>
    ///     Interaction logic for CreateInvoiceMemoDialogView.xaml
    /// </summary>
    public partial class CreateInvoiceMemoDialogView : UserControl
    {
        public CreateInvoiceMemoDialogView()
        {
            InitializeComponent();
        }
    }
}
