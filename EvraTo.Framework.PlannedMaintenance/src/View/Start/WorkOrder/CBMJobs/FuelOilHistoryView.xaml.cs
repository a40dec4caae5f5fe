/*
 * Code-behind for a WPF user control whose content comes entirely from its paired XAML markup.
 */
namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkOrder.CBMJobs
{
    using System.Windows.Controls;

    using Telerik.Windows.Controls;

    using EvraTo.Framework.Resource;
    using EvraTo.Framework.Resource.Controls;

    /// <summary>
    /// Interaction logic for FuelOilHistoryView.xaml
    /// </summary>
    public partial class FuelOilHistoryView : UserControl
    {
        public FuelOilHistoryView()
        {
            // Builds the elements declared in the XAML; without this call the control shows
            // nothing.
            this.InitializeComponent();
        }
    }
}
