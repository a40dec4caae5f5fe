/*
 * Code-behind for the activities view, which attaches the injected Prism region manager to itself
 * before loading the element tree declared in its XAML.
 */
using System.Windows.Controls;
using Microsoft.Practices.Prism.Regions;

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.View.Activities
{
    /// <summary>
    /// Interaction logic for ActivitiesView.xaml
    /// </summary>
    public partial class ActivitiesView: UserControl
    {
        public ActivitiesView(IRegionManager regionManager)
        {
            // The manager is attached before InitializeComponent, so it is already on this control
            // when the regions declared in the markup are created.
            RegionManager.SetRegionManager(this, regionManager);
            this.InitializeComponent();
        }
    }
}
