/*
 * Code-behind for the vessel status map view; it only loads the content declared in its XAML.
 */
using System.Windows.Controls;
using Infragistics.Controls.Gauges;
using Infragistics.Controls.Maps;
using Infragistics.Controls;
using Telerik.Windows.Controls.Map;
using System.Windows;
using Microsoft.Practices.Prism.Regions;

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.View.VesselStatus
{
    /// <summary>
    /// Interaction logic for VesselStatusMapView.xaml
    /// </summary>
    public partial class VesselStatusMapView
    {
        #region Constructor

        public VesselStatusMapView()
        {
            // InitializeComponent builds the controls declared in the matching XAML markup.
            InitializeComponent();
        }
        #endregion Constructor
    }
}
