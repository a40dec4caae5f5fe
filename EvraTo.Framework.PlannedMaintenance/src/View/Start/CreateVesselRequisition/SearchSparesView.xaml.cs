namespace EvraTo.Framework.PlannedMaintenance.View.Start.CreateVesselRequisition
{
    /// <summary>
    /// Interaction logic for SearchSparesView.xaml
    /// </summary>
    public partial class SearchSparesView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SearchSparesView"/> class.
        /// </summary>
        public SearchSparesView()
        {
            // InitializeComponent builds the controls from the XAML and assigns the named fields,
            // so named elements such as GridViewSpareList are null until it has run.
            this.InitializeComponent();
        }
    }
}
