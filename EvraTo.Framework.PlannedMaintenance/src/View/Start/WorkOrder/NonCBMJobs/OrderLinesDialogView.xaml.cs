/*
 * Code-behind for a WPF UserControl that holds no logic of its own.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkOrder.NonCBMJobs
{
    /// <summary>
    /// Interaction logic for OrderLinesDialogView.xaml
    /// </summary>
    public partial class OrderLinesDialogView : UserControl
    {
        public OrderLinesDialogView()
        {
            // Builds the visual tree declared in the paired XAML file.
            InitializeComponent();
        }
    }
}
