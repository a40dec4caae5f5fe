/*
 * Code-behind for a WPF user control with no logic of its own: the constructor loads the XAML, and
 * the Label alias resolves that name to the WPF control.
 */
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Resource.Controls;
using Label = System.Windows.Controls.Label;

namespace EvraTo.Framework.SalesInvoicing.View.Start.Vessel_Adminstrative_Tools
{
    /// <summary>
    /// Interaction logic for VesselAdminstrativeToolsNavigationView.xaml
    /// </summary>
    public partial class VesselAdminstrativeToolsNavigationView : UserControl
    {
        #region Constructor

        public VesselAdminstrativeToolsNavigationView()
        {
            // Parses the XAML and attaches its elements to this control; removing it leaves an
            // empty control.
            InitializeComponent();
        }

        #endregion
    }
}
