/*
 * Shows the selected vessel's name, type, port list and image for the listing's side panel. The
 * base class calls Refresh with the chosen vessel and Reset to clear it. Refresh swaps in a fresh
 * port collection and starts the image load, and Reset and Cleanup release the port collection
 * before dropping it.
 */
#region Using Directives

using System;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Vessel.ViewModels.Start.VesselListing.Data;

#endregion

namespace EvraTo.Framework.Vessel.ViewModels.Start.VesselListing
{
	public class VesselListingPositionDetailViewModel : BaseDetailsViewModel<SearchVessel>
    {
        private string _vesselName;
        private string _vesselType;
        private BaseImageViewModel _vesselImage;
        private VesselPortCollection _vesselListingPorts;

        #region Properties
        public string VesselName
        {
            get { return _vesselName; }
            set { base.Set(() => VesselName, ref _vesselName, value); }
        }

        public string VesselType
        {
            get { return _vesselType; }
            set { base.Set(() => VesselType, ref _vesselType, value); }
        }

        public BaseImageViewModel VesselImage
        {
            get { return _vesselImage; }
            set { base.Set(() => VesselImage, ref _vesselImage, value); }
        }

        public VesselPortCollection VesselListingPorts
        {
            get { return _vesselListingPorts; }
            set { base.Set(() => VesselListingPorts, ref _vesselListingPorts, value); }
        }
        #endregion

		/// <summary>
		/// Starts with the visibility the owning listing view model passes in, so the panel opens
		/// in the state it had before.
		/// </summary>
		public VesselListingPositionDetailViewModel(INavigationContext context, bool isDetailVisible)
			: base(context)
        {
            this.IsVisible = isDetailVisible;
        }

		/// <summary>
		/// Parameterless constructor for the designer. It fills sample name, type and ports only
		/// when IsInDesignMode is true.
		/// </summary>
		public VesselListingPositionDetailViewModel()
            : base(NavigationContext.DesignContext())
        {
            if (this.IsInDesignMode)
            {
                VesselName = "ENDEAVOR";
                VesselType = "Cement Carrier";
                VesselListingPorts = new VesselPortCollection(NavigationContext.DesignContext(), "GLAS00016538");
            } 
        }

        protected override async Task Refresh(SearchVessel entity, CancellationToken token)
        {
            // A null vessel leaves the shown values unchanged.
            if (entity != null)
            {
                VesselName = entity.VesselName;
                VesselType = entity.Type;
                VesselListingPorts = new VesselPortCollection(this.NavigationContext, entity.VesselId);
                // The image is requested by IMO with the refresh's cancellation token, and that
                // task is passed on wrapped by WithCatchCancellation.
                VesselImage = new BaseImageViewModel(this.NavigationContext, VMService.VesselInfoService.GetVesseImage(entity.IMO,token).WithCatchCancellation());
            }
        }

        protected override void Reset()
        {
            if (VesselListingPorts != null)
            {
                // The ports' items are cleaned up first, then the list is emptied and the
                // collection itself is cleaned up before the reference is dropped.
                VesselListingPorts.CleanupItems();
                VesselListingPorts.Clear();
                VesselListingPorts.Cleanup();
                VesselListingPorts = null;
            }
            if (VesselImage != null)
            {
                VesselImage = null;
            }
            
            // Name and type become empty strings rather than null.
            VesselName = "";
            VesselType = "";
        }

        public override void Cleanup()
        {
            if (VesselImage != null)
            {
                VesselImage = null;
            }
            
            if (VesselListingPorts != null)
            {
                VesselListingPorts.CleanupItems();
                VesselListingPorts.Clear();
                VesselListingPorts.Cleanup();
                VesselListingPorts = null;
            }
            base.Cleanup();
        }
    }
}
