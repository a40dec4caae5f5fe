/*
 * A WPF user control whose constructor only loads the element tree defined in its companion XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.ViewFreightOrder
{
    public partial class FreightOrderLogsTabView : UserControl
    {
        public FreightOrderLogsTabView()
        {
            // Code placed above this call would see named elements as null.
            InitializeComponent();
        }
    }
}
