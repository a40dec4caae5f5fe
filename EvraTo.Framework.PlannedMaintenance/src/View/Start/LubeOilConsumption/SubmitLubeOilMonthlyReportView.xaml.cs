namespace EvraTo.Framework.PlannedMaintenance.View.Start.LubeOilConsumption
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for SubmitLubeOilMonthlyReportView.xaml
    /// </summary>
    public partial class SubmitLubeOilMonthlyReportView : UserControl
    {
        /// <summary>
        /// constructor
        /// </summary>
        public SubmitLubeOilMonthlyReportView()
        {
            // InitializeComponent creates the date pickers and remarks box; code reading them
            // before this call would find null fields.
            this.InitializeComponent();
        }
    }
}
