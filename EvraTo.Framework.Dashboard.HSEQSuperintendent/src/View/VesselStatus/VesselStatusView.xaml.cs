/*
 * Code-behind for the vessel status view, which attaches the injected Prism region manager to
 * itself before loading its XAML.
 */
using System.Windows.Controls;
using Microsoft.Practices.Prism.Regions;
using Infragistics.Controls.Gauges;
using Infragistics.Controls.Maps;
using Infragistics.Controls;
using Telerik.Windows.Controls.Map;
using System.Windows;

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.View.VesselStatus
{
    /// <summary>
    /// Interaction logic for VesselStatusView.xaml
    /// </summary>
    public partial class VesselStatusView : UserControl
    {
        #region Constructor

        public VesselStatusView(IRegionManager regionManager)
        {
            // Setting the region manager first means regions declared in the XAML can find it as
            // they are created.
            RegionManager.SetRegionManager(this, regionManager);

            InitializeComponent();
        }
        #endregion Constructor
    }
}
