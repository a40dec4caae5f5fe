namespace EvraTo.Framework.Vessel.View.Start.SubViews.Maintainer
{
    /// <summary>
    /// Interaction logic for SetupVesselMaintainerView.xaml
    /// </summary>
    public partial class SetupVesselMaintainerView
    {
        #region [Constructors] 

        /// <summary>
        /// Initializes a new instance of the <see cref="SetupVesselMaintainerView"/> class.
        /// </summary>
        public SetupVesselMaintainerView()
        {
            // Creates ContentControlVesselHeaderDetail and VTabControl from the XAML, so the
            // header and tabs can only be filled after this line.
            this.InitializeComponent();
        }
        #endregion
    }
}
