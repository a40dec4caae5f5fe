/*
 * Code-behind for a WPF user control, a partial class completed by the XAML-generated half, which
 * supplies InitializeComponent and the named element fields.
 */
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Resource.Controls;
using Label = System.Windows.Controls.Label;

namespace EvraTo.Framework.SalesInvoicing.View.Start.Vessel_Adminstrative_Tools
{
    /// <summary>
    /// Interaction logic for VesselAdminstrativeToolsStartItemView.xaml
    /// </summary>
    public partial class VesselAdminstrativeToolsStartItemView : UserControl
    {
        #region Constructor

        public VesselAdminstrativeToolsStartItemView()
        {
            // Creates the visual content from markup; code that depends on named elements belongs
            // after this call.
            InitializeComponent();
        }

        #endregion
    }
}
