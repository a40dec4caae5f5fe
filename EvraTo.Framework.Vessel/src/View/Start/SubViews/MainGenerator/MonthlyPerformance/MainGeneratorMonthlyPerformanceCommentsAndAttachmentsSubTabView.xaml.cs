namespace EvraTo.Framework.Vessel.View.Start.SubViews.MainGenerator.MonthlyPerformance
{
    /// <summary>
    /// Interaction logic for MainGeneratorMonthlyPerformanceCommentsAndAttachmentsSubTabView.xaml
    /// </summary>
    public partial class MainGeneratorMonthlyPerformanceCommentsAndAttachmentsSubTabView
    {
        #region [Constructors]

        /// <summary>
        /// Initializes a new instance of the <see cref="MainGeneratorMonthlyPerformanceCommentsAndAttachmentsSubTabView"/> class.
        /// </summary>
        public MainGeneratorMonthlyPerformanceCommentsAndAttachmentsSubTabView()
        {
            // The HTML provider and the formatting toolbar bind to RichTextBoxComments by element
            // name, so they only find the editor once this call has loaded the XAML.
            this.InitializeComponent();
        }
        #endregion
    }
}
