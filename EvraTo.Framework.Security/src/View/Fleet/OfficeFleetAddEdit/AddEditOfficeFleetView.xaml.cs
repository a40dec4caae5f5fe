/*
 * Code-behind for a WPF user control that adds nothing beyond the content declared in its XAML
 * markup.
 */
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Behaviors;
using Telerik.Windows.Controls.GridView;
using EvraTo.Framework.Resource.Controls;
using System.Windows.Controls;

namespace EvraTo.Framework.Security.View.Fleet.OfficeFleetAddEdit
{
    /// <summary>
    /// Interaction logic for AddEditOfficeFleetView.xaml
    /// </summary>
    public partial class AddEditOfficeFleetView : System.Windows.Controls.UserControl
    {
        public AddEditOfficeFleetView()
        {
            // Builds the control's visual tree from the markup.
            InitializeComponent();
        }
    }
}
