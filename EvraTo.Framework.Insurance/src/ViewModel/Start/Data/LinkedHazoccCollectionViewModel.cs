/*
 * Loads the Hazocc records linked to a vessel record, wraps each in an item view model and always
 * appends an add placeholder. SetParameters must supply the request, vessel name and date range
 * before a refresh, and the dates are copied onto every item. Each item's OnDeleted callback
 * routes back here to delete the link on the server and, on success, show a message and reload the
 * list. OnRefreshComplete is invoked at the end of every refresh.
 */
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using System.Threading;
using System;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.VesselSharedService;

namespace EvraTo.Framework.Insurance.ViewModel.Start.Data
{
    public class LinkedHazoccCollectionViewModel : BaseEntityCollection<HazoccLinkResponseViewModel>
    {
        #region Indie properties
        public Action OnRefreshComplete;
        #endregion Indie properties

        #region Private field
        private LinkedHazoccListRequest _request;
        private string _vesselName;

        /// <summary>
        /// Both stay null until SetParameters runs; until then items receive default(DateTime) as
        /// their start and end dates.
        /// </summary>
        private DateTime? _fromDate = null;
        private DateTime? _toDate = null;
        #endregion Private field

        #region constructor
        public LinkedHazoccCollectionViewModel(INavigationContext context)
          : base(context)
        {

        }
        #endregion constructor

        #region Private methods

        protected override async Task Refresh(CancellationToken token)
        {
            AddIsBusy();

            System.Collections.Generic.List<HazoccLinkResponse> hazoccs = null;
            try
            {
                // Nothing is fetched without a request carrying a non-blank VesselId, but the add
                // placeholder is still appended.
                if (_request != null && !string.IsNullOrWhiteSpace(_request.VesselId))
                {
                    hazoccs = await VMService.DataService.VesselHazoccService.GetLinkedHazoccListing(_request, token);
                }
            }
            catch (OperationCanceledException)
            {
                // Swallow this exception.  It will be thrown when the prior requests are cancelled...
            }
            finally
            {
                RemoveIsBusy();
            }

            if (hazoccs != null && hazoccs.Any())
            {
                // Each item gets ExecuteDeleteAsync as its delete callback, so a delete raised by
                // an item runs in this collection.
                AddRange(hazoccs.Select((hazocc) => new HazoccLinkResponseViewModel(hazocc, NavigationContext, false) { OnDeleted = ExecuteDeleteAsync, StartDate = _fromDate ?? default(DateTime), EndDate = _toDate ?? default(DateTime) }));
            }

            InsertAddButton();

            RaiseOnRefreshComplete();
        }

        private void ExecuteDeleteAsync(HazoccLinkResponseViewModel selectedItem)
        {
#pragma warning disable 4014
            DelteAsync(selectedItem);
#pragma warning restore 4014
        }

        /// <summary>
        /// Delete responsible for locking, popping up, response and refreshing.
        /// </summary>
        /// <param name="selectedItem"></param>
        /// <returns></returns>
        private async Task DelteAsync(HazoccLinkResponseViewModel selectedItem)
        {
            UpdateResponse<bool> response = null;

            if (selectedItem != null)
            {
                AddIsBusy();
                try
                {
                    // Identifies the link by the item's vessel id, VmaId and VlkId, and uses the
                    // collection's current cancellation token.
                    response = await VMService.DataService.VesselServiceCoreAPI.DeleteVesModuleAssociationLink(new DeleteVesModuleAssociationLinkRequest() { VesId = selectedItem.VesselId, VmaId = selectedItem.VmaId, VlkId = selectedItem.VlkId }, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                {
                    // Swallow this exception.  It will be thrown when the prior requests are cancelled...
                }
                finally
                {
                    RemoveIsBusy();
                }
                // A null response means the call was cancelled, and a false result that the link
                // was not deleted, so neither the success message nor the reload happens.
                if (response != null && response.Result)
                {

                    VMService.DialogService.AlertOnUI(Common.Model.MessageType.Success, "Report unlinked successfully.");

                    // Reloads the listing only after a confirmed delete.
                    Refresh();
                }
            }
        }

        private void InsertAddButton()
        {
            // Added with no permission check; the vessel id is null when no request has been set.
            Add(new HazoccLinkResponseViewModel(new HazoccLinkResponse()
            {
                VesselId = _request?.VesselId,
                VesselName = _vesselName
            }, NavigationContext) { IsAddButton = true });
        }
        #endregion Private methods

        #region Raise events
        private void RaiseOnRefreshComplete()
        {
            if (OnRefreshComplete != null)
            {
                OnRefreshComplete();
            }
        }

        #endregion Raise events

        #region Parameter settings



        /// <summary>
        /// Only stores the values, so a refresh is needed for them to take effect, and items
        /// created earlier keep their old dates.
        /// </summary>
        public void SetParameters(LinkedHazoccListRequest request, string vesselName, DateTime from, DateTime to)
        {
            _fromDate = from;
            _toDate = to;
            _request = request;

            _vesselName = vesselName;

        }

        public override void Cleanup()
        {
            OnRefreshComplete = null;
            _request = null;
            base.Cleanup();
        }
        #endregion Parameter sets

    }
}
