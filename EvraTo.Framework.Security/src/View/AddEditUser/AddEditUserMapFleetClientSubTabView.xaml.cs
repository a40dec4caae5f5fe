/*
 * Minimal code-behind for a WPF user control whose layout is defined in its XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Security.View.AddEditUser
{
    /// <summary>
    /// Interaction logic for AddEditUserMapFleetClientSubTabView.xaml
    /// </summary>
    public partial class AddEditUserMapFleetClientSubTabView : UserControl
    {
        public AddEditUserMapFleetClientSubTabView()
        {
            // Loads the markup; removing this call leaves the control empty.
            InitializeComponent();
        }
    }
}
