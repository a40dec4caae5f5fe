/*
 * Code-behind for this tab control; construction only builds its XAML-declared content through
 * InitializeComponent, and there is no other behavior here.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.CrewMaintenance.View.Start.CrewPoolVesselConfiguration
{
    /// <summary>
    /// Interaction logic for CrewPoolVesselConfigurationVesselTabView.xaml
    /// </summary>
    public partial class CrewPoolVesselConfigurationVesselTabView : UserControl
    {
        #region Constructor
        public CrewPoolVesselConfigurationVesselTabView()
        {
            InitializeComponent();
        }
        #endregion
    }
}
