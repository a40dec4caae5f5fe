/*
 * WPF code-behind for a user control whose constructor only loads its XAML layout, with no fields,
 * event handlers or other logic, so any content or behaviour must come from the markup or its
 * bindings.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Resource.APIHelper;
using EvraTo.Framework.Resource.APIHelper.GenericApi;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Resource.Utils;

namespace EvraTo.Framework.Common.Module.View.VesselOperationalIndex
{
    /// <summary>
    /// Interaction logic for VesselOperationalIndexDetailView.xaml
    /// </summary>
    public partial class VesselOperationalIndexDetailView : UserControl
    {
        public VesselOperationalIndexDetailView()
        {
            // Builds the element tree from the markup; removing this call would leave the control
            // empty.
            InitializeComponent();
        }
    }
}
