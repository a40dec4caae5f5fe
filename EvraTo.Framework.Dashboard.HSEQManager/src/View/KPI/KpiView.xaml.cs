#pragma warning disable 1591

namespace EvraTo.Framework.Dashboard.HSEQManager.View.KPI
{
    using System.Windows.Controls;

    using Microsoft.Practices.Prism.Regions;

    /// <summary>
    /// Interaction logic for KpiView.xaml
    /// </summary>
    public partial class KpiView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="KpiView"/> class. 
        /// </summary>
        /// <param name="regionManager">The region manager.</param>
        public KpiView(IRegionManager regionManager)
        {
            // Attached before InitializeComponent so that any region in the markup resolves
            // against this injected manager.
            RegionManager.SetRegionManager(this, regionManager);
            this.InitializeComponent();
        }
    }
}
