/*
 * WPF user control whose constructor loads its XAML and runs no further code; the class adds no
 * fields, handlers or methods.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using EvraTo.Framework.Resource.Controls;
using Telerik.Windows.Controls.Map;
using EvraTo.Framework.Resource;
using System.Windows.Threading;
using EvraTo.Framework.Dashboard.TechnicalManager.ViewModel;
using Telerik.Windows.Controls.Map.Extensibility;
using Telerik.Windows.Controls.DataVisualization.Map;
using Telerik.Windows.Controls.ScheduleView;
using Telerik.Windows.Media.Imaging;

namespace EvraTo.Framework.Dashboard.TechnicalManager.View.VesselStatus
{
    public partial class VesselStatusView : UserControl
    {
        public VesselStatusView()
        {
            // Constructs and connects the XAML-declared elements; any logic added to this
            // constructor belongs after this call so the named elements exist.
            InitializeComponent();

        }
    }
}
