namespace EvraTo.Framework.Vessel.View.Start.SubViews.AddVessel.AddVesselSubViews
{
    using System.Windows.Controls;

    /// <summary>
    /// Add management details view.
    /// </summary>
    public partial class AddManagementDetailsView : UserControl
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="AddManagementDetailsView"/> class.
        /// </summary>
        public AddManagementDetailsView()
        {
            // Loads the XAML. The service and responsibility grids, the management type box and
            // the three date pickers exist only once this call has run.
            this.InitializeComponent();
        }

        #endregion
    }
}
