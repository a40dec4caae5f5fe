/*
 * Code-behind for a WPF user control whose content is defined entirely in its paired XAML markup.
 */
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Behaviors;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Controls.GridView.DragDrop;
using EvraTo.Framework.Resource.Controls;
using System.Windows.Controls;

namespace EvraTo.Framework.Security.View.Fleet.FundRequest
{
    /// <summary>
    /// Interaction logic for AddEditFundRequestFleetView.xaml
    /// </summary>
    public partial class AddEditFundRequestFleetView : System.Windows.Controls.UserControl
    {
        public AddEditFundRequestFleetView()
        {
            // Loads the XAML markup; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
