/*
 * Code-behind that only loads the XAML for this WPF user control.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.RescheduleWorkOrder
{
    /// <summary>
    /// Interaction logic for HistoryDetailsView.xaml
    /// </summary>
    public partial class HistoryDetailsView : UserControl
    {
        public HistoryDetailsView()
        {
            // Creates the elements declared in the markup.
            InitializeComponent();
        }
    }
}
