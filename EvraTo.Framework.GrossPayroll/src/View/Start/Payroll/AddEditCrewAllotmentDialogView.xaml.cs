/*
 * WPF user control whose code only constructs it; everything it shows comes from its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.GrossPayroll.View.Start.Payroll
{
    /// <summary>
    /// Interaction logic for AddEditCrewAllotmentDialogView.xaml
    /// </summary>
    public partial class AddEditCrewAllotmentDialogView : UserControl
    {
        public AddEditCrewAllotmentDialogView()
        {
            // Loads the XAML layout and assigns fields for named elements.
            InitializeComponent();
        }
    }
}
