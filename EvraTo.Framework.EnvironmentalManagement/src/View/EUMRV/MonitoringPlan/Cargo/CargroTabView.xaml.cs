/*
 * Code-behind for a WPF tab view user control; its constructor only loads the layout declared in
 * XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.EUMRV.MonitoringPlan.Cargo
{
    /// <summary>
    /// Interaction logic for CargroTabView.xaml
    /// </summary>
    public partial class CargroTabView : UserControl
    {
        public CargroTabView()
        {
            InitializeComponent();
        }
    }
}
