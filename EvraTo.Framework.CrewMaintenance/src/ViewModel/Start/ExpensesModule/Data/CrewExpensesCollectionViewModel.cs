/*
 * Loads pages of crew expense headers for a scrolling list and turns each into an
 * ExpenseHeaderViewModel. Before the rows are built, GetItems fetches updater names, USD
 * conversions and crew names into fields, and CreatViewModel reads those fields to fill each row.
 * Selection changes pass through an unsaved-changes check and are then announced through
 * OnSelectedItemChangeRequested. A save message, a delete and an explicit refresh each fetch only
 * the affected headers by id, then replace, add or remove those rows in place. Cleanup drops the
 * cached lists, the commands and the messenger registration.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Accounts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Model.CrewExpenses;
using EvraTo.Framework.Common.Model.Security;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;


namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.ExpensesModule.Data
{
    /// <summary>
    /// The view model is itself the row collection: "this" is searched, indexed, replaced into and
    /// removed from by the methods below.
    /// </summary>
    public class CrewExpensesCollectionViewModel : BaseScrollCollection<ExpenseHeaderViewModel>
    {
        /// <summary>
        /// Callback that receives the headers to show as selected; it is also raised after a
        /// delete, a save message or a refresh.
        /// </summary>
        public Action<List<ExpenseHeaderViewModel>> OnSelectedItemChangeRequested { get; set; }
        /// <summary>
        /// USD amounts for the non-USD headers of the last load; CreatViewModel finds a header's
        /// entry by currency and total.
        /// </summary>
        private List<AmountConversionDetail> _convertedValues;
        /// <summary>
        /// Updater names from the last load, looked up by user id in CreatViewModel.
        /// </summary>
        private List<UserDetailResponse> _userDetailsList;
        /// <summary>
        /// Read once in the constructor, so later permission changes apply only to a new instance.
        /// </summary>
        private bool _isUserHavePermissionForEditExpenseHeader;
        private bool _isUserHavePermissionForDeleteExpenseHeader;
        /// <summary>
        /// Holds the id between the delete prompt and its callback, because the confirm callback
        /// gets only the answer.
        /// </summary>
        private int _expenseHeaderIdForDelete;
        /// <summary>
        /// Crew names from the last load, matched to rows by CrewId.
        /// </summary>
        private List<CrewPersonalDetailsResponse> _crewPersonalDetails;
        /// <summary>
        /// Last accepted selection; it is restored when the user keeps unsaved changes and is
        /// refetched by the refresh methods.
        /// </summary>
        private ObservableCollection<ExpenseHeaderViewModel> _prevSelectedItems;
        private int? _crewExpenseMaximumUSDPayout;
        // Set while a selection is restored after a cancelled unsaved-changes prompt.
        protected bool IgnoreSelectionChanges = false;
        /// <summary>
        /// When null, no row is flagged as over the payout limit.
        /// </summary>
        public int? CrewExpenseMaximumUSDPayout
        {
            get { return _crewExpenseMaximumUSDPayout; }
            set { Set(() => CrewExpenseMaximumUSDPayout, ref _crewExpenseMaximumUSDPayout, value); }
        }
        /// <summary>
        /// Filter for GetItems; without it, GetItems returns an empty result. The refresh paths
        /// narrow it to ids for one fetch.
        /// </summary>
        public HeaderItemSearchParameters SearchParameters { get; set; }
        /// <summary>
        /// Fix and Submitted headers can be edited outright; only Fix headers can be deleted.
        /// </summary>
        private static readonly List<int> _validStatusForEdit = new List<int> { (int)ExpenseSubmissionStatus.Fix, (int)ExpenseSubmissionStatus.Submitted };
        private static readonly List<int> _validStatusForDelete = new List<int> { (int)ExpenseSubmissionStatus.Fix };
        /// <summary>
        /// These statuses allow editing only while the header has no payment method set.
        /// </summary>
        private static readonly List<int> _validStatusForEditPaymentDetailsOnly = new List<int> { (int)ExpenseSubmissionStatus.OnHold, (int)ExpenseSubmissionStatus.PayBackOnly, (int)ExpenseSubmissionStatus.Hardship };

        /// <summary>
        /// AutoPage is turned on and the two permission flags are read. The instance also
        /// subscribes to the add/edit save message.
        /// </summary>
        public CrewExpensesCollectionViewModel(INavigationContext context) : base(context, false)
        {
            AutoPage = true;
            _isUserHavePermissionForEditExpenseHeader = VMService.ModuleService.GetSecurityKey("CrewMaintenance", "7BD60A79-6E93-4949-B3A4-42AD863A108A").Permission; 
            _isUserHavePermissionForDeleteExpenseHeader = VMService.ModuleService.GetSecurityKey("CrewMaintenance", "C73D1493-DC26-4703-B52D-55242FAAB865").Permission; 
            // The handler runs when another view sends a saved ExpenseHeader with this token;
            // Cleanup removes the subscription.
            Messenger.Default.Register<ExpenseHeader>(this, "AddEditCrewExpenseMessagerToken", OnAddEditCrewExpenseHeadersDetails);
        }

        /// <summary>
        /// This constructor reads no permissions and subscribes to nothing, so both flags stay
        /// false and edit and delete stay hidden.
        /// </summary>
        public CrewExpensesCollectionViewModel() : base(false)
        {

        }

        /// <summary>
        /// Fetches one page, then loads the lookup data that CreatViewModel needs before any row is
        /// built. The token argument is not used; calls take the view model's current token.
        /// </summary>
        protected async override Task<ScrollResult<List<ExpenseHeaderViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            var cancellationToken = GetCurrentCancellationToken();
            PagedResponse<List<ExpenseHeader>> result = null;
            AddIsBusy();
            try
            {
                if (SearchParameters != null)
                {
                    var param = new Dictionary<string, object>();
                    param.Add("searchParams", SearchParameters);
                    // Every search asks for 1000 headers per page, including the 100-size requests
                    // from the refresh methods.
                    request.PageSize = 1000; //MAPIN-7012 Crew expense - Need to add a new limitation.
                    param.Add("pageRequest", request);
                    result = await VMService.DataService.CrewExpensesService.GetExpenseHeadersPaged(request, SearchParameters, cancellationToken);
                }

                if (result != null && result.Result != null)
                {
                    // Every non-blank updater id is sent, repeats included, so UpdatedBy can be
                    // filled.
                    if (result.Result.Any(x => !string.IsNullOrWhiteSpace(x.UpdatedByUserId)))
                    {
                        await GetUserDetails(result.Result.Where(x => !string.IsNullOrWhiteSpace(x.UpdatedByUserId)).Select(x => x.UpdatedByUserId).ToList(), cancellationToken);
                    }

                    // Only headers whose currency is not "USD" are converted; USD totals are
                    // compared to the limit directly.
                    if (result.Result.Any(x => x.Currency != "USD"))
                    {
                        var expenseHeaderList = result.Result;
                        _convertedValues = await GetTotlaValueConvertedIntoUSD(expenseHeaderList.Where(x => x.Currency != "USD").ToList());
                    }

                    // Crew ids are made distinct first, so a crew member with several headers is
                    // requested once.
                    if (result.Result.Any(x => !string.IsNullOrWhiteSpace(x.CrewId)))
                    {
                        await GetCrewPersonalDetailsAsync(result.Result.Where(x => !string.IsNullOrWhiteSpace(x.CrewId)).Select(x => x.CrewId).Distinct().ToList(), cancellationToken);
                    }
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                // The busy count is lowered even when the fetch is cancelled, so the indicator
                // always clears.
                RemoveIsBusy();
            }
            // A cancelled fetch leaves result null and gives an empty result; otherwise paging
            // totals are copied from the service response.
            if (result != null && result.Result != null && result.Result.Any())
            {
                var data = result.Result.Select(x => CreatViewModel(x)).ToList();
                return new ScrollResult<List<ExpenseHeaderViewModel>>(data, result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);
            }
            else
            {
                return ScrollResult<List<ExpenseHeaderViewModel>>.EmptyResult();
            }
        }

        /// <summary>
        /// Builds one conversion line per header and gets back rounded USD amounts. It returns null
        /// if the call is cancelled.
        /// </summary>
        private async Task<List<AmountConversionDetail>> GetTotlaValueConvertedIntoUSD(List<ExpenseHeader> expenseHeaders)
        {
            List<AmountConversionDetail> result = null;
            List<AmountConversionDetail> conversionDetailsList = new List<AmountConversionDetail>();

            foreach (var item in expenseHeaders)
            {
                // A header with no submitted date converts at today's rate, and a null total is
                // sent as 0.
                var conversionDetails = new AmountConversionDetail
                {
                    FromCurrency = item.Currency,
                    ToCurrency = "USD",
                    ConversionDate = item.SubmittedDate ?? DateTime.Today,
                    FromCurrencyAmount = item.TotalValue ?? 0,
                };

                conversionDetailsList.Add(conversionDetails);
            }
            
            AddIsBusy();
            try
            {
                // DecimalPoint 2 asks the service to round the converted amounts to two decimals.
                var request = new RoundedCurrencyExchangeAmountsRequest
                {
                    CurrencyDetails = conversionDetailsList,
                    DecimalPoint = 2
                };
                result = await VMService.DataService.AccountsServiceCoreAPI.GetRoundedCurrencyExchangeAmounts(request, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            return result;
        }

        /// <summary>
        /// Replaces the cached user list; if the call is cancelled, the earlier list stays in
        /// place.
        /// </summary>
        private async Task GetUserDetails(List<string> userIds, CancellationToken cancellationToken)
        {
            var request = new UserDetailRequest { userIds = userIds };

            try
            {
                _userDetailsList = await VMService.DataService.SSSharedAPI.GetUserDetails(request, cancellationToken);
            }
            catch (OperationCanceledException) { }
            finally { }
        }

        /// <summary>
        /// Replaces the cached crew list with FetchCancelledCrew set; if the call is cancelled, the
        /// earlier list is kept.
        /// </summary>
        private async Task GetCrewPersonalDetailsAsync(List<string> crewIds, CancellationToken cancellationToken)
        {
            try
            {
                _crewPersonalDetails = await VMService.DataService.CrewAPI.GetCrewPersonalDetails(new CrewPersonalDetailsRequest { CrewIDs = crewIds, FetchCancelledCrew = true }, cancellationToken);
            }
            catch (OperationCanceledException) { }
        }

        /// <summary>
        /// Sets button visibility from status and permissions, then fills the updater name, the
        /// payout flag and the crew name from the cached lookups.
        /// </summary>
        private ExpenseHeaderViewModel CreatViewModel(ExpenseHeader expenseHeader)
        {
            var vm = new ExpenseHeaderViewModel(expenseHeader, NavigationContext);
            // Delete is shown only to permitted users, and only for Fix status; a StatusId of 0
            // never qualifies.
            vm.IsDeleteExpenseButtonVissible = _isUserHavePermissionForDeleteExpenseHeader && vm.StatusId.HasValue && vm.StatusId.Value != default && _validStatusForDelete.Contains(vm.StatusId.Value);
            // && binds tighter than ||, so this reads as Fix or Submitted, or else OnHold,
            // PayBackOnly or Hardship with a blank PaymentMethodId.
            vm.IsEditExpenseButtonVissible = _isUserHavePermissionForEditExpenseHeader && vm.StatusId.HasValue && vm.StatusId.Value != default && (_validStatusForEdit.Contains(vm.StatusId.Value) || ( _validStatusForEditPaymentDetailsOnly.Contains(vm.StatusId.Value)) && string.IsNullOrWhiteSpace(vm.PaymentMethodId));
            // View needs no permission here, only Paid status; ViewExpenseDetails also checks the
            // edit permission.
            vm.IsViewExpenseButtonVissible = vm.StatusId.HasValue && vm.StatusId.Value != default && vm.StatusId.Value == (int)ExpenseSubmissionStatus.Paid;

            if (_userDetailsList != null && _userDetailsList.Any())
            {
                // If no user matches the id, UpdatedBy becomes null.
                vm.UpdatedBy = _userDetailsList.Where(x => x.userId == expenseHeader.UpdatedByUserId).Select(x => x.userName).FirstOrDefault();
            }

            // Matches on currency and total, e.g. a EUR 150 header whose entry converts to 162.30
            // USD is flagged when the limit is 160. Headers with the same currency and total share
            // the first match.
            if (CrewExpenseMaximumUSDPayout.HasValue && _convertedValues != null && _convertedValues.Any(x => x.FromCurrency == expenseHeader.Currency && x.FromCurrencyAmount == expenseHeader.TotalValue))
            {
                vm.IsTotalPayOutExeceeded = _convertedValues.Where(x => x.FromCurrency == expenseHeader.Currency && x.FromCurrencyAmount == expenseHeader.TotalValue).First().ToCurrencyAmount > CrewExpenseMaximumUSDPayout.Value;
            }
            else if (CrewExpenseMaximumUSDPayout.HasValue && expenseHeader.TotalValue > CrewExpenseMaximumUSDPayout.Value)
            {
                // With no conversion match, as for USD, the raw total is compared: 200 against a
                // limit of 160 is flagged. A null total never is.
                vm.IsTotalPayOutExeceeded = true;
            }

            if (_crewPersonalDetails != null && _crewPersonalDetails.Any())
            {
                // Rows whose crew is not in the lookup keep their names unchanged.
                var crewPersonalDetails = _crewPersonalDetails.Where(x => x.CrewId == vm.CrewId).FirstOrDefault();

                if(crewPersonalDetails != null)
                {
                    vm.ForeName = crewPersonalDetails.ForeName;
                    vm.SurName = crewPersonalDetails.SurName;
                    RaisePropertyChanged(() => vm.CrewFullName);
                }
            }

            return vm;
        }

        /// <summary>
        /// While a selection is being restored, the unsaved-changes check is skipped and the
        /// selection goes straight to the base.
        /// </summary>
        public override void SelectedItemsChanged(ObservableCollection<ExpenseHeaderViewModel> selectedItems)
        {
            if (!IgnoreSelectionChanges)
            {
                OnSelectedItemsChanging(ref selectedItems);
            }

            base.SelectedItemsChanged(selectedItems);
        }

        /// <summary>
        /// If the context is dirty, the ref value is reset to the previous selection and the user
        /// is asked to confirm. Otherwise, a non-empty selection is stored and announced.
        /// </summary>
        protected void OnSelectedItemsChanging(ref ObservableCollection<ExpenseHeaderViewModel> value)
        {
            if (NavigationContext != null && (NavigationContext.IsDirty) && (!IgnoreSelectionChanges))
            {
                var newValue = value;
                var oldValue = _prevSelectedItems;

                // Cancel the current change of selection.
                value = _prevSelectedItems;

                // The dialog is not awaited; the change has already been undone, and Closed
                // decides later whether to apply it.
                var conirmDialog = new DialogParameters
                {
                    Content = "Are you sure you want to navigate other data ? You will lose any unsaved data",
                    Closed = discard =>
                    {
                        // Discarding clears both dirty flags, then stores and announces the
                        // selection the user picked.
                        if (Equals(discard, true))
                        {
                            // Mark the IsDirty status to false.
                            ClearIsDirty();
                            NavigationContext.ClearIsDirty();

                            // Change the selection and raise request event.
                            _prevSelectedItems = newValue;
                            OnSelectedItemChangeRequested(_prevSelectedItems.ToList());
                        }
                        else
                        {
                            // The flag stops the restore from re-entering the dirty check through
                            // SelectedItemsChanged.
                            IgnoreSelectionChanges = true;

                            _prevSelectedItems = oldValue;
                            //To fix MAPIN-7506 Crew expense : Selection is not retained post cancelation of confirmation dialogue
                            MarkSelectedItems(_prevSelectedItems);

                            // Notifying SelectedItems makes the bound list show the old selection
                            // again.
                            RaisePropertyChanged(() => SelectedItems);
                            IgnoreSelectionChanges = false;
                        }
                    }
                };
                VMService.DialogService.Confirm(conirmDialog);
            }
            else if (value != null && value.Any())
            {
                _prevSelectedItems = value;
                OnSelectedItemChangeRequested(_prevSelectedItems.ToList());
            }
        }

        /// <summary>
        /// Re-announces the base selection after a reload, so the details view follows the current
        /// rows.
        /// </summary>
        public void RaiseSelectedItemsChangedOnRefereshCompleted()
        {
            if (OnSelectedItemChangeRequested != null && base.SelectedItems != null)
            {
                OnSelectedItemChangeRequested(base.SelectedItems.ToList());
            }
        }

        /// <summary>
        /// Commands are created on first use; Cleanup nulls them, so a later get would create new
        /// ones.
        /// </summary>
        private RelayCommand<ExpenseHeaderViewModel> _editCommand;
        public RelayCommand<ExpenseHeaderViewModel> EditCommand
        {
            get { return _editCommand ?? (_editCommand = new RelayCommand<ExpenseHeaderViewModel>(EditExpenses)); }
        }

        private RelayCommand<ExpenseHeaderViewModel> _deleteCrewExpenseCommand;
        public RelayCommand<ExpenseHeaderViewModel> DeleteCrewExpenseCommand
        {
            get { return _deleteCrewExpenseCommand ?? (_deleteCrewExpenseCommand = new RelayCommand<ExpenseHeaderViewModel>(DeleteCrewExpense)); }
        }

        private RelayCommand<ExpenseHeaderViewModel> _viewExpenseDetailsCommand;
        public RelayCommand<ExpenseHeaderViewModel> ViewExpenseDetailsCommand
        {
            get { return _viewExpenseDetailsCommand ?? (_viewExpenseDetailsCommand = new RelayCommand<ExpenseHeaderViewModel>(ViewExpenseDetails)); }
        }
        private void ViewExpenseDetails(ExpenseHeaderViewModel crewExpenseHeaderDetails)
        {
            // Opens the details dialog only for a saved header with Paid status and the edit
            // permission.
            if (crewExpenseHeaderDetails != null && crewExpenseHeaderDetails.Entity != null  && crewExpenseHeaderDetails.Entity.Id != 0 && _isUserHavePermissionForEditExpenseHeader &&  crewExpenseHeaderDetails.StatusId.HasValue && crewExpenseHeaderDetails.StatusId.Value != default && crewExpenseHeaderDetails.StatusId.Value == (int)ExpenseSubmissionStatus.Paid)
            {
                VMService.ModuleNavigationService.CrewMaintenance.NavigateAddCrewExpenseDetailsDialogView(NavigationContext, crewExpenseHeaderDetails.Entity.Id, null);
            }
        }

        private void EditExpenses(ExpenseHeaderViewModel crewExpenseHeaderDetails)
        {
            // Repeats the visibility rule of CreatViewModel, so a stale button cannot open a
            // header whose status no longer allows editing.
            if (crewExpenseHeaderDetails != null && crewExpenseHeaderDetails.Entity != null && crewExpenseHeaderDetails.Entity.Id != 0 && _isUserHavePermissionForEditExpenseHeader && crewExpenseHeaderDetails.StatusId.HasValue && crewExpenseHeaderDetails.StatusId.Value != default && (_validStatusForEdit.Contains(crewExpenseHeaderDetails.StatusId.Value) || (_validStatusForEditPaymentDetailsOnly.Contains(crewExpenseHeaderDetails.StatusId.Value)) && string.IsNullOrWhiteSpace(crewExpenseHeaderDetails.PaymentMethodId)))
            {
                VMService.ModuleNavigationService.CrewMaintenance.NavigateAddCrewExpenseDetailsDialogView(NavigationContext, crewExpenseHeaderDetails.Entity.Id, null);
            }
        }

        private void DeleteCrewExpense(ExpenseHeaderViewModel crewExpenseHeaderDetails)
        {
            // Deletion is offered only when the context has no unsaved changes; the id is kept for
            // the confirm callback.
            if (crewExpenseHeaderDetails != null && crewExpenseHeaderDetails.Entity != null && crewExpenseHeaderDetails.Entity.Id != 0 && NavigationContext != null && NavigationContext.IsDirty == false)
            {
                _expenseHeaderIdForDelete = crewExpenseHeaderDetails.Entity.Id;
                VMService.DialogService.Confirm("Are you sure you want to delete expense details?", DeleteCrewExpenseDetails);
            }
        }

        /// <summary>
        /// Runs as the dialog callback; only an explicit true answer with a stored id goes on to
        /// delete.
        /// </summary>
        private async void DeleteCrewExpenseDetails(bool? confirm)
        {
            if (confirm == true)
            {
                if (_expenseHeaderIdForDelete != 0)
                {
                    await this.DeleteDeleteCrewExpenseAsync(_expenseHeaderIdForDelete);
                }
            }
        }

        private async Task DeleteDeleteCrewExpenseAsync(int expenseHeaderId)
        {
            AddIsBusy();
            CrewExpenseResult<CrewExpenseHeaderRequest> result = null;
            try
            {
                // The current token is released and a new one created, so the delete does not
                // reuse a token an earlier load may have cancelled.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                result = await VMService.DataService.CrewExpensesService.DeleteCrewExpenseDetails(expenseHeaderId, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null && result.Success)
            {
                VMService.DialogService.AlertOnUI(MessageType.Info, "Crew expense details deleted successfully.");

                // The row is removed locally instead of reloading the page. If rows remain, the
                // first one is announced as the new selection.
                if (this != null && this.Any(x => x.Id == expenseHeaderId))
                {
                    var deltedItem = this.FirstOrDefault(x => x.Id == expenseHeaderId);

                    if(deltedItem != null)
                    {
                        this.Remove(deltedItem);
                    }

                    if (this.Any() && OnSelectedItemChangeRequested != null)
                    {
                        var selectedItem = new List<ExpenseHeaderViewModel>();
                        selectedItem.Add(this.FirstOrDefault());
                        OnSelectedItemChangeRequested(selectedItem);
                    }
                }
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to delete crew expense details.");
            }
        }

        /// <summary>
        /// Handles a saved header. It narrows the search to that id plus the current selection,
        /// fetches them, restores the filter, then replaces matching rows or appends new ones.
        /// </summary>
        private async void OnAddEditCrewExpenseHeadersDetails(ExpenseHeader header)
        {
            // The status filter is saved here because it is cleared for the fetch, so the saved
            // header is found whatever its status.
            int? statusId = SearchParameters != null ? SearchParameters.StatusId : null;

            if (header != null && header.Id != 0)
            {
                if (SearchParameters != null)
                {
                    SearchParameters.ExpenseHeaderIds = new List<int> { header.Id };
                    SearchParameters.StatusId = null;
                }
                else
                {
                    SearchParameters = new HeaderItemSearchParameters();
                    SearchParameters.ExpenseHeaderIds = new List<int> { header.Id };
                }

                // The previously selected ids are added so those rows are refreshed in the same
                // call.
                if (_prevSelectedItems != null && SearchParameters != null && SearchParameters.ExpenseHeaderIds != null && _prevSelectedItems != null && _prevSelectedItems.Any())
                {
                    SearchParameters.ExpenseHeaderIds.AddRange(_prevSelectedItems.Select(x => x.Id));
                }

                var search = await GetItems(new PagedRequest { PageNumber = 1, PageSize = 100 }, GetCurrentCancellationToken());
                

                // The status filter comes back, but ExpenseHeaderIds is set to null, not to its
                // earlier value.
                if (SearchParameters != null)
                {
                    SearchParameters.ExpenseHeaderIds = null;
                    SearchParameters.StatusId = statusId != null ? statusId.Value : null;
                }

                if (search != null && search.Result != null && search.Result.Any())
                {
                    // Each pass marks and announces only that item, so the last header returned is
                    // the one left announced.
                    foreach (var expenseHeaderItem in search.Result)
                    {
                        if (this.Any(x => x.Id == expenseHeaderItem.Id))
                        {
                            var itemToUpdate = this.FirstOrDefault(x => x.Id == expenseHeaderItem.Id);

                            if (itemToUpdate != null)
                            {
                                int index = this.IndexOf(itemToUpdate);

                                if (index >= 0)
                                {
                                    this[index] = expenseHeaderItem;
                                }
                            }
                        }
                        else
                        {
                            this.Add(expenseHeaderItem);
                        }

                        if (OnSelectedItemChangeRequested != null)
                        {
                            base.MarkSelectedItems(new ObservableCollection<ExpenseHeaderViewModel> { expenseHeaderItem });
                            OnSelectedItemChangeRequested(new List<ExpenseHeaderViewModel> { expenseHeaderItem });
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Refetches the selected headers by id and replaces their rows, then rebuilds the
        /// selection from the new row objects. Headers that are no longer in the collection drop
        /// out of the selection.
        /// </summary>
        public async Task RefereshSelectedHeaderDetails()
        {
            if (_prevSelectedItems != null && _prevSelectedItems.Any())
            {

                if (SearchParameters != null)
                {
                    SearchParameters.ExpenseHeaderIds = new List<int>();
                    SearchParameters.ExpenseHeaderIds.AddRange(_prevSelectedItems.Select(x => x.Id).Distinct().ToList());
                }
                else
                {
                    SearchParameters = new HeaderItemSearchParameters();
                    SearchParameters.ExpenseHeaderIds = new List<int>();
                    SearchParameters.ExpenseHeaderIds.AddRange(_prevSelectedItems.Select(x => x.Id).Distinct().ToList());
                }

                var search = await GetItems(new PagedRequest { PageNumber = 1, PageSize = 100 }, GetCurrentCancellationToken());

                if (SearchParameters != null)
                {
                    SearchParameters.ExpenseHeaderIds = null;
                }

                if (search != null && search.Result != null && search.Result.Any())
                {
                    // The selection is rebuilt only when the fetch returned rows; an empty or
                    // cancelled fetch leaves it untouched.
                    _prevSelectedItems.Clear();
                    foreach (var updatedExpenseHeader in search.Result)
                    {
                        if (this.Any(x => x.Id == updatedExpenseHeader.Id))
                        {
                            var itemToUpdate = this.FirstOrDefault(x => x.Id == updatedExpenseHeader.Id);

                            if (itemToUpdate != null)
                            {
                                int index = this.IndexOf(itemToUpdate);

                                if (index >= 0)
                                {
                                    this[index] = updatedExpenseHeader;
                                    _prevSelectedItems.Add(this[index]);
                                }
                            }
                        }
                    }

                    // The new row objects are re-marked, because the old selected instances were
                    // replaced in the collection.
                    base.MarkSelectedItems(_prevSelectedItems);
                    OnSelectedItemChangeRequested(_prevSelectedItems.ToList());
                }
            }
        }

        #region Cleanup
        /// <summary>
        /// Clears the cached lookup lists, commands, filter and callback. It must unsubscribe from
        /// the messenger before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (_userDetailsList != null)
            {
                _userDetailsList.Clear();
                _userDetailsList = null;
            }

            if(_convertedValues != null)
            {
                _convertedValues.Clear();
                _convertedValues = null;
            }

            if (_crewPersonalDetails != null)
            {
                _crewPersonalDetails.Clear();
                _crewPersonalDetails = null;
            }

            if (_editCommand != null)
            {
                _editCommand = null;
            }

            if (_deleteCrewExpenseCommand != null)
            {
                _deleteCrewExpenseCommand = null;
            }

            if (_viewExpenseDetailsCommand != null)
                _viewExpenseDetailsCommand = null;

            if (SearchParameters != null)
            {
                SearchParameters = null;
            }

            if (OnSelectedItemChangeRequested != null)
            {
                OnSelectedItemChangeRequested = null;
            }
            // The token and handler must match the registration in the constructor, or the
            // subscription stays active.
            Messenger.Default.Unregister<ExpenseHeader>(this, "AddEditCrewExpenseMessagerToken", OnAddEditCrewExpenseHeadersDetails);
            base.Cleanup();
        }
        #endregion
    }
}
