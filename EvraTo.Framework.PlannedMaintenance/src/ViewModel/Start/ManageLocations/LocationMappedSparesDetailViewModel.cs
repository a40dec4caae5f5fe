/*
 * Detail view model for a VesselInventoryLocationDetailViewModel entity that holds only a vessel
 * id and a visibility flag. Its Refresh completes at once with a null result and its Reset does
 * nothing, so it loads and clears no data of its own.
 */
using System.Threading;
using System.Threading.Tasks;

using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ManageLocations
{
    public class LocationMappedSparesDetailViewModel : BaseDetailsViewModel<VesselInventoryLocationDetailViewModel>
    {
        #region Properties

        private string _vesselId;
        public string VesselId
        {
            get { return _vesselId; }
            set { Set(() => VesselId, ref _vesselId, value); }
        }

        #endregion



        #region Initialisation

        /// <summary>
        /// Visibility is applied after the base constructor has taken the navigation context, so
        /// the caller decides whether the panel starts shown.
        /// </summary>
        public LocationMappedSparesDetailViewModel(INavigationContext context, bool isVisible)
            : base(context)
        {
            IsVisible = isVisible;
        }

        /// <summary>
        /// Design-time constructor: uses a design context and leaves IsVisible and VesselId at
        /// their defaults.
        /// </summary>
        public LocationMappedSparesDetailViewModel()
            : base(NavigationContext.DesignContext())
        {
        }

        #endregion

        #region Refresh/Clean Methods

        /// <summary>
        /// Ignores the entity and token and returns an already completed task, so awaiting a
        /// refresh never waits.
        /// </summary>
        protected override Task Refresh(VesselInventoryLocationDetailViewModel entity, CancellationToken token)
        {
            return Task.FromResult<VesselInventoryLocationDetailViewModel>(null);
        }

        protected override void Reset()
        {
        }

        #endregion
    }
}
