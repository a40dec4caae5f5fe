#pragma warning disable 1591

namespace EvraTo.Framework.Dashboard.HSEQManager.View.VesselStatus
{
    using System.Windows.Controls;

    using global::Infragistics.Controls.Charts;

    using Microsoft.Practices.Prism.Regions;

    /// <summary>
    ///     The vessel status view.
    /// </summary>
    public partial class VesselStatusView : UserControl
    {
        #region Constructors and Destructors

        /// <summary>
        ///     The constructor.
        /// </summary>
        /// <param name="regionManager">
        /// The region manager.
        /// </param> 
        public VesselStatusView(IRegionManager regionManager)
        {
            // Set before InitializeComponent so that any regions declared in the markup find this
            // region manager when they are created.
            RegionManager.SetRegionManager(this, regionManager);
            this.InitializeComponent();
        }

        #endregion
    }
}
