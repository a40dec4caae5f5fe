/*
 * Backs a paged, scrollable list of the vessels already mapped to one technical fleet, and also
 * serves as a drop target. SetFleetId must be called before pages load, because GetItems queries
 * the vessel service by that id alone. Dropped or mapped vessels are added when their management
 * id is not already listed, and then the owner is notified through TransferItemsAction and
 * OnSelectedItemsChange, which Cleanup clears.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Security.ViewModel.Fleet.TechnicalFleetAddEdit
{
    public class MappedTechnicalFleetVesselCollectionViewModel : BaseScrollCollection<ScrollableManagementVesselDetailViewModel>, IDropTarget
    {

        #region Constructor

        public MappedTechnicalFleetVesselCollectionViewModel(INavigationContext navigationContext) : base(
            navigationContext, false)
        {
            AutoPage = true;
        }



        #endregion Constructor

        #region Public Methods

        /// <summary>
        /// Un Map Items
        /// </summary>
        /// <param name="selectedItems"></param>
        public void UnMapselectedItems(IEnumerable selectedItems)
        {
            // Non-vessel items are ignored. The copy is taken before removal, so selectedItems is
            // not enumerated while items are being removed.
            var listToRemove = selectedItems.OfType<ScrollableManagementVesselDetailViewModel>().ToList();
            RemoveRange(listToRemove);

        }

        /// <summary>
        /// Without a non-blank fleet id, GetItems makes no call and returns an empty page.
        /// </summary>
        private string _fleetId;

        public void SetFleetId(string fleetId)
        {
            _fleetId = fleetId;
        }
        /// <summary>
        /// Receives the original selection, duplicates included, after the new vessels have been
        /// added.
        /// </summary>
        public Action<IEnumerable> TransferItemsAction;

        public System.Action OnSelectedItemsChange;

        /// <summary>
        /// Map items
        /// </summary>
        /// <param name="selectedItems"></param>
        public void MapItems(IEnumerable selectedItems)
        {
            List<ScrollableManagementVesselDetailViewModel> vessels =
                selectedItems.OfType<ScrollableManagementVesselDetailViewModel>().ToList();
            foreach (var item in vessels)
            {
                // Matching is by VesselManagementId, so a vessel dropped twice is added and
                // flagged only once.
                var alreadyExists = Items.Any(x => x.Entity.VesselManagementId == item.Entity.VesselManagementId);
                if (!alreadyExists)
                {
                    item.AddIsDirty();
                    Add(item);
                }
            }

            if (TransferItemsAction != null)
            {
                TransferItemsAction(selectedItems);
            }

            // Flags the collection even if nothing new was added.
            AddIsDirty();
            if (OnSelectedItemsChange != null)
            {
                OnSelectedItemsChange();
            }
        }

        #endregion Public Methods

        #region IDropTarget

        /// <summary>
        /// Can drop
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public bool CanDrop(IEnumerable<IDragData> data)
        {
            // Accepts every drop; filtering by type happens in MapItems.
            return true;
        }

        /// <summary>
        /// Drops items
        /// </summary>
        /// <param name="data"></param>
        public void Drop(IEnumerable<IDragData> data)
        {
            MapItems(data);
        }

        #endregion

        #region Scrolling Methods

        protected override async Task<ScrollResult<List<ScrollableManagementVesselDetailViewModel>>> GetItems(
            PagedRequest pageRequest, CancellationToken token)
        {
            if (!string.IsNullOrWhiteSpace(_fleetId))
            {
                PagedResponse<List<ManagementVesselDetail>> searchResponse = null;
                // A cancellation leaves searchResponse null, so the method returns the empty
                // result instead of throwing.
                try
                {
                    searchResponse = await VMService.DataService.VesselServiceCoreAPI.GetMappedVesselsForTechFleet(new CorePagedRequest<string>(pageRequest, _fleetId), token);

                }
                catch (OperationCanceledException)
                {

                }

                // If the response or its result is missing or empty, the method returns
                // EmptyResult. Otherwise each ManagementVesselDetail becomes a
                // ManagementVesselDetailViewModel inside a scroll item, and the response's page
                // counts are kept.
                if (searchResponse != null && searchResponse.Result != null && searchResponse.Result.Any())
                {
                    return new ScrollResult<List<ScrollableManagementVesselDetailViewModel>>(
                            searchResponse.Result.Select(x => new ScrollableManagementVesselDetailViewModel(
                                new ManagementVesselDetailViewModel(x, NavigationContext), NavigationContext)).ToList(),
                            searchResponse.TotalPages, searchResponse.TotalRecords, searchResponse.PageSize,
                            searchResponse.PageNumber
                        );
                }
            }

            return ScrollResult<List<ScrollableManagementVesselDetailViewModel>>.EmptyResult();
        }
        public override void SelectedItemsChanged(System.Collections.ObjectModel.ObservableCollection<ScrollableManagementVesselDetailViewModel> selectedItems)
        {
            // The owner is notified before the base handles the new selection.
            if (OnSelectedItemsChange != null)
            {
                OnSelectedItemsChange();
            }
            base.SelectedItemsChanged(selectedItems);
        }

        public override void Cleanup()
        {
            // Drops the owner's delegates so they are not invoked or held after cleanup.
            TransferItemsAction = null;
            OnSelectedItemsChange = null;
            base.Cleanup();
        }

        #endregion Scrolling Methods
    }


}
