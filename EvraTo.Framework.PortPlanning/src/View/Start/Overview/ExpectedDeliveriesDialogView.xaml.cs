namespace EvraTo.Framework.PortPlanning.View.Start.Overview
{
    using System.Windows;
    using System.Windows.Controls;
    using Telerik.Windows.Controls;
    using Telerik.Windows.Controls.GridView;
    using EvraTo.Framework.Common;
    using EvraTo.Framework.Resource;

    /// <summary>
    /// Interaction logic for ExpectedDeliveriesDialogView.xaml
    /// </summary>
    public partial class ExpectedDeliveriesDialogView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ExpectedDeliveriesDialogView"/> class.
        /// Expected Deliveries Dialog View.
        /// </summary>
        public ExpectedDeliveriesDialogView()
        {
            // This call builds the header and grid from XAML; ButtonAgent, ImageCountry and
            // GridViewOrders are only usable once it has returned.
            this.InitializeComponent();
        }
    }
}
