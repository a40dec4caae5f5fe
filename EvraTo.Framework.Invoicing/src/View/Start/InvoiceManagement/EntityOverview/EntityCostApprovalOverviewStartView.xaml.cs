/*
 * Backs a WPF user control, and its constructor only loads the XAML markup that defines its
 * content.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace EvraTo.Framework.Invoicing.View.Start.InvoiceManagement.EntityOverview
{
    public partial class EntityCostApprovalOverviewStartView : UserControl
    {
        public EntityCostApprovalOverviewStartView()
        {
            // Skipping this call leaves the control with no content from its markup.
            InitializeComponent();
        }
    }
}
