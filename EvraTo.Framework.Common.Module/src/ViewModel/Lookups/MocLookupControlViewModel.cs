/*
 * Drives a management-of-change lookup control for one vessel. Typed text, together with the
 * vessel id and an optional status filter, goes to the vessel core service as a paged request, and
 * each result is wrapped as a scroll item. Lookup opens the full MOC lookup view with the same
 * vessel and statuses. The constructor listens on the default messenger under the MocLookupToken
 * token, so a selection message sent there is handled by SelectedItemChanged. Cleanup must run to
 * remove that registration and to clear the OnSelectedItemChange callback.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.DataServices.Shared;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.DefectManager;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;


namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public partial class MocLookupControlViewModel : BaseLookupViewModel<BaseScrollItem<ManagementOfChangeLookup>>
    {
        #region Variable

        private string _vesselId;
        private List<string> _statusIds;

        private string _mocNo;

        public string MocNo
        {
            get => _mocNo;
        }
        public Action OnSelectedItemChange;

        #endregion
        public MocLookupControlViewModel(INavigationContext context, string vesselId, Action<BaseScrollItem<ManagementOfChangeLookup>> selectionAction, List<string> statusIds = null) : base(context, selectionAction)
        {
            // Turns the lookup button on; whether Lookup actually navigates still depends on
            // CanLookup.
            AllowLookup = true;
            _vesselId = vesselId;
            // A null status list is passed through unchanged to both the search request and the
            // navigation parameter.
            _statusIds = statusIds;
            // The registration is keyed by this instance and the token; Cleanup must unregister
            // with the same token and handler, or the messenger keeps delivering to this view
            // model.
            Messenger.Default.Register<SelectionMessage<BaseScrollItem<ManagementOfChangeLookup>>>(this, "MocLookupToken", SelectedItemChanged);
        }

        protected override async Task<ScrollResult<List<BaseScrollItem<ManagementOfChangeLookup>>>> GetItems(EvraTo.DataServices.Shared.Contracts.PagedRequest request, string searchText, System.Threading.CancellationToken cancellationToken)
        {
            // No request is made until both the search text and the vessel id are non-empty; if
            // either is missing, for example an empty box or a control created without a vessel,
            // the result is empty.
            if (!String.IsNullOrEmpty(searchText) && !String.IsNullOrEmpty(_vesselId))
            {
                // Paired with RemoveIsBusy in the finally block, so the busy indicator is cleared
                // even when the call is cancelled or fails.
                AddIsBusy();
                PagedResponse<List<ManagementOfChangeLookup>> data = null;

                var mocrequest = new ManagementOfChangeLookupRequest()
                {
                    SearchText = searchText,
                    VesId = _vesselId,
                    StatusIds = _statusIds
                };

                // Cancellation leaves data null, so the method falls through to the empty result.
                try
                {
                    // Combines the base paging values with the MOC filter into one request.
                    var corePagedRequest = new CorePagedRequest<ManagementOfChangeLookupRequest>(request, mocrequest);
                    data = await VMService.DataService.VesselServiceCoreAPI.GetManagementOfChangeLookup(corePagedRequest, cancellationToken);
                }
                catch (OperationCanceledException)
                {
                    //Do nothing
                }
                finally
                {
                    RemoveIsBusy();
                }

                // Paging figures are passed on exactly as the service returned them, and a
                // response without a result list gives the empty result.
                if (data != null && data.Result != null)
                {
                    var vms = data.Result.Select(x => new BaseScrollItem<ManagementOfChangeLookup>(x)).ToList();

                    return new ScrollResult<List<BaseScrollItem<ManagementOfChangeLookup>>>(vms, data.TotalPages,
                        data.TotalRecords, data.PageSize, data.PageNumber);
                }
            }
            return ScrollResult<List<BaseScrollItem<ManagementOfChangeLookup>>>.EmptyResult();
        }

        protected override void Lookup()
        {
            if (CanLookup())
            {
                // The navigation parameter carries the vessel and status filter, so the full
                // lookup view searches the same scope as this control.
                var par = new EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter()
                {
                    VesselId = _vesselId,
                    StatusIds = _statusIds
                };
                VMService.ModuleNavigationService.Common.NavigateMocLookup(NavigationContext, par);
            }
        }

        public override void Cleanup()
        {
            Messenger.Default.Unregister<SelectionMessage<BaseScrollItem<ManagementOfChangeLookup>>>(
                this, "MocLookupToken", SelectedItemChanged);

            OnSelectedItemChange = null;

            base.Cleanup();
        }

        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                // The new vessel applies from the next GetItems or Lookup call; items already
                // loaded are not reloaded here.
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }

        public List<string> StatusIds
        {
            get { return _statusIds; }
            set
            {
                // Like VesselId, the new filter applies only to later searches and navigation.
                _statusIds = value;
                RaisePropertyChanged(() => StatusIds);
            }
        }
    }
}
