/*
 * Code-behind for a WPF user control that has no logic of its own beyond loading its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;
namespace EvraTo.Framework.Common.Module.View.EntityPOReports
{
    /// <summary>
    /// Interaction logic for EntitySupplierPurchaseOrdersReportView.xaml
    /// </summary>
    public partial class EntitySupplierPurchaseOrdersReportView : UserControl
    {
        public EntitySupplierPurchaseOrdersReportView()
        {
            // Creates the elements declared in the markup; skipping it would leave the control
            // empty.
            InitializeComponent();

        }

    }

}
