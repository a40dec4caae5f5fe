using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Security;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model.VesselSharedService;

namespace EvraTo.Framework.Security.ViewModel.AddEditUser
{
    /// <summary>
    /// This is the class that implements all calls use to manage the users fleet, client and vessel 
    /// </summary>
    public class AddEditUserMapFleetCollectionViewModel : SpecialisedObservableCollection<UserFleetDetailViewModel>, IDropTarget
    {
        /// <summary>
        /// Callbacks set by the owner: TransferMapping receives the items just mapped, and
        /// CheckCanUnMap can veto a mapping.
        /// </summary>
        public Action<IEnumerable> TransferMapping;
        public Func<IEnumerable, bool> CheckCanUnMap;
        private FleetType _fleetType;
        private string _userId;

        /// <summary>
        /// Initializes a new instance of the AddEditUserMapFleetCollectionViewModel class.
        /// </summary>
        public AddEditUserMapFleetCollectionViewModel(INavigationContext navigationContext, FleetType fleetType, string userId = null)
            : base(navigationContext)
        {
            _fleetType = fleetType;
            _userId = userId;
            // Starts the load without awaiting it, so the constructor returns before the fleets
            // arrive and rows appear later.
            GetMapFleetData();
        }

        /// <summary>
        /// Initializes a new instance of the AddEditUserMapFleetCollectionViewModel class.
        /// </summary>
        public AddEditUserMapFleetCollectionViewModel(INavigationContext navigationContext)
            : base(navigationContext)
        {
        }

        /// <summary>
        /// Get Map Fleet data
        /// </summary>
        private void GetMapFleetData()
        {
            GetMapFleetDataAsync();
        }

        protected async Task GetMapFleetDataAsync()
        {
            List<UserFleetDetail> fleetList = null;
            AddIsBusy();
            // Releases the previous token so a new load replaces any earlier request's token.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            try
            {
                fleetList = await this.VMService.DataService.VesselServiceCoreAPI.GetAvailableFleets(new GetAvailableFleetsRequest() { UserIdentfier = _userId, FleetType = _fleetType }, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (fleetList != null && fleetList.Any())
            {
                this.AddRange(fleetList.Select(x => new UserFleetDetailViewModel(x, this.NavigationContext)));
            }
        }

        /// <summary>
        /// Maps the selected items.
        /// </summary>
        public void MapSelectedItems(IEnumerable selectedItems)
        {
            // With no CheckCanUnMap callback, mapping is always allowed; otherwise it runs only
            // when the callback returns true.
            if (this.CheckCanUnMap == null || (this.CheckCanUnMap != null && this.CheckCanUnMap(selectedItems)))
            {
                // Items that are not UserFleetDetailViewModel are ignored.
                var userFleetToBeAdded = selectedItems.OfType<UserFleetDetailViewModel>().ToList();
                foreach (var role in userFleetToBeAdded)
                {
                    // Matched by FleetIdentifier, so a fleet already in the list is not added a
                    // second time.
                    var isAlreadyAdded = this.Items.Any(x => x.FleetIdentifier == role.FleetIdentifier);

                    if (!isAlreadyAdded)
                    {
                        role.AddIsDirty();
                        this.Add(role);
                    }
                }

                if (this.TransferMapping != null)
                {
                    // Receives the full selection, including items skipped as duplicates or of
                    // another type.
                    this.TransferMapping(selectedItems);
                }

                // Marks the collection dirty even when every selected item was already present.
                this.AddIsDirty();

                if (this.OnSelectedItemsChanged != null)
                    this.OnSelectedItemsChanged();
            }
        }

        /// <summary>
        /// UnMap
        /// </summary>
        public void UnMapSelectedItems(IEnumerable selectedItems)
        {
            var userFleetToBeRemoved = selectedItems.OfType<UserFleetDetailViewModel>().ToList();
            // Removes the items as given, with no CheckCanUnMap check and no dirty marking.
            RemoveRange(userFleetToBeRemoved);
        }



        /// <summary>
        /// Determines whether the view model can accept the specified drag data.
        /// </summary>
        /// <param name="data">The drag data being dragged over the view model.</param>
        /// <returns>A value indicating whether the view model can accept the data.</returns>
        public bool CanDrop(IEnumerable<IDragData> data)
        {
            // Accepts every drop; filtering happens in MapSelectedItems.
            return true;
        }

        /// <summary>
        /// Drops the specified drag data onto the view model.
        /// </summary>
        /// <param name="data">The drag data being dropped onto the view model.</param>
        public void Drop(IEnumerable<IDragData> data)
        {
            // The dragged data is passed as the selection, so only entries that are
            // UserFleetDetailViewModel instances are mapped.
            this.MapSelectedItems(data);
        }

        /// <summary>
        /// Method to clean up all the resources
        /// </summary>
        public override void Cleanup()
        {
            // Clears the callbacks so the owner's delegates are no longer referenced after
            // cleanup.
            if (TransferMapping != null)
            {
                TransferMapping = null;
            }

            if (CheckCanUnMap != null)
            {
                CheckCanUnMap = null;
            }

            base.Cleanup();
        }
    }
}
