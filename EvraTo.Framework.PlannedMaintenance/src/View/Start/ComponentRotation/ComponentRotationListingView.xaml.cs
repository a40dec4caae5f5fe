using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.ComponentRotation
{
    /// <summary>
    /// Interaction logic for ComponentRotationListingView.xaml
    /// </summary>
    public partial class ComponentRotationListingView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ComponentRotationListingView"/> class.
        /// </summary>
        public ComponentRotationListingView()
        {
            // InitializeComponent builds the grid with its three column groups; each grouped
            // column finds its group by the ColumnGroupName set in the XAML.
            InitializeComponent();

        }

        
    }


}
