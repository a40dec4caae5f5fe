/*
 * Backs a WPF user control whose layout lives in its paired XAML, adding no behavior beyond
 * loading it.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.View.Payroll
{
    /// <summary>
    /// Interaction logic for AccumulatorHistoryDialogView_MV.xaml
    /// </summary>
    public partial class AccumulatorHistoryDialogView_MV : UserControl
    {
        public AccumulatorHistoryDialogView_MV()
        {
            // Loads the XAML markup; elements named there stay null until this call completes.
            this.InitializeComponent();
        }
    }
}
