/*
 * WPF user control whose content is defined wholly in its XAML markup, with no behaviour added
 * here.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.GrossPayroll.View.Start.Payroll
{
    /// <summary>
    /// Interaction logic for AccumulatorHistoryDialogView.xaml
    /// </summary>
    public partial class AccumulatorHistoryDialogView : UserControl
    {
        public AccumulatorHistoryDialogView()
        {
            // Loads the XAML layout; elements named in it stay unset until this runs.
            InitializeComponent();
        }
    }
}
