using System.Windows.Controls;

namespace EvraTo.Framework.Security.View.Role
{
    /// <summary>
    /// Interaction logic for MapAccessView.xaml
    /// </summary>
    public partial class MapAccessView : UserControl
    {
        /// <summary>
        /// Host for the role's access tabs and the Save and Cancel buttons.
        /// </summary>
        public MapAccessView()
        {
            // Loads the markup that builds MapAccessTabControl and the buttons.
            InitializeComponent();
        }
    }
}
