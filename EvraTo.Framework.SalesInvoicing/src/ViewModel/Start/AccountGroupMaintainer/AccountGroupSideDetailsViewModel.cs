/*
 * Backs a side panel that lists the account group mappings of one customer group mapping record as
 * grouped rows, each holding its accounts. Refresh loads the flat mapping list from the accounts
 * service, GroupAccountMappings folds it into GroupedAccountGroupMappings and sets
 * GroupedAccountCount, and the record's ids are then stored for the commands. Add and edit open a
 * dialog that is given RefreshOnChange as its refresh callback. A confirmed delete calls the
 * service and then runs the same RefreshOnChange, which broadcasts a refresh message and reloads
 * the panel. The three commands are enabled by security key permissions, and add and edit only act
 * once a refresh has stored a non-empty group mapping id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Practices.ObjectBuilder2;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase.Invoicing;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.AccountGroupMaintainer
{
    /// <summary>
    /// The bound entity is a CustGroupMappedResponse; its GcmId keys the mapping lookup and its
    /// customer fields are copied into the dialog parameters.
    /// </summary>
    public class AccountGroupSideDetailsViewModel : BaseDetailsViewModel<CustGroupMappedResponse>
    {
        /// <summary>
        /// Stored from either constructor and set to null in Cleanup.
        /// </summary>
        private Action _refreshSideData;
        private bool _isInDesignMode;
        private Action<CustGroupMappedResponse> _onSelectedChanged;

        /// <summary>
        /// True only while Refresh awaits its load, so an OnSelectedCustomerChanged call in that
        /// window clears the flat list instead of starting a second load.
        /// </summary>
        private bool _isInitialLoad;
        /// <summary>
        /// _gcmId and the three client customer fields are copied from the entity at the end of
        /// Refresh and passed to the add and edit dialogs; while _gcmId is empty or whitespace, add
        /// and edit do nothing.
        /// </summary>
        private string _gcmId;
        private string _clientCustCmpId;
        private string _clientCustCmpName;
        private string _clientCustCoyId;
        /// <summary>
        /// Flat list returned by the service; it is the source for grouping and is also handed to
        /// the dialogs as GroupList. Reset clears it and sets it to null before each load.
        /// </summary>
        private List<GetCustGroupAccMappingResponse> _accountGroupMappings;
        private string _chhId;
        /// <summary>
        /// Gets/sets Chart Header ID
        /// </summary>
        public string ChhId
        {
            get { return _chhId; }
            set { Set(() => ChhId, ref _chhId, value); }
        }

        /// <summary>
        /// Gets/sets the value which indicates whether Filter gets applied for datagrid or not
        /// </summary>
        private bool _isFilterSortingAllowed;
        /// <summary>
        /// Set true after a load that returned rows and false after an empty or null result; a
        /// cancelled load leaves it unchanged.
        /// </summary>
        public bool IsFilterSortingAllowed
        {
            get { return _isFilterSortingAllowed; }
            set { Set(() => IsFilterSortingAllowed, ref _isFilterSortingAllowed, value); }
        }

        private int _groupedAccountCount;
        /// <summary>
        /// Gets/sets the total rows count in the grouped account grid
        /// </summary>
        public int GroupedAccountCount
        {
            get { return _groupedAccountCount; }
            // Raises PropertyChanged only when the value differs. It counts grouped rows, not
            // accounts: five mappings falling into two groups give 2.
            set
            {
                if (_groupedAccountCount != value)
                {
                    _groupedAccountCount = value;
                    RaisePropertyChanged(() => GroupedAccountCount);
                }
            }
        }

        private SpecialisedObservableCollection<GetCustGroupAccMappingResponseViewModel> _groupedAccountGroupMappings;
        /// <summary>
        /// Gets/sets the account group mappings to the collection
        /// </summary>
        public SpecialisedObservableCollection<GetCustGroupAccMappingResponseViewModel> GroupedAccountGroupMappings
        {
            get { return _groupedAccountGroupMappings; }
            // Assigning null, as Reset does, also notifies the view, so the grid loses its rows at
            // once.
            set
            {
                if (_groupedAccountGroupMappings != value)
                {
                    _groupedAccountGroupMappings = value;
                    RaisePropertyChanged(() => GroupedAccountGroupMappings);
                }
            }
        }
        private string _coyId;
        /// <summary>
        /// Gets/sets CompanyId 
        /// </summary>
        public string CoyId
        {
            get { return _coyId; }
            set { Set(() => CoyId, ref _coyId, value); }
        }
        #region Commands

        private RelayCommand<GetCustGroupAccMappingResponseViewModel> _addGroupCommand;
        /// <summary>
        /// Command to add a group
        /// </summary>
        public RelayCommand<GetCustGroupAccMappingResponseViewModel> AddGroupCommand => _addGroupCommand ??
                                                                                        (_addGroupCommand =
                                                                                            new RelayCommand<GetCustGroupAccMappingResponseViewModel>(OnAddGroup,
                                                                                                CanAddGroup));

        private RelayCommand<GetCustGroupAccMappingResponseViewModel> _editGroupCommand;
        /// <summary>
        /// Command to edit a group
        /// </summary>
        public RelayCommand<GetCustGroupAccMappingResponseViewModel> EditGroupCommand => _editGroupCommand ??
                                                                                         (_editGroupCommand =
                                                                                             new RelayCommand<GetCustGroupAccMappingResponseViewModel>(OnEditGroup,
                                                                                                 CanEditGroup));

        private RelayCommand<GetCustGroupAccMappingResponseViewModel> _deleteGroupCommand;
        /// <summary>
        /// Command to delete a group
        /// </summary>
        public RelayCommand<GetCustGroupAccMappingResponseViewModel> DeleteGroupCommand => _deleteGroupCommand ??
                                                                                           (_deleteGroupCommand =
                                                                                               new RelayCommand<GetCustGroupAccMappingResponseViewModel>(OnDeleteGroup,
                                                                                                   CanDeleteGroup));

        private RelayCommand<GetCustGroupAccMappingResponseViewModel> _expandSelectedGroupCommand;
        /// <summary>
        /// Command to expand a group
        /// </summary>
        public RelayCommand<GetCustGroupAccMappingResponseViewModel> ExpandSelectedGroupCommand => _expandSelectedGroupCommand ??
                                                                                                   (_expandSelectedGroupCommand = new RelayCommand<GetCustGroupAccMappingResponseViewModel>(ShowAccIdList));

        private RelayCommand<GetCustGroupAccMappingResponseViewModel> _collapseSelectedGroupCommand;
        /// <summary>
        /// Command to collapse a group
        /// </summary>
        public RelayCommand<GetCustGroupAccMappingResponseViewModel> CollapseSelectedGroupCommand => _collapseSelectedGroupCommand ??
                                                                                                     (_collapseSelectedGroupCommand = new RelayCommand<GetCustGroupAccMappingResponseViewModel>(HideAccIdList));
        #endregion

        /// <summary>
        /// Constructor for AccountGroupSideDetailsViewModel
        /// </summary>
        /// <param name="context"></param>
        /// <param name="isDetailVisible"></param>
        public AccountGroupSideDetailsViewModel(INavigationContext context, bool isDetailVisible, string chhId, Action refreshData) : base(context)
        {
            // Visibility comes from the caller here; the second constructor passes false.
            IsVisible = isDetailVisible;
            _refreshSideData = refreshData;
            _chhId = chhId;
        }

        /// <summary>
        /// Constructor used by the customer tab; the chart header is set afterwards through ChhId.
        /// </summary>
        public AccountGroupSideDetailsViewModel(INavigationContext context, bool isInDesignMode, Action<CustGroupMappedResponse> onSelectedChanged, Action refreshList)
            : this(context, false, (string)null, refreshList)
        {
            // Chains to the first constructor with no chart header id and the panel hidden, then
            // keeps the design-mode flag and the selection callback.
            _isInDesignMode = isInDesignMode;
            _onSelectedChanged = onSelectedChanged;
        }

        #region DeleteCommands

        /// <summary>
        /// The selected row plays no part; only the security key permission decides.
        /// </summary>
        private bool CanDeleteGroup(GetCustGroupAccMappingResponseViewModel selectedItem)
        {
            return VMService.ModuleService.GetSecurityKey("SalesInvoicing", "652AE130-BB07-4BDC-B491-9DC4ADC28619").Permission;
        }

        private void OnDeleteGroup(GetCustGroupAccMappingResponseViewModel selectedItem)
        {
            var paramter = new DialogParameters()
            {
                Content = "Are you sure you want to delete the selected item?",
                CancelButtonContent = "No",
                OkButtonContent = "Yes",
                Closed = (value) =>
                {
                    // object.Equals accepts only a boxed true, so a null or false dialog result
                    // does nothing. Blank GchIds are dropped and duplicates removed: accounts with
                    // GchIds A, A, null and B give [A, B].
                    if (object.Equals(value, true) && selectedItem != null)
                    {
                        var _gchIdList = selectedItem.AccountList.Select(x => x.GchId).Where(x => !string.IsNullOrEmpty(x)).Distinct().ToList();
                        // The task is not awaited, so the dialog callback returns at once while
                        // the delete runs; DeleteGroupAsync shows its own success or error alert.
                        var result = DeleteGroupAsync(_gchIdList);
                    }
                }
            };
            VMService.DialogService.Confirm(paramter);
        }

        private async Task DeleteGroupAsync(List<string> _gchIdList)
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            // response stays false unless the service confirms, so an empty id list, an unloaded
            // list or a cancellation all end in the error alert below.
            bool response = false;
            try
            {
                if (_accountGroupMappings != null && GroupedAccountGroupMappings != null)
                {
                    if (_gchIdList.Any())
                    {
                        response = await VMService.DataService.AccountsServiceCoreAPI.DeleteCustGroupAccMapping(_gchIdList, cancelToken);
                    }

                }
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                // Busy state is removed before any alert, in every outcome, including an exception
                // that escapes the try.
                RemoveIsBusy();
            }
            if (response)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Group deleted successfully.");
                // On success the panel reloads and other listeners get the refresh message through
                // RefreshOnChange.
                RefreshOnChange();
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Unable to delete Group.");
            }
        }
        #endregion

        #region EditCommands

        private void OnEditGroup(GetCustGroupAccMappingResponseViewModel selectedItem)
        {
            // Needs both a row and a group mapping id from a finished Refresh; otherwise the
            // command does nothing.
            if (selectedItem != null && !string.IsNullOrWhiteSpace(_gcmId))
            {
                // The first non-blank GchId in the row's accounts identifies the group being
                // edited, and the first account carrying one supplies the indirect customer
                // fields.
                string gchId = selectedItem.AccountList?.Where(x => !string.IsNullOrWhiteSpace(x.GchId)).Select(x => x.GchId).Distinct().FirstOrDefault();
                var selectedData = selectedItem.AccountList?.Where(x => !string.IsNullOrWhiteSpace(x.GchId)).Distinct().FirstOrDefault();
                var _updateViewData = new Action(RefreshOnChange);
                // Client customer values come from the loaded entity, while the indirect customer
                // values come from the chosen account; SelectedItem holds the underlying entity of
                // every account in the row.
                var paramDictionary = new Dictionary<string, object>
                {
                    {"SelectedItem", selectedItem.AccountList?.Select(x => x.Entity).ToList()},
                    {"SelectedGcmId", _gcmId},
                    {"RefreshList", _updateViewData},
                    {"IsEdit", true},
                    {"ChartHeaderId", _chhId},
                    {"SelectedGchId", gchId},
                    {"GroupList", _accountGroupMappings},
                    {"CoyId", _coyId},
                    {"IndirectCustCmpId", selectedData?.IndirectCustCmpId},
                    {"IndirectCustCmpName", selectedData?.IndirectCustCmpName},
                    {"IndirectCustCoyId", selectedData?.IndirectCustCoyId},
                    {"ClientCustCmpId", _clientCustCmpId},
                    {"ClientCustCmpName", _clientCustCmpName},
                    {"ClientCustCoyId", _clientCustCoyId}
                };
                VMService.ModuleNavigationService.SalesInvoicing.AddGroupDialogView(NavigationContext, paramDictionary);
            }
        }

        private bool CanEditGroup(GetCustGroupAccMappingResponseViewModel selectedItem)
        {
            // As with delete and add, only the security key permission decides.
            return VMService.ModuleService.GetSecurityKey("SalesInvoicing", "C68E20F6-3A07-4365-A790-04D2F8465572").Permission;
        }

        private void GroupAccountMappings()
        {
            // An empty or null source still leaves an empty collection bound, reusing the existing
            // one when present, with the count at 0.
            if (_accountGroupMappings == null || !_accountGroupMappings.Any())
            {
                if (GroupedAccountGroupMappings != null)
                {
                    GroupedAccountGroupMappings.Clear();
                }
                else
                {
                    GroupedAccountGroupMappings = new SpecialisedObservableCollection<GetCustGroupAccMappingResponseViewModel>();
                }
                RaisePropertyChanged(() => GroupedAccountGroupMappings);
                GroupedAccountCount = 0;
                return;
            }

            // A new collection replaces the old one, so the setter notifies the view of the swap
            // before rows are added.
            GroupedAccountGroupMappings = new SpecialisedObservableCollection<GetCustGroupAccMappingResponseViewModel>();
            // Rows are grouped on group, invoice, period and indirect customer text, with null
            // treated like empty. The key comparison is case-sensitive but the sort is not:
            // GroupDesc values "Fuel", "fuel" and null give three groups, ordered "" first, then
            // "Fuel" and "fuel" in their first-seen order because OrderBy is stable.
            var groupedAccMappings = _accountGroupMappings
                .GroupBy(x => new { Group = x.GroupDesc ?? string.Empty, Invoice = x.InvDesc ?? string.Empty, PeriodDesc = x.PeriodDesc ?? string.Empty, Customer = x.IndirectCustCmpName ?? string.Empty })
                .OrderBy(g => g.Key.Group, StringComparer.OrdinalIgnoreCase)
                .ToList();

            foreach (var grouping in groupedAccMappings)
            {
                // Each account row wraps its mapping and normalises the short codes and line
                // currency: null becomes empty and surrounding spaces are trimmed, so " AB " shows
                // as "AB".
                var accountList = grouping.Select(x => new GetCustGroupAccMappingResponseViewModel(x, NavigationContext, null, false, _coyId)
                {
                    AccId = x.AccId,
                    VesselShortCode = (x.VesselShortCode ?? string.Empty).Trim(),
                    AuxGen1ShortCode = (x.AuxGen1ShortCode ?? string.Empty).Trim(),
                    AuxGen2ShortCode = (x.AuxGen2ShortCode ?? string.Empty).Trim(),
                    AuxGen3ShortCode = (x.AuxGen3ShortCode ?? string.Empty).Trim(),
                    AuxVesselShortCode = (x.AuxVesselShortCode ?? string.Empty).Trim(),
                    SeasonalShortCode = (x.SeasonalShortCode ?? string.Empty).Trim(),
                    NationalityShortCode = (x.NationalityShortCode ?? string.Empty).Trim(),
                    RankShortCode = (x.RankShortCode ?? string.Empty).Trim(),
                    HFMC1ShortCode = (x.HFMC1ShortCode ?? string.Empty).Trim(),
                    HFMC3ShortCode = (x.HFMC3ShortCode ?? string.Empty).Trim(),
                    AuoShortCode = (x.AuoShortCode ?? string.Empty).Trim(),
                    LineCurr = (x.LineCurr ?? string.Empty).Trim(),
                    GroupDesc = x.GroupDesc,
                }).ToList();

                // The header row carries only the four key values and its accounts; delete and
                // edit read their GchIds from this AccountList.
                var accountGroup = new GetCustGroupAccMappingResponseViewModel(NavigationContext, false)
                {
                    GroupDesc = grouping.Key.Group,
                    InvDesc = grouping.Key.Invoice,
                    PeriodDesc = grouping.Key.PeriodDesc,
                    IndirectCustCmpName = grouping.Key.Customer,
                    AccountList = accountList
                };
                GroupedAccountGroupMappings.Add(accountGroup);
            }
            RaisePropertyChanged(() => GroupedAccountGroupMappings);
            // The count is the number of groups, not of accounts.
            GroupedAccountCount = GroupedAccountGroupMappings.Count;
        }

        /// <summary>
        /// Loads the account group mappings of the selected customer
        /// </summary>
        /// <param name="selected">Selected customer</param>
        public async void OnSelectedCustomerChanged(CustGroupMappedResponse selected)
        {
            // Skipped while Refresh is loading; a null selection or a call during that load clears
            // the flat list instead.
            if (selected != null && !_isInitialLoad)
            {
                await LoadAccountGroupMappingsAsync(selected.GcmId);
            }
            else
            {
                _accountGroupMappings?.Clear();
            }
        }

        /// <summary>
        /// Toggles the visibility of the details
        /// </summary>
        public void ShowAdditionalDetails()
        {
            // Flips the visibility first set by the constructor.
            IsVisible = !IsVisible;
        }

        /// <summary>
        /// Loads the account group mappings of the entity and keeps its client customer details.
        /// </summary>
        /// <param name="entity">Entity</param>
        /// <param name="token">CancellationToken</param>
        /// <returns></returns>
        protected override async Task Refresh(CustGroupMappedResponse entity, CancellationToken token)
        {
            // The flag brackets the load so OnSelectedCustomerChanged does not start an
            // overlapping one.
            _isInitialLoad = true;
            await LoadAccountGroupMappingsAsync(entity.GcmId);
            _isInitialLoad = false;
            // The ids are stored only after the load completes, so add and edit do nothing until
            // then.
            _gcmId = entity != null ? entity.GcmId : string.Empty;
            _clientCustCmpId = entity != null ? entity.CustCmpId : string.Empty;
            _clientCustCmpName = entity != null ? entity.CustCmpDesc : string.Empty;
            _clientCustCoyId = entity != null ? entity.CustCmpCoyId : string.Empty;
            // Re-queries the add command's can-execute state now that the ids are known.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Raises all can execute changed events
        /// </summary>
        public void RaiseCommandChanges()
        {
            // Only the add command is notified here.
            _addGroupCommand?.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Loads All the Account Group Mappings which is associated to the passed gcmId
        /// </summary>
        /// <param name="gcmId"></param>
        /// <returns></returns>
        private async Task LoadAccountGroupMappingsAsync(string gcmId)
        {
            // Count and both lists are cleared first, so the grid shows empty while the request is
            // in flight.
            GroupedAccountCount = 0;
            Reset();
            AddIsBusy();
            try
            {
                var request = new GetCustGroupAccMappingRequest() { GcmId = gcmId };
                // Uses the current token without creating one; a cancellation is swallowed below
                // and leaves the panel empty.
                _accountGroupMappings = await VMService.DataService.AccountsServiceCoreAPI.GetCustGroupAccMappingList(request,GetCurrentCancellationToken());

                if (_accountGroupMappings != null && _accountGroupMappings.Any())
                {
                    GroupAccountMappings();
                    IsFilterSortingAllowed = true;
                }
                else
                {
                    // After Reset the grouped collection is null, so this notification leaves the
                    // grid with no rows.
                    RaisePropertyChanged(() => GroupedAccountGroupMappings);
                    IsFilterSortingAllowed = false;
                }
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }
        }
        #endregion

        #region GroupAddCommand

        private bool CanAddGroup(GetCustGroupAccMappingResponseViewModel selectedItem)
        {
            return VMService.ModuleService.GetSecurityKey("SalesInvoicing", "F9166271-AC46-4508-85F2-0B2ADC85CFB1").Permission;
        }

        private void OnAddGroup(GetCustGroupAccMappingResponseViewModel selectedItem)
        {
            // Add needs only the group mapping id; the dialog gets no selected rows, no GchId and
            // IsEdit false.
            if (!string.IsNullOrWhiteSpace(_gcmId))
            {
                var _updateViewData = new Action(RefreshOnChange);
                var paramDictionary = new Dictionary<string, object>
                {
                    {"SelectedGcmId", _gcmId},
                    {"RefreshList", _updateViewData},
                    {"IsEdit", false},
                    {"ChartHeaderId", _chhId},
                    {"SelectedGchId", null},
                    {"GroupList", _accountGroupMappings},
                    {"CoyId", _coyId},
                    {"ClientCustCmpId", _clientCustCmpId},
                    {"ClientCustCmpName", _clientCustCmpName},
                    {"ClientCustCoyId", _clientCustCoyId}
                };
                VMService.ModuleNavigationService.SalesInvoicing.AddGroupDialogView(NavigationContext, paramDictionary);

            }
        }
        /// <summary>
        /// Method used to refresh the grid on edit/add/delete
        /// </summary>
        private void RefreshOnChange()
        {
            // MvvmLight's default messenger delivers true to recipients registered for a bool with
            // this token; then the panel reloads its own entity without awaiting the task.
            Messenger.Default.Send(true, "HOBInvoiceGroupRefreshToken");
            var res = Refresh(Entity, CreateCurrentCancelationToken());
        }
        private void HideAccIdList(GetCustGroupAccMappingResponseViewModel selectedItem)
        {
            // Expand and collapse only flip IsSelected on the given row and re-query the add
            // command; a null row just re-queries.
            if (selectedItem != null)
            {
                selectedItem.IsSelected = false;
            }
            RaiseCommandChanges();
        }

        private void ShowAccIdList(GetCustGroupAccMappingResponseViewModel selectedItem)
        {
            if (selectedItem != null)
            {
                selectedItem.IsSelected = true;
            }
            RaiseCommandChanges();
        }
        #endregion

        protected override void Reset()
        {
            // Both lists are cleared before being dropped, and each group's AccountList is emptied
            // first, so any holder of these same list objects, such as a dialog given GroupList,
            // sees them emptied.
            if (_accountGroupMappings != null)
            {
                _accountGroupMappings.Clear();
                _accountGroupMappings = null;
            }
            if (GroupedAccountGroupMappings != null)
            {
                GroupedAccountGroupMappings.ForEach(x=>x.AccountList.Clear());
                GroupedAccountGroupMappings.Clear();
                GroupedAccountGroupMappings = null;
            }
        }

        /// <summary>
        /// Destroys referenced object
        /// </summary>
        public override void Cleanup()
        {
            // Reset empties the data; the add command field and refresh callback are dropped,
            // though reading AddGroupCommand again would create a new command.
            Reset();
            GroupedAccountCount = 0;
            _addGroupCommand = null;
            _refreshSideData = null;
            base.Cleanup();
        }
    }
}
