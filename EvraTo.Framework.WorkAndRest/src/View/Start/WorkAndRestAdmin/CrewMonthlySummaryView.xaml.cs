namespace EvraTo.Framework.WorkAndRest.View.Start.WorkAndRestAdmin
{
    /// <summary>
    /// Interaction logic for CrewMonthlySummaryView.xaml
    /// </summary>
    public partial class CrewMonthlySummaryView
    {
        /// <summary>
        /// Named elements like DatePickerToDate and LookupControlRank exist only after
        /// InitializeComponent, so touch them afterwards.
        /// </summary>
        public CrewMonthlySummaryView()
        {
            InitializeComponent();
        }
    }
}
