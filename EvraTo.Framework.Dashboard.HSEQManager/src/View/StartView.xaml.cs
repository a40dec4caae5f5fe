/*
 * Code-behind for a start control that attaches the Prism region manager it is given, so regions
 * declared in its XAML can be filled.
 */
using Microsoft.Practices.Prism.Regions;
using System.Windows.Controls;

namespace EvraTo.Framework.Dashboard.HSEQManager.View
{
    /// <summary>
    /// Interaction logic for StartView.xaml
    /// </summary>
    public partial class StartView : UserControl
    {
        public StartView(IRegionManager regionManager)
        {
            // The manager is attached before InitializeComponent runs, so it is already on the
            // control while the XAML content is built.
            RegionManager.SetRegionManager(this, regionManager);
            InitializeComponent();
        }
    }
}
