/*
 * WPF user control whose appearance and behavior come entirely from its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.GrossPayroll.View.Start.Payroll
{
    /// <summary>
    /// Interaction logic for AddEditCrewInitialBalanceView.xaml
    /// </summary>
    public partial class AddEditCrewInitialBalanceView : UserControl
    {
        public AddEditCrewInitialBalanceView()
        {
            // Builds the control's visual tree from that markup.
            InitializeComponent();
        }
    }
}
