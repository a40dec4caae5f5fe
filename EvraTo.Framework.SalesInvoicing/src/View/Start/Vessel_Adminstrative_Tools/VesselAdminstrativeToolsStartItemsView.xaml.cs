/*
 * WPF user control code-behind that only loads its XAML layout; the Label alias makes that name
 * refer to the WPF control in this file.
 */
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Resource.Controls;
using Label = System.Windows.Controls.Label;

namespace EvraTo.Framework.SalesInvoicing.View.Start.Vessel_Adminstrative_Tools
{
    /// <summary>
    /// Interaction logic for VesselAdminstrativeToolsStartItemsView.xaml
    /// </summary>
    public partial class VesselAdminstrativeToolsStartItemsView : UserControl
    {
        #region Constructor

        public VesselAdminstrativeToolsStartItemsView()
        {
            // Runs once per instance, so each new control gets its own element tree built from the
            // XAML.
            InitializeComponent();
        }

        #endregion
    }
}
