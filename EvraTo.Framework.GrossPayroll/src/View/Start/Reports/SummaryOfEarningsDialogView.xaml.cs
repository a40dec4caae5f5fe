/*
 * WPF user control with no logic beyond construction; its content is declared in XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.GrossPayroll.View.Start.Reports
{
    /// <summary>
    /// Interaction logic for SummaryOfEarningsDialogView.xaml
    /// </summary>
    public partial class SummaryOfEarningsDialogView : UserControl
    {
        public SummaryOfEarningsDialogView()
        {
            // Loads the markup, so named elements exist only after this call.
            InitializeComponent();
        }
    }
}
