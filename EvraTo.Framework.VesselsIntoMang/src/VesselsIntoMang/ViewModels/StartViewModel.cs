using Microsoft.Practices.Prism.PubSubEvents;
using Microsoft.Practices.Prism.Regions;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.VesselsIntoMang.ViewModels.VesselListing;
using VesselPreviewViewModel = EvraTo.Framework.Common.Module.ViewModel.Dashboard.VesselPreviewViewModel;

namespace EvraTo.Framework.VesselsIntoMang.ViewModels
{
    /// <summary>
    /// Navigation entry for the module: the vessel previews as its side list, the vessel listing as
    /// its detail, and the vessel tree and lookup whose choice the listing shows.
    /// </summary>
    public class StartViewModel : ListDetailViewModel<VesselPreviewViewModel>
    {
        /// <summary>
        /// The region manager and event aggregator are taken but not used here.
        /// </summary>
        public StartViewModel(IRegionManager regionManager, IEventAggregator eventAggregator)
            : base("Vessels Into Managment", "Vessels Into Managment", new ResourceIcon("VesselGeometry"))
        {
        }

        /// <summary>
        /// Gets the vessel tree and lookup; a vessel or group picked there refreshes the detail.
        /// </summary>
        public VesselListingSideViewModel VesselListingSide { get; private set; }

        protected override INavigationChildCollection CreateSideList()
        {
            VesselListingSide = new VesselListingSideViewModel(NavigationContext, item => Detail?.Refresh(item));
            VesselListingSide.VesselFilter.Initialise();
            return new StartItemsViewModel(NavigationContext);
        }

        protected override INavigationChild CreateDetail()
        {
            return new VesselListingDetailViewModel(NavigationContext, null);
        }

        public override void Cleanup()
        {
            if (VesselListingSide != null)
            {
                VesselListingSide.Cleanup();
                VesselListingSide = null;
            }

            base.Cleanup();
        }
    }
}
