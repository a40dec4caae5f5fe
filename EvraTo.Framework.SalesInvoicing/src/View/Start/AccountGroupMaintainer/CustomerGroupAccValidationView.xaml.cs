/*
 * Code-behind for a WPF user control; the constructor only loads its XAML layout through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.SalesInvoicing.View.Start.AccountGroupMaintainer
{
    public partial class CustomerGroupAccValidationView : UserControl
    {
        public CustomerGroupAccValidationView()
        {
            InitializeComponent();
        }
    }
}
