namespace EvraTo.Framework.Vessel.View.Start.SubViews.Performance
{
    #region NameSpaces


    using EvraTo.Framework.Resource;

    #endregion

    /// <summary>
    /// Interaction logic for PerformanceReportView.xaml
    /// </summary>
    public partial class PerformanceReportView
    {
        #region Constructors/Destructor

        /// <summary>
        /// Initializes a new instance of the <see cref="PerformanceReportView"/> class.
        /// </summary>
        public PerformanceReportView()
        {
            // The base type is declared only in the XAML root. Named elements from the markup are
            // null until InitializeComponent has run.
            this.InitializeComponent();
         
        }

        #endregion
    }
}
