using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.ViewFreightOrder
{
    /// <summary>
    /// Interaction logic for FreightOrderSummaryView.xaml
    /// </summary>
    public partial class FreightOrderSummaryView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FreightOrderSummaryView"/> class.
        /// </summary>
        public FreightOrderSummaryView()
        {
            // Loading the markup must come first; named controls from the XAML are null before
            // this call, so setup that touches them belongs after it.
            this.InitializeComponent();
        }
    }
}
