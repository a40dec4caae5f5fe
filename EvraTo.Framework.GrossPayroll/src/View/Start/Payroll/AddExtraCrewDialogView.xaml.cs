/*
 * Code-behind for a WPF user control that adds no logic of its own beyond loading its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.GrossPayroll.View.Start.Payroll
{
    /// <summary>
    /// Interaction logic for AddExtraCrewDialogView.xaml
    /// </summary>
    public partial class AddExtraCrewDialogView : UserControl
    {
        public AddExtraCrewDialogView()
        {
            // Without this call the control renders empty.
            InitializeComponent();
        }
    }
}
