using System.Windows.Controls;

namespace EvraTo.Framework.Dashboard.TechnicalManager.View
{
    /// <summary>
    /// Interaction logic for OffHireView.xaml
    /// </summary>
    public partial class OffHireView : UserControl
    {
        /// <summary>
        /// The OffHireView.xaml markup builds an eleven-column grid, and each column's x:Name
        /// becomes a field only after InitializeComponent runs.
        /// </summary>
        public OffHireView()
        {
            InitializeComponent();
        }
    }
}
