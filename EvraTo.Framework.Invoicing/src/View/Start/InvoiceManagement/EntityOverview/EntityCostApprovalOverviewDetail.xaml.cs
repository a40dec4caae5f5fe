/*
 * Backs a WPF user control whose only code loads its XAML markup when the control is constructed.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Invoicing.View.Start.InvoiceManagement.EntityOverview
{
    /// <summary>
    /// Interaction logic for EntityCostApprovalOverviewDetail.xaml
    /// </summary>
    public partial class EntityCostApprovalOverviewDetail : System.Windows.Controls.UserControl
    {
        public EntityCostApprovalOverviewDetail()
        {
            // Builds the element tree from the markup, and named elements stay null until this
            // call returns.
            InitializeComponent();
        }
    }
}
