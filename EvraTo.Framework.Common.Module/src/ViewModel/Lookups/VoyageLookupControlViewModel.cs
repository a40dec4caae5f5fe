/*
 * Backs an inline voyage picker scoped to a vessel. Typed text goes to the vessel service as a
 * paged voyage-number search, and the lookup button opens the full voyage lookup screen. Two flags
 * shape both paths: the record-containing flag picks which search endpoint GetItems calls, and the
 * advance-port-planning flag travels in each request. A chosen voyage comes back either as the
 * object passed to SelectedItemChanged or as an id sent through the Messenger under this control's
 * ID, which a details fetch resolves into SelectedItem. Cleanup drops the Messenger registration.
 */
using GalaSoft.MvvmLight.Messaging;

using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts;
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
    public class VoyageLookupControlViewModel : BaseLookupViewModel<VoyageSearchResponseViewModel>
    {
        private bool _recordContainingSearchText;
        private bool _isAdvancePortPlanning;

        private string _vesselId;
        public string VesselId
        {
            get { return _vesselId; }
            set { _vesselId = value; }
        }

        private bool _isFromSeaPassage;
        public bool IsFromSeaPassage
        {
            get { return _isFromSeaPassage; }
        }

        /// <summary>
        /// Constructor for the View Model.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="selectionChanged"></param>
        public VoyageLookupControlViewModel(INavigationContext  context, bool enableForPort, bool enableForAdhoc, Action<VoyageSearchResponseViewModel> selectetalteFenChanged) : base(context, selectetalteFenChanged, false)
        {
            // enableForPort becomes the record-containing flag and enableForAdhoc the
            // advance-port-planning flag. First-result selection is off.
            Messenger.Default.Register<string>(this, ID, SetSelectedItem);
            AllowSearch = true;
            AllowLookup = true;
            _recordContainingSearchText = enableForPort;
            _isAdvancePortPlanning = enableForAdhoc;
        }

        public VoyageLookupControlViewModel(INavigationContext context, Action<VoyageSearchResponseViewModel> selectionChanged, bool enableFirstResultDefaultSelection = false)
            : base(context, selectionChanged, enableFirstResultDefaultSelection)
        {
            // This overload leaves the record-containing flag false, so GetItems always uses
            // SearchVoyagesPaged for this instance.
            Messenger.Default.Register<string>(this, ID, SetSelectedItem);
            AllowSearch = true;
            AllowLookup = true;
        }

        protected async override Task<ScrollResult<List<VoyageSearchResponseViewModel>>> GetItems(PagedRequest request, string searchText, CancellationToken token)
        {
            if (string.IsNullOrWhiteSpace(searchText))
            {
                return ScrollResult<List<VoyageSearchResponseViewModel>>.EmptyResult();
            }

            // VesselId stays null if its setter was never called. It is read at each search, not
            // at construction.
            VoyageSearchRequest voyageSearchRequest = new VoyageSearchRequest
            {
                ShipVoyageNumber = searchText,
                VesselId = _vesselId,
                IsAdvancePortPlanning = _isAdvancePortPlanning
            };

            PagedResponse<List<VoyageSearchResponse>> items = null;

            AddIsBusy();
            try
            {
                // True calls SearchVoyageForLookupPaged and false calls SearchVoyagesPaged. Both
                // take the same wrapped request and token.
                if (_recordContainingSearchText)
                {
                    items = await VMService.DataService.VesselServiceCoreAPI.SearchVoyageForLookupPaged(new CorePagedRequest<VoyageSearchRequest>(request,
                        voyageSearchRequest), token);
                }
                else
                {
                    items = await VMService.DataService.VesselServiceCoreAPI.SearchVoyagesPaged(new CorePagedRequest<VoyageSearchRequest>(request,
                        voyageSearchRequest), token);
                }
            }
            catch (OperationCanceledException exc)
            {
                
            }
            finally
            {
                RemoveIsBusy();
            }

            // A cancelled search leaves items null and yields an empty result, as does a response
            // with no rows. Otherwise each row is wrapped and the server's paging figures are
            // passed through unchanged.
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
            // Passes SelectedItemChanged as the callback, plus the vessel id, this control's ID
            // and all three flags. Nothing opens while CanLookup is false.
            if (CanLookup())
                VMService.ModuleNavigationService.Common.NavigateVoyageLookup(NavigationContext, SelectedItemChanged, _vesselId, ID, IsFromSeaPassage, _recordContainingSearchText, _isAdvancePortPlanning, NavigationContext);
        }

        private void SelectedItemChanged(object selectetalteFen)
        {
            VoyageSearchResponseViewModel voyage=selectetalteFen as VoyageSearchResponseViewModel;
            if (voyage != null)
                SelectedItem = voyage;
        }
        /// <summary>
        /// The lookup screen sends the chosen voyage's id under this control's ID.
        /// </summary>
        private void SetSelectedItem(string voyageId)
        {
            // Blank ids are ignored. Others start a fetch that is not awaited, so SelectedItem
            // changes only when it completes.
            if (!string.IsNullOrWhiteSpace(voyageId))
            {
                UpdateSelectionFromId(voyageId);
            }
        }

        public async void UpdateSelectionFromId(string id)
        {
            var voyageSearchResponse = await VMService.DataService.VesselServiceCoreAPI.GetVoyageDetails(id);

            if (voyageSearchResponse != null)
            {
                // Start fields are read from Port and end fields from Port1, so the details must
                // include both. A null response leaves the selection as it was.
                VoyageSearchResponse item = new VoyageSearchResponse()
                {
                    ShipVoyageNumber = voyageSearchResponse.Code,
                    VoyageId = voyageSearchResponse.Id,
                    VoyageBeginning = voyageSearchResponse.StartDate,
                    VoyageDescription = voyageSearchResponse.Description,
                    VoyageEnd = voyageSearchResponse.EndDate,
                    VoyagePortBeginning = voyageSearchResponse.Port.StartPortName,
                    VoyagePortEnd = voyageSearchResponse.Port1.EndPortName,
                    StartPortName = voyageSearchResponse.Port.StartPortName,
                    EndPortName = voyageSearchResponse.Port1.EndPortName,
                    StartPortCountryCode = voyageSearchResponse.Port.StartPortCountryId,
                    EndPortCountryCode = voyageSearchResponse.Port1.EndPortCountryId
                };
                SelectedItem = new VoyageSearchResponseViewModel(item, NavigationContext); ;
            }
        }
        public override void Cleanup()
        {
            // Must match the constructors' registration, token ID and handler SetSelectedItem, to
            // stop further ids reaching this instance.
            Messenger.Default.Unregister<string>(this, ID, SetSelectedItem);
            base.Cleanup();
        }

        public bool IsAdvancePortPlanning
        {
            get { return _isAdvancePortPlanning; }
            set
            {
                // There is no equality check, so every set raises PropertyChanged. The new value
                // is used by the next GetItems and Lookup.
                _isAdvancePortPlanning = value;
                RaisePropertyChanged(() => IsAdvancePortPlanning);
            }
        }
    }
}
