/*
 * WPF user control whose constructor only loads the layout declared in its XAML, adding no logic.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.EUMRV.VesselDetails
{
    public partial class MonitoringMethodTabView : UserControl
    {
        public MonitoringMethodTabView()
        {
            InitializeComponent();               
        }       
    }
}
