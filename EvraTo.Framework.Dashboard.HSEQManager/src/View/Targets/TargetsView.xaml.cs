/*
 * Code-behind for a view that receives a Prism region manager through its constructor and attaches
 * it to itself before loading the XAML.
 */
using Microsoft.Practices.Prism.Regions;
using System.Windows.Controls;

namespace EvraTo.Framework.Dashboard.HSEQManager.View.Targets
{
    /// <summary>
    /// Interaction logic for TargetsView.xaml
    /// </summary>
    public partial class TargetsView : UserControl
    {
        public TargetsView(IRegionManager regionManager)
        {
           RegionManager.SetRegionManager(this, regionManager);
            InitializeComponent();
        }
    }
}
