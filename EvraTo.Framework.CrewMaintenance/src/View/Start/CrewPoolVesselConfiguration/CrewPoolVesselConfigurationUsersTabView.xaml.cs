/*
 * Code-behind whose constructor only loads the control's XAML-defined content through
 * InitializeComponent, and which holds no state or logic of its own.
 */
using System.Windows;
using System.Windows.Controls;



namespace EvraTo.Framework.CrewMaintenance.View.Start.CrewPoolVesselConfiguration
{
    /// <summary>
    /// Interaction logic for CrewPoolVesselConfigurationUsersTabView.xaml
    /// </summary>
    public partial class CrewPoolVesselConfigurationUsersTabView : UserControl
    {
        #region Constructor
        public CrewPoolVesselConfigurationUsersTabView()
        {
            InitializeComponent();
        }
        #endregion
    }
}
