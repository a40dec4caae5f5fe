namespace EvraTo.Framework.PlannedMaintenance.View.Start.AwaitingGroupTechnicalApproval
{
    /// <summary>
    /// Interaction logic for EPRJobDescriptionTabView.xaml
    /// </summary>
    public partial class EPRJobDescriptionTabView
    {
        #region Constructor        
        /// <summary>
        /// Public Constructor
        /// </summary>
        public EPRJobDescriptionTabView()
        {
            // Builds the named elements declared in the XAML, including both HtmlDataProviders, so
            // this must run before any code reads or binds either rich text box.
            InitializeComponent();
        }

        #endregion
    }
}
