namespace EvraTo.Framework.PlannedMaintenance.View.Start.SelectCatalogue
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for SelectCatalogueView.xaml
    /// </summary>
    public partial class SelectCatalogueView : UserControl
    {
        #region CONSTRUCTOR(S)

        /// <summary>
        /// Initializes a new instance of the <see cref="SelectCatalogueView"/> class.
        /// </summary>
        public SelectCatalogueView()
        {
            // Builds the named parts declared in the XAML; the view has no code-behind logic
            // beyond this.
            InitializeComponent();
        }

        #endregion CONSTRUCTOR(S)
    }
}
