using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.ComponentRotation
{
    /// <summary>
    /// Interaction logic for ComponentRotationDetailsView.xaml
    /// </summary>
    public partial class ComponentRotationDetailsView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ComponentRotationDetailsView" /> class.
        /// </summary>
        public ComponentRotationDetailsView()
        {
            // InitializeComponent creates the parent, dismounted and mounted text blocks; this
            // class never fills them, so their values come from outside.
            InitializeComponent();
        }
    }
}
