/*
 * WPF user control whose code-behind does nothing beyond loading its XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkBasket
{
    /// <summary>
    /// Interaction logic for WorkOrderJobDetailView.xaml
    /// </summary>
    public partial class WorkOrderJobDetailView : UserControl
    {
        public WorkOrderJobDetailView()
        {
            // Parses the markup and connects named elements to fields.
            InitializeComponent();
        }
    }
}
