/*
 * Code-behind for a WPF user control that only loads its XAML-defined layout when constructed.
 */
using System.Windows;
using System.Windows.Controls;
namespace EvraTo.Framework.Common.Module.View.EntityPOReports
{
    /// <summary>
    /// Interaction logic for PurchaseInvoicesWithNoPODialogView.xaml
    /// </summary>
    public partial class PurchaseInvoicesWithNoPODialogView : UserControl
    {
        public PurchaseInvoicesWithNoPODialogView()
        {
            // Builds the visual tree from markup; named elements are null until it completes.
            InitializeComponent();
        }

    }
}
