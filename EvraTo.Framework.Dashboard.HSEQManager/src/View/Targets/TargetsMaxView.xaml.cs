#pragma warning disable 1591
namespace EvraTo.Framework.Dashboard.HSEQManager.View.Targets
{
    using System.Windows.Controls;

    using Microsoft.Practices.Prism.Regions;

    /// <summary>
    ///     Interaction logic for TargetsMaxView.xaml
    /// </summary>
    public partial class TargetsMaxView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TargetsMaxView"/> class.
        /// </summary>
        /// <param name="regionManager">
        /// The region manager.
        /// </param> 
        public TargetsMaxView(IRegionManager regionManager)
        {
            // Attached before InitializeComponent so that any region declared in this view's
            // markup is registered with the injected manager.
            RegionManager.SetRegionManager(this, regionManager);
            this.InitializeComponent();
        }
    }
}
