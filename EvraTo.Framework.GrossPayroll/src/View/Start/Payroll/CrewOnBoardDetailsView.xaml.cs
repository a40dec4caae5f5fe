/*
 * Code-behind for a WPF user control that adds no behaviour beyond loading its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using EvraTo.Framework.GrossPayroll.ViewModel.Start.Payroll;

namespace EvraTo.Framework.GrossPayroll.View.Start.Payroll
{
    /// <summary>
    /// Interaction logic for CrewOnBoardDetailsView.xaml
    /// </summary>
    public partial class CrewOnBoardDetailsView : UserControl
    {
        public CrewOnBoardDetailsView()
        {
            // Builds the control from its XAML, and named elements stay null until this call runs.
            InitializeComponent();
        }
    }
}
