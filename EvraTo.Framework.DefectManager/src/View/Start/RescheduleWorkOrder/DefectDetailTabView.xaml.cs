using System.Windows.Controls;

namespace EvraTo.Framework.DefectManager.View.Start.RescheduleWorkOrder
{
    /// <summary>
    /// Interaction logic for DefectDetailTabView.xaml
    /// </summary>
    public partial class DefectDetailTabView : UserControl
    {
        /// <summary>
        /// The constructor.
        /// </summary>
        public DefectDetailTabView()
        {
            // Loads the read-only description and task grid from the markup; named controls are
            // null until then.
            InitializeComponent();
        }
    }
}
