/*
 * Backs an inline voyage picker scoped to a CoyId. Typed text goes to the accounts service as a
 * paged voyage-code search, and the lookup button opens the full PF voyage lookup screen. A choice
 * comes back in one of two ways: as the object passed to SelectedItemChanged, or as a voyage id
 * sent through the MVVM Light Messenger under this control's ID, which SetSelectedItem turns into
 * a details fetch. Both paths end by setting SelectedItem. CoyId is read each time GetItems and
 * Lookup run, so set it before searching; Cleanup drops the Messenger registration.
 */
using GalaSoft.MvvmLight.Messaging;

using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Account;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared;


namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public class PFVoyageLookupControlViewModel : BaseLookupViewModel<VoyageSearchResponseViewModel>
    {
        /// <summary>
        /// Passed unchanged to the lookup screen by Lookup. Only the first constructor sets it, so
        /// it stays false with the second.
        /// </summary>
        private bool _recordContainingSearchText;

        private string _coyId;
        public string CoyId
        {
            get { return _coyId; }
            set { _coyId = value; }
        }

        /// <summary>
        /// Constructor for the View Model.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="selectionChanged"></param>
        public PFVoyageLookupControlViewModel(INavigationContext  context, bool recordContainingSearchText, Action<VoyageSearchResponseViewModel> selectionChanged) : base(context, selectionChanged, false)
        {
            // The registration uses a token, so only string messages sent with this instance's ID
            // reach SetSelectedItem, and several pickers on one screen do not receive each other's
            // ids.
            Messenger.Default.Register<string>(this, ID, SetSelectedItem);
            AllowSearch = true;
            AllowLookup = true;
            _recordContainingSearchText = recordContainingSearchText;
        }

        public PFVoyageLookupControlViewModel(INavigationContext context, Action<VoyageSearchResponseViewModel> selectionChanged, bool enableFirstResultDefaultSelection)
            : base(context, selectionChanged, enableFirstResultDefaultSelection)
        {
            Messenger.Default.Register<string>(this, ID, SetSelectedItem);
            AllowSearch = true;
            AllowLookup = true;
        }

        protected async override Task<ScrollResult<List<VoyageSearchResponseViewModel>>> GetItems(PagedRequest request, string searchText, CancellationToken token)
        {
            // Blank or whitespace text returns an empty page without calling the service.
            if (string.IsNullOrWhiteSpace(searchText))
            {
                return ScrollResult<List<VoyageSearchResponseViewModel>>.EmptyResult();
            }
            VoyageCodeMaintainerRequest voyageCodeSearchRequest = new VoyageCodeMaintainerRequest
            {
                VoyCode = searchText,
                CoyId = CoyId
            };

            PagedResponse<List<VoyageSearchResponse>> items = null;

            // Pairs with RemoveIsBusy in the finally block, so the busy state is released whether
            // the call completes, throws or is cancelled.
            AddIsBusy();
            try
            {
                items = await VMService.DataService.AccountsServiceCoreAPI.PFSearchVoyageCodeForLookupPaged(new CorePagedRequest<VoyageCodeMaintainerRequest>(request,
                        voyageCodeSearchRequest), token);
                
            }
            catch (OperationCanceledException exc)
            {
                
            }
            finally
            {
                RemoveIsBusy();
            }

            // A cancelled request leaves items null and falls through to the empty result.
            // Otherwise the paging figures are copied from the response, e.g. 3 rows with
            // PageNumber 2, PageSize 3 and TotalPages 3 stay exactly that.
            if (items != null && items.Result !=null && items.Result.Any())
            {
               List<VoyageSearchResponseViewModel> data= items.Result.Select(x => new VoyageSearchResponseViewModel(x, NavigationContext)).ToList();
               return new ScrollResult<List<VoyageSearchResponseViewModel>>(data, items.TotalPages,
                    items.TotalRecords, items.PageSize, items.PageNumber);
            }
            return ScrollResult<List<VoyageSearchResponseViewModel>>.EmptyResult();
        }

        protected override void Lookup()
        {
            // Hands the screen SelectedItemChanged as its callback, plus CoyId, this control's ID
            // and the record-containing flag. Nothing opens while CanLookup is false.
            if (CanLookup())
                VMService.ModuleNavigationService.Common.NavigatePFVoyageLookup(NavigationContext, SelectedItemChanged, _coyId, ID, _recordContainingSearchText, NavigationContext);
        }

        private void SelectedItemChanged(object selectetalteFen)
        {
            VoyageSearchResponseViewModel voyage=selectetalteFen as VoyageSearchResponseViewModel;
            // Any other object, including null, is ignored and the current selection stays.
            if (voyage != null)
                SelectedItem = voyage;
        }
        /// <summary>
        /// The lookup screen sends the chosen voyage's id under this control's ID.
        /// </summary>
        private void SetSelectedItem(string voyageId)
        {
            if (!string.IsNullOrWhiteSpace(voyageId))
            {
                // This call is not awaited, so SelectedItem changes only when the fetch returns.
                UpdateSelectionFromId(voyageId);
            }
        }

        public async void UpdateSelectionFromId(string id)
        {
            var voyageSearchResponse = await VMService.DataService.VesselServiceCoreAPI.GetVoyageDetails(id);

            // Only the id, dates and description are copied, so a selection made this way has no
            // other voyage fields. A null result leaves the selection unchanged.
            if (voyageSearchResponse != null)
            {
                VoyageSearchResponse item = new VoyageSearchResponse()
                {
                    VoyageId = voyageSearchResponse.Id,
                    VoyageBeginning = voyageSearchResponse.StartDate,
                    VoyageDescription = voyageSearchResponse.Description,
                    VoyageEnd = voyageSearchResponse.EndDate,
                };
                SelectedItem = new VoyageSearchResponseViewModel(item, NavigationContext); ;
            }
        }
        public override void Cleanup()
        {
            // Uses the same token and handler as the constructors, so the Messenger stops
            // delivering ids to this instance.
            Messenger.Default.Unregister<string>(this, ID, SetSelectedItem);
            base.Cleanup();
        }
    }
}
