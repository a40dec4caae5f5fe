/*
 * WPF user control whose content comes from its XAML markup; this code-behind adds no logic of its
 * own.
 */
using Telerik.Windows.Controls.GridView;

namespace EvraTo.Framework.SalesInvoicing.View.Start.RateSchedules
{
    using System.Windows.Controls;

    public partial class AddSupplierDetailsDialogView : UserControl
    {
        public AddSupplierDetailsDialogView()
        {
            InitializeComponent();
        }
    }
}
