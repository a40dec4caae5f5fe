using System.Windows.Controls;

namespace EvraTo.Framework.Security.View.Role
{
    /// <summary>
    /// Interaction logic for MapAccessControlsTabView.xaml.
    /// </summary>
    public partial class MapAccessControlsTabView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MapAccessControlsTabView" /> class.
        /// </summary>
        public MapAccessControlsTabView()
        {
            // Builds the tree list and its header TextBlock from markup; the named fields are null
            // until it runs.
            this.InitializeComponent();
        }
    }
}
