namespace EvraTo.Framework.Vessel.View.Start.SubViews.Maintainer
{
    /// <summary>
    /// Interaction logic for SetupVesselMaintainerTabView.xaml
    /// </summary>
    public partial class SetupVesselMaintainerTabView
    {
        #region [Constructors] 

        /// <summary>
        /// Initializes a new instance of the <see cref="SetupVesselMaintainerTabView"/> class.
        /// </summary>
        public SetupVesselMaintainerTabView()
        {
            // Loads the XAML and creates StackPanelButtons, ButtonSave and ButtonCancel; those
            // named fields stay null until this call has run.
            this.InitializeComponent();
        }
        #endregion
    }
}
