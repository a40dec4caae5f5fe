namespace EvraTo.Framework.Vessel.View.Start.SubViews.AddVessel.AddVesselSubViews
{
    using System.Windows.Controls;

    /// <summary>
    /// Add vessel details view.
    /// </summary>
    public partial class AddVesselDetailsView : UserControl
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="AddVesselDetailsView"/> class.
        /// </summary>
        public AddVesselDetailsView()
        {
            // Loads the XAML, including the four-field built group and the duplicate vessel grid.
            // The named lookup controls are null before this call.
            this.InitializeComponent();
        }

        #endregion
    }
}
