using System.Windows.Controls;

namespace EvraTo.Framework.Dashboard.OfficeAnalytics.View
{
    /// <summary>
    /// Interaction logic for OffHireView.xaml
    /// </summary>
    public partial class OffHireView : UserControl
    {
        /// <summary>
        /// InitializeComponent must run before the named off-hire grid columns are used.
        /// </summary>
        public OffHireView()
        {
            InitializeComponent();
        }
    }
}
