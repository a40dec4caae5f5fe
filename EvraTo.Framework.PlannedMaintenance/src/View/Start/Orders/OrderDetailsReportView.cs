/*
 * Constructing the view only calls InitializeComponent; nothing here reads data or sets state.
 */
using EvraTo.Framework.PlannedMaintenance.ViewModel;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.Orders
{
    public partial class OrderDetailsReportView
    {
        public OrderDetailsReportView()
        {
            InitializeComponent();
        }
    }
}
