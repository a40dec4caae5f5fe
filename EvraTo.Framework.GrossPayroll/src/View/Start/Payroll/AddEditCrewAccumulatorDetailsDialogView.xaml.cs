/*
 * WPF user control that adds no code of its own; its layout and content live in its XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.GrossPayroll.View.Start.Payroll
{
    /// <summary>
    /// Interaction logic for AddEditCrewAccumulatorDetailsDialogView.xaml
    /// </summary>
    public partial class AddEditCrewAccumulatorDetailsDialogView : UserControl
    {
        public AddEditCrewAccumulatorDetailsDialogView()
        {
            // Builds the visual tree from the XAML, so it must run before any named element is
            // used.
            InitializeComponent();
        }
    }
}
