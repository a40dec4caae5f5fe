/*
 * Code-behind for a WPF user control whose content is declared wholly in its paired XAML file.
 */
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Behaviors;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Controls.GridView.DragDrop;
using EvraTo.Framework.Resource.Controls;
using System.Windows.Controls;

namespace EvraTo.Framework.Security.View.Fleet.PayrollFleetAddEdid
{
    /// <summary>
    /// Interaction logic for AddEditPayrollFleetView.xaml
    /// </summary>
    public partial class AddEditPayrollFleetView : System.Windows.Controls.UserControl
    {
        public AddEditPayrollFleetView()
        {
            // Must run first so generated fields reference the loaded elements.
            InitializeComponent();
        }
    }
}
