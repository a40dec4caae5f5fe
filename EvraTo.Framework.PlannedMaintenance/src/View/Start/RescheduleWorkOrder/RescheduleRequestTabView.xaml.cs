/*
 * Code-behind for a WPF user control whose constructor just loads the visual tree declared in its
 * XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.RescheduleWorkOrder
{
    /// <summary>
    /// Interaction logic for RescheduleRequestTabView.xaml
    /// </summary>
    public partial class RescheduleRequestTabView : UserControl
    {
        public RescheduleRequestTabView()
        {
            InitializeComponent();
        }
    }
}
