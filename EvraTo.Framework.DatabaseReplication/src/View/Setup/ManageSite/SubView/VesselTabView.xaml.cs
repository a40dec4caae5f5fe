/*
 * Code-behind for a WPF user control that only initialises its layout from the XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.DatabaseReplication.View.Setup.ManageSite.SubView
{
    /// <summary>
    /// Interaction logic for VesselTabView.xaml
    /// </summary>
    public partial class VesselTabView : UserControl
    {
        #region Constructor

        public VesselTabView()
        {
            // Generated from the XAML, this call builds the control's element tree.
            InitializeComponent();
        }

        #endregion        
    }
}
