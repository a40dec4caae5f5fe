/*
 * WPF user control whose constructor does nothing but load AddEditUserFleetView.xaml, so all its
 * visible content comes from that markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Security.View.Fleet.UserFleetAddEdit
{
    /// <summary>
    /// Interaction logic for AddEditUserFleetView.xaml
    /// </summary>
    public partial class AddEditUserFleetView : UserControl
    {
        public AddEditUserFleetView()
        {
            InitializeComponent();
        }
    }
}
