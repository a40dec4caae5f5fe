/*
 * WPF user control whose content is declared entirely in XAML; the code only constructs it.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.GrossPayroll.View.Start.Reports
{
    /// <summary>
    /// Interaction logic for SummaryOfEarningsDrillDownStartView.xaml
    /// </summary>
    public partial class SummaryOfEarningsDrillDownStartView : UserControl
    {
        public SummaryOfEarningsDrillDownStartView()
        {
            // Builds the control's visual tree from XAML; named elements are unset before this
            // call.
            InitializeComponent();
        }
    }
}
