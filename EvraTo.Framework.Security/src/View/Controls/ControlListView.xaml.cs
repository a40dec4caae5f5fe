using System.Windows.Controls;

namespace EvraTo.Framework.Security.View.Controls
{
    /// <summary>
    /// Interaction logic for ControlListView.xaml
    /// </summary>
    public partial class ControlListView : UserControl
    {
        /// <summary>
        /// Only builds the visual tree; search, edit and map-roles actions get no handlers in this
        /// view.
        /// </summary>
        public ControlListView()
        {
            InitializeComponent();
        }
    }
}
