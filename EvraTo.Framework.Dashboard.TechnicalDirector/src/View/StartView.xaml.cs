/*
 * Code-behind for the dashboard start view. It attaches the injected region manager to itself,
 * which lets regions declared in its XAML register with that manager.
 */
using Microsoft.Practices.Prism.Regions;
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Dashboard.TechnicalDirector.View
{
    /// <summary>
    /// Interaction logic for StartView.xaml
    /// </summary>
    public partial class StartView : UserControl
    {
        public StartView(IRegionManager regionManager)
        {
            // This is set before InitializeComponent, so the manager is already attached when the
            // XAML's regions are created.
            RegionManager.SetRegionManager(this, regionManager);
            InitializeComponent();
        }
    }
}
