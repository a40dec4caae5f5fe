namespace EvraTo.Framework.Vessel.View.Start.SubViews.MainGenerator.MonthlyPerformance
{
    /// <summary>
    /// Interaction logic for MainGeneratorMonthlyPerformanceAnalysisTabView.xaml
    /// </summary>
    public partial class MainGeneratorMonthlyPerformanceAnalysisTabView
    {
        #region [Constructors] 

        /// <summary>
        /// Initializes a new instance of the <see cref="MainGeneratorMonthlyPerformanceAnalysisTabView"/> class.
        /// </summary>
        public MainGeneratorMonthlyPerformanceAnalysisTabView()
        {
            // Builds the detail labels, both charts and their positive and negative bar series and
            // axes; any code that sets them must run after this call.
            this.InitializeComponent();
        }
        #endregion
    }
}
