/*
 * Wraps a VesselInventoryLocationDetail as a node in a location tree and lazily fetches the spare
 * parts mapped to that location. The three-argument constructor builds child wrappers from the
 * entity's GroupLocationDetails recursively and hands each one the same selection callback, so
 * selecting any node can report through a single action. Spares are fetched by PltId through the
 * vessel core API under a busy indicator and a fresh cancellation token, and the result is stored
 * as MappedSpares. Cleanup detaches the callback and cleans up the child collection.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Threading.Tasks;
    using GalaSoft.MvvmLight.Command;
    using EvraTo.Contracts.Custom.PlannedMaintenance;
    using EvraTo.Framework.Common.Helpers;
    using EvraTo.Framework.Common.Module.ViewModel.Lookups;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Resource;
    using EvraTo.Framework.Resource.PlannedMaintenance;

    public partial class VesselInventoryLocationDetailViewModel: BaseEntityWrapper<VesselInventoryLocationDetail>
    {
        private Action _onSelectedChanged;
        private SpecialisedObservableCollection<VesselInventoryLocationDetailViewModel> _subGroupLocationDetails;
        private SpecialisedObservableCollection<LocationPartDetail> _mappedSpares;
        private bool _isSelected;

        private RelayCommand _getMappedSparesCommand;
        /// <summary>
        /// Created on first access and reused afterwards, so every binding shares one command
        /// instance.
        /// </summary>
        public RelayCommand GetMappedSparesCommand
        {
            get { return _getMappedSparesCommand ?? (_getMappedSparesCommand = new RelayCommand(GetMappedSpares, CanGetMappedSpares)); }
        }

        public VesselInventoryLocationDetailViewModel(VesselInventoryLocationDetail entity, INavigationContext context, Action onSelectedChanged)
            : this(entity, context)
        {
            _onSelectedChanged = onSelectedChanged;

            // SubGroupLocationDetails stays unset for leaf locations; it is created only when the
            // entity has at least one group detail.
            if (Entity != null && Entity.GroupLocationDetails != null && Entity.GroupLocationDetails.Any())
            {
                SubGroupLocationDetails = new SpecialisedObservableCollection<VesselInventoryLocationDetailViewModel>(NavigationContext);
                // Each child uses this same constructor, so grandchildren are built in turn; the
                // tree depth follows the entity data.
                SubGroupLocationDetails.AddRange(Entity.GroupLocationDetails.Select(x => new VesselInventoryLocationDetailViewModel(x, NavigationContext, _onSelectedChanged)).ToList());
            }
        }

        private async Task GetMappedSparesDetail()
        {
            List<LocationPartDetail> spares = null;

            // Paired with RemoveIsBusy in the finally block, so the busy count is restored even
            // when the call throws.
            AddIsBusy();

            // Releases the previous token before taking a new one, so each fetch runs under its
            // own token.
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();

            try
            {
                spares = await this.VMService.DataService.VesselServiceCoreAPI.GetInventoryByLocationId(PltId, token);
            }
            catch (System.OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // MappedSpares is always replaced with a new collection, empty when nothing came back,
            // so bindings never see a stale list.
            if (spares != null && spares.Any())
            {
                MappedSpares = new SpecialisedObservableCollection<LocationPartDetail>(NavigationContext, spares);
            }
            else
            {
                MappedSpares = new SpecialisedObservableCollection<LocationPartDetail>(NavigationContext);
            }
        }

        public override void Cleanup()
        {
            if (_onSelectedChanged != null)
            {
                _onSelectedChanged = null;
            }

            // Cleans up the child wrappers through the collection before dropping the reference,
            // so nested nodes are released with their parent.
            if (_subGroupLocationDetails != null)
            {
                this._subGroupLocationDetails.Cleanup();
                _subGroupLocationDetails = null;
            }

            base.Cleanup();
        }
    }
}
