/*
 * Backs a crew lookup control that searches a vessel's onboard crew as the user types and can also
 * open an advanced lookup view. One OnboardCrewSearchRequest is kept and changed in place by
 * GetItems, the RankId setter and Lookup, so filters set by one of them carry into the next
 * search. Setting VesselId starts a vessel attribute fetch that sets the crew teams flag passed to
 * the advanced view. A crew member picked in that view comes back as a messenger message matched
 * on ID and becomes SelectedItem. Each selection gets the current VesselId and goes to the
 * supplied callback, and Cleanup unregisters the message handler.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public class OnBoardCrewLookupControlViewModel : BaseLookupViewModel<BaseScrollItem<OnboardCrewSearchResponseViewModel>>
    {
        #region Properties  

        /// <summary>
        /// Shared, reused search request. It is mutated on every search and lookup and is set to
        /// null by Cleanup, after which searches and lookups would use a null request.
        /// </summary>
        private OnboardCrewSearchRequest _crewSearchRequest;
        /// <summary>
        /// Stays false until GetConfigurationDetails finds the attribute with a value; Lookup
        /// passes it to the advanced lookup navigation.
        /// </summary>
        private bool _isCrewTeamsStructureApplicable;
        private string _vesselId;
        private DateTime _selectedTransactionDate;
        private string _departmentId;
        /// <summary>
        /// True only while SelectedItemChanged assigns a selection from the advanced lookup, so
        /// code that reacts to that assignment can tell where the change came from.
        /// </summary>
        private bool _crewChangedUsingAdvanceLookup;
        private string _rankId;
        private bool _isRequired;
        /// <summary>
        /// Only the second constructor can set this to false.
        /// </summary>
        private bool _enableRefresh = true;
        private Action<BaseScrollItem<OnboardCrewSearchResponseViewModel>> _selectionAction;

        /// <summary>
        /// The attribute fetch is started but not awaited, so the setter returns before the crew
        /// teams flag is updated.
        /// </summary>
        public string VesselId { get => _vesselId; set { _vesselId = value; var task = GetConfigurationDetails(); } }
        public DateTime SelectedTransactionDate { get => _selectedTransactionDate; set => _selectedTransactionDate = value; }
        public string DepartmentId { get => _departmentId; }
        public bool CrewChangedUsingAdvanceLookup { get => _crewChangedUsingAdvanceLookup; }
        /// <summary>
        /// Changing the rank rebuilds the request's rank filter at once, not just on the next
        /// search.
        /// </summary>
        public string RankId { get => _rankId; set { _rankId = value; OnRankIdChanged(); } }
        public bool IsRequired { get => _isRequired; }
        public bool EnableRefresh { get => _enableRefresh; }
        #endregion

        #region Constructors
        public OnBoardCrewLookupControlViewModel(INavigationContext context, Action<BaseScrollItem<OnboardCrewSearchResponseViewModel>> SelectionAction = null, bool isTempCrewRequired = false, bool isRequired = false) :
           base(context, SelectionAction, false)
        {
            AllowLookup = true;
            _isRequired = isRequired;
            _crewSearchRequest = new OnboardCrewSearchRequest()
            {
                IsTempCrewRequired = isTempCrewRequired
            };
            // Every constructor registers this handler, so Cleanup must run to unregister it.
            Messenger.Default.Register<SelectionMessage<BaseScrollItem<OnboardCrewSearchResponseViewModel>>>(this, SelectedItemChanged);
            _selectionAction = SelectionAction;
        }

        public OnBoardCrewLookupControlViewModel(INavigationContext context, BaseScrollItem<OnboardCrewSearchResponseViewModel> selectedItem, Action<BaseScrollItem<OnboardCrewSearchResponseViewModel>> SelectionAction, bool isTempCrewRequired = false, bool isRequired = false, bool enableRefresh = true) :
            base(context, SelectionAction, false)
        {
            // Assigns the backing field rather than SelectedItem, so OnSelectedItemChanged is not
            // run for this starting value.
            _selectedItem = selectedItem;
            AllowLookup = true;
            _isRequired = isRequired;
            _enableRefresh = enableRefresh;
            _crewSearchRequest = new OnboardCrewSearchRequest()
            {
                IsTempCrewRequired = isTempCrewRequired
            };
            Messenger.Default.Register<SelectionMessage<BaseScrollItem<OnboardCrewSearchResponseViewModel>>>(this, SelectedItemChanged);
            _selectionAction = SelectionAction;
        }

        public OnBoardCrewLookupControlViewModel(INavigationContext context, Action<BaseScrollItem<OnboardCrewSearchResponseViewModel>> SelectionAction, OnboardCrewSearchRequest crewSearchRequest) :
          base(context, SelectionAction, false)
        {
            AllowLookup = true;
            // The caller's request object is kept by reference, so later changes made here, such
            // as clearing RankIdList, are visible to the caller. Unlike the other constructors,
            // this one leaves IsRequired false.
            _crewSearchRequest = crewSearchRequest ?? new OnboardCrewSearchRequest();
            Messenger.Default.Register<SelectionMessage<BaseScrollItem<OnboardCrewSearchResponseViewModel>>>(this, SelectedItemChanged);
            _selectionAction = SelectionAction;
        }
        #endregion

        #region Methods

        protected override async Task<ScrollResult<List<BaseScrollItem<OnboardCrewSearchResponseViewModel>>>> GetItems(PagedRequest request, string searchText, CancellationToken token)
        {
            // The same search text is sent as last name, first name and rank description; the
            // service decides how these are matched.
            _crewSearchRequest.LastName = searchText;
            _crewSearchRequest.FirstName = searchText;
            _crewSearchRequest.RankDescription = searchText;
            _crewSearchRequest.IsCrewLookup = true;
            _crewSearchRequest.IsCrewAdvancedLookup = false;
            _crewSearchRequest.VesselId = VesselId;
            // An unset date, default(DateTime), is sent as null so the search is not limited by
            // date.
            _crewSearchRequest.TransactionDate = SelectedTransactionDate != default ? SelectedTransactionDate : null;
            _crewSearchRequest.DepId = _departmentId;
            // A blank rank id keeps any rank list already on the request, for example one passed
            // in through the third constructor.
            _crewSearchRequest.RankIdList = String.IsNullOrWhiteSpace(_rankId) ? _crewSearchRequest.RankIdList : new List<string>() { _rankId };
            PagedResponse<List<OnboardCrewSearchResponse>> response = null;
            AddIsBusy();
            try
            {
                var corePagedRequest = new Framework.Common.Model.Common.CorePagedRequest<OnboardCrewSearchRequest>(request, _crewSearchRequest);
                response = await VMService.DataService.VesselServiceCoreAPI.SearchVesselCrewPaged(corePagedRequest, token);
            }
            catch (OperationCanceledException) //if it is cancelled
            {
            }
            finally
            {
                // Runs on every path, cancelled or failed, so the busy count is always lowered.
                RemoveIsBusy();
            }
            // A cancelled call leaves response null, so the method returns an empty result. Other
            // exceptions propagate after the busy count is lowered.
            if (response != null && response.Result != null)
            {
                // Each returned row is wrapped in a view model that carries this lookup's
                // navigation context.
                var baseScrollItemList = response.Result.Select(x => new BaseScrollItem<OnboardCrewSearchResponseViewModel>(new OnboardCrewSearchResponseViewModel(x, NavigationContext))).ToList();
                return new ScrollResult<List<BaseScrollItem<OnboardCrewSearchResponseViewModel>>>(baseScrollItemList, response.TotalPages, response.TotalRecords, response.PageSize, response.PageNumber);
            }
            return ScrollResult<List<BaseScrollItem<OnboardCrewSearchResponseViewModel>>>.EmptyResult();
        }
        protected override void OnSelectedItemChanged()
        {
            if (SelectedItem != null && SelectedItem.Entity != null)
            {
                // Writes the lookup's current VesselId onto the chosen row before the callback
                // receives it.
                SelectedItem.Entity.VesselId = VesselId;
            }
            // Also runs when the selection becomes null, so the callback must handle null.
            _selectionAction?.Invoke(SelectedItem);
        }
        protected override void Lookup()
        {
            if (CanLookup())
            {
                if (_crewSearchRequest.RankIdList != null && _crewSearchRequest.RankIdList.Any())
                {
                    // Clearing in place also empties a list shared with a request supplied by the
                    // caller.
                    _crewSearchRequest.RankIdList.Clear();
                }
                if (!String.IsNullOrWhiteSpace(_rankId))
                {
                    _crewSearchRequest.RankIdList = new List<string>() { _rankId };
                }
                _crewSearchRequest.DepId = DepartmentId;
                // Passes ID so that the selection message coming back can be matched in
                // SelectedItemChanged.
                VMService.ModuleNavigationService.Common.NavigateOnBoardCrewLookupView(NavigationContext, _crewSearchRequest, ID, _isCrewTeamsStructureApplicable);
            }
        }
        private void SelectedItemChanged(SelectionMessage<BaseScrollItem<OnboardCrewSearchResponseViewModel>> message)
        {
            // Ignores messages meant for other lookup instances, which use a different ID.
            if (message != null && message.ContextId == ID)
            {
                _crewChangedUsingAdvanceLookup = true;
                SelectedItem = message.SelectedItem;
                // Reset right after the assignment, so the flag is true only while that assignment
                // runs.
                _crewChangedUsingAdvanceLookup = false;
            }
        }
        private void OnDepartmentIdChanged()
        {
            // Guarded because Cleanup sets the request to null.
            if (_crewSearchRequest != null)
            {
                _crewSearchRequest.DepId = _departmentId;
            }
        }
        private void OnRankIdChanged()
        {
            if (_crewSearchRequest != null)
            {
                if(_crewSearchRequest.RankIdList != null)
                {
                    _crewSearchRequest.RankIdList.Clear();
                    _crewSearchRequest.RankIdList = null;
                }
                if (!String.IsNullOrWhiteSpace(_rankId))
                {
                    // For example, RankId "R1" gives a filter of ["R1"], while a blank RankId
                    // leaves the filter null, so no rank filter is applied.
                    _crewSearchRequest.RankIdList = new List<string>() { _rankId };
                }
            }
        }
        private async Task GetConfigurationDetails()
        {
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            List<VesselSpecificAttribute> response = null;
            // Only the crew teams attribute is requested.
            List<VesselSpecificAttributeType> request = new()
            {
                VesselSpecificAttributeType.IsCrewTeamsStructureApplicable
            };
            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.GetVesselSpecificAttributes(new Framework.Common.Model.VesselDetails.GetVesselSpecificAttributesRequest()
                {
                    VesselId = _vesselId,
                    AttributeType = request
                }, token);

            }
            catch (OperationCanceledException) //if it is cancelled
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            // A null response, such as after cancellation, leaves the flag at its previous value.
            if (response != null)
            {
                // If the matching attribute has ValueBit true, the flag becomes true. If the
                // attribute is missing or its ValueBit is null, the flag becomes false.
                _isCrewTeamsStructureApplicable = response.Any(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.IsCrewTeamsStructureApplicable))
                    && response.FirstOrDefault(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.IsCrewTeamsStructureApplicable)).ValueBit.HasValue
                    ? response.FirstOrDefault(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.IsCrewTeamsStructureApplicable)).ValueBit.Value : false;
            }
        }
        public override void Cleanup()
        {
            Messenger.Default.Unregister<SelectionMessage<BaseScrollItem<OnboardCrewSearchResponseViewModel>>>(this, SelectedItemChanged);
            // Setting these to null releases the request and the callback, which may hold
            // references to the caller.
            _crewSearchRequest = null;
            _selectionAction = null;
            base.Cleanup();
        }
        #endregion

        public Action<BaseScrollItem<OnboardCrewSearchResponseViewModel>> SelectionAction
        {
            get { return _selectionAction; }
            set
            {
                _selectionAction = value;
                // Raises property change notification for bindings. Cleanup clears the field
                // directly, so no notification is raised then.
                RaisePropertyChanged(() => SelectionAction);
            }
        }
    }
}
