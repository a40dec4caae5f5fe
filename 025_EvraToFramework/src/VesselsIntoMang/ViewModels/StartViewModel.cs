using Microsoft.Practices.Prism.PubSubEvents;
using Microsoft.Practices.Prism.Regions;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.VesselsIntoMang.ViewModels
{
    /// <summary>
    /// Navigation entry for the module; it supplies the title, tooltip text and icon to the base.
    /// </summary>
    public class StartViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// The region manager and event aggregator are taken but not used here.
        /// </summary>
        public StartViewModel(IRegionManager regionManager, IEventAggregator eventAggregator)
            : base("Vessels Into Managment", "Vessels Into Managment", new ResourceIcon("VesselGeometry"))
        {
        }

        public override void Cleanup()
        {
            base.Cleanup();
        }
    }
}
