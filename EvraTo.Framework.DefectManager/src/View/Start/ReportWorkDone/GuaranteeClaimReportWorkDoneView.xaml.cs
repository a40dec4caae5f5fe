/*
 * Code-behind for a view with no logic of its own; its constructor only loads the markup-defined
 * components.
 */
namespace EvraTo.Framework.DefectManager.View.Start.ReportWorkDone
{
    /// <summary>
    /// Interaction logic for GuaranteeClaimReportWorkDoneView.xaml
    /// </summary>
    public partial class GuaranteeClaimReportWorkDoneView
    {
        public GuaranteeClaimReportWorkDoneView()
        {
            InitializeComponent();
        }
    }
}
