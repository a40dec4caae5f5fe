/*
 * Code-behind for a control that attaches the Prism region manager it receives, so that regions
 * declared in its XAML can be populated.
 */
using Microsoft.Practices.Prism.Regions;
using System.Windows.Controls;

namespace EvraTo.Framework.Dashboard.HSEQManager.View.WorkAndRestHours
{
    /// <summary>
    /// Interaction logic for WorkAndRestHoursView.xaml
    /// </summary>
    public partial class WorkAndRestHoursView : UserControl
    {
        public WorkAndRestHoursView(IRegionManager regionManager)
        {
            // Attaching the manager before InitializeComponent makes it available while the XAML
            // content is built.
            RegionManager.SetRegionManager(this, regionManager);
            InitializeComponent();
        }
    }
}
