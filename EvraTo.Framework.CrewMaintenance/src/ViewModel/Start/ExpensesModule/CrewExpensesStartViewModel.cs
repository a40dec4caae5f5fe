/*
 * Runs the crew expenses start screen. Filter inputs (crew, vessel, activity, status, expense id,
 * mobilisation cell, approver companies) become search parameters for a header grid. Selecting
 * headers loads their line details into a second grid, and selecting a line loads its attachments.
 * Initialise builds the lookups and grids, wires their callbacks, loads reference lists in
 * parallel, and then applies permission-based defaults. The commands for search, save, cancel,
 * send for payment, paid and export depend on the context's dirty flag and the current selections,
 * so each state change ends in RaiseCommandChanges. Messages with header ids trigger a header
 * refresh that reselects those headers, and Cleanup unhooks and releases everything.
 */
#region Namespaces

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Model.CrewExpenses;
using EvraTo.Framework.Common.Model.CrewNotifications;
using EvraTo.Framework.Common.Model.Icons;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.CrewMaintenance;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Data;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.CrewMaintenance.ViewModel.Data;
using EvraTo.Framework.CrewMaintenance.ViewModel.Lookups;
using EvraTo.Framework.CrewMaintenance.ViewModel.Start.ExpensesModule.Data;
using EvraTo.Framework.CrewMaintenance.ViewModel.Start.ExpensesModule.SubViewModels.AddCrewExpense;
using EvraTo.Framework.Resource.Geometries;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Accounts;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using Status = EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.CrewExpenseHeaderStatusEnum;
using LineItemStatus = EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.CrewExpenseStatusEnum;
#endregion
namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.ExpensesModule
{
    /// <summary>
    /// Defines the <see cref="CrewExpensesStartViewModel" />
    /// </summary>
    public class CrewExpensesStartViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Defines the _isAdminToAllowModificationControlAssigned
        /// </summary>
        private bool _isAdminToAllowModificationControlAssigned;

        /// <summary>
        /// Defines the _crewExpenseMaximumUSDPayout
        /// </summary>
        private int? _crewExpenseMaximumUSDPayout;

        /// <summary>
        /// Holds the mobilisation cell picked when the cell list was loaded. Clear restores
        /// SelectedMobilisationCell to this value rather than to null, so the filter returns to its
        /// loaded default.
        /// </summary>
        private Lookup _defaultMobilisationCell = null;

        /// <summary>
        /// Defines the currentExpenseActivitySelection
        /// </summary>
        private CrewExpenseCategory _currentExpenseActivitySelection;

        /// <summary>
        /// Defines the preselectedHeaderIds
        /// </summary>
        private List<int> _preselectedHeaderIds;

        /// <summary>
        /// Defines the _approversView
        /// </summary>
        private MenuItemToggleButton _approversView;

        /// <summary>
        /// Defines the skipOnSelectedChanged
        /// </summary>
        private bool _skipOnSelectedChanged;

        /// <summary>
        /// Defines the _user
        /// </summary>
        private User _user;

        /// <summary>
        /// Defines the _userVesselLookup
        /// </summary>
        private CrewExpenseAllVesselLookupControlViewModel _userVesselLookup;

        /// <summary>
        /// Gets or sets the UserVesselLookup
        /// </summary>
        public CrewExpenseAllVesselLookupControlViewModel UserVesselLookup
        {
            get => _userVesselLookup;
            set => Set(() => UserVesselLookup, ref _userVesselLookup, value);
        }

        /// <summary>
        /// Defines the _crewExpensesId
        /// </summary>
        private int? _crewExpensesId;

        /// <summary>
        /// Gets or sets the CrewExpensesId
        /// </summary>
        public int? CrewExpensesId
        {
            get => _crewExpensesId;
            set
            {
                // Set returns true only when the value really changed, so command predicates are
                // re-evaluated only then. CanSearch and CanClear both count a non-null expense id
                // as an active filter.
                if (Set(() => CrewExpensesId, ref _crewExpensesId, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Defines the _crewLookup
        /// </summary>
        private CrewExpenseLookupControlViewModel _crewLookup;

        /// <summary>
        /// Gets or sets the CrewLookup
        /// </summary>
        public CrewExpenseLookupControlViewModel CrewLookup
        {
            get => _crewLookup;
            set => Set(() => CrewLookup, ref _crewLookup, value);
        }

        /// <summary>
        /// Defines the _expensesActivityList
        /// </summary>
        private List<CrewExpenseCategory> _expensesActivityList;

        /// <summary>
        /// Gets or sets the ExpensesActivityList
        /// </summary>
        public List<CrewExpenseCategory> ExpensesActivityList
        {
            get => _expensesActivityList;
            set => Set(() => ExpensesActivityList, ref _expensesActivityList, value);
        }

        /// <summary>
        /// Defines the _expensesActivitySelectedItem
        /// </summary>
        private CrewExpenseCategory _expensesActivitySelectedItem;

        /// <summary>
        /// Gets or sets the ExpensesActivitySelectedItem
        /// </summary>
        public CrewExpenseCategory ExpensesActivitySelectedItem
        {
            get => _expensesActivitySelectedItem;
            set
            {
                // The activity feeds ActivityId in GetSearchParameters. Search also copies it into
                // _currentExpenseActivitySelection so the line grid can preselect the same
                // category after loading.
                if (Set(() => ExpensesActivitySelectedItem, ref _expensesActivitySelectedItem, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Defines the expensesStatusList
        /// </summary>
        private List<CrewExpenseStatus> _ExpensesStatusList;

        /// <summary>
        /// Gets or sets the ExpensesStatusList
        /// </summary>
        public List<CrewExpenseStatus> ExpensesStatusList
        {
            get => _ExpensesStatusList;
            set => Set(() => ExpensesStatusList, ref _ExpensesStatusList, value);
        }

        /// <summary>
        /// Defines the expensesStatusSelectedItem
        /// </summary>
        private CrewExpenseStatus _expensesStatusSelectedItem;

        /// <summary>
        /// Gets or sets the ExpensesStatusSelectedItem
        /// </summary>
        public CrewExpenseStatus ExpensesStatusSelectedItem
        {
            get => _expensesStatusSelectedItem;
            set
            {
                // The status feeds StatusId in GetSearchParameters.
                // LineDetailsCollection.IsSendForPayment is also derived from it when headers are
                // selected.
                if (Set(() => ExpensesStatusSelectedItem, ref _expensesStatusSelectedItem, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Defines the _crewExpensesCollection
        /// </summary>
        private CrewExpensesCollectionViewModel _crewExpensesCollection;

        /// <summary>
        /// Gets or sets the CrewExpensesCollection
        /// </summary>
        public CrewExpensesCollectionViewModel CrewExpensesCollection
        {
            get => _crewExpensesCollection;
            set => Set(() => CrewExpensesCollection, ref _crewExpensesCollection, value);
        }

        /// <summary>
        /// Defines the _lineDetailsCollection
        /// </summary>
        private LineDetailsCollectionViewModel _lineDetailsCollection;

        /// <summary>
        /// Gets or sets the LineDetailsCollection
        /// </summary>
        public LineDetailsCollectionViewModel LineDetailsCollection
        {
            get => _lineDetailsCollection;
            set => Set(() => LineDetailsCollection, ref _lineDetailsCollection, value);
        }

        /// <summary>
        /// Defines the _attachmentItems
        /// </summary>
        private ExpenseAttachmentCollectionViewModel _attachmentItems;

        /// <summary>
        /// Gets or sets the AttachmentItems
        /// </summary>
        public ExpenseAttachmentCollectionViewModel AttachmentItems
        {
            get => _attachmentItems;
            set => Set(() => AttachmentItems, ref _attachmentItems, value);
        }

        /// <summary>
        /// Defines the _crewExpenseActions
        /// </summary>
        private MenuItem _crewExpenseActions;

        /// <summary>
        /// Gets the CrewExpenseActions
        /// </summary>
        public MenuItem CrewExpenseActions => _crewExpenseActions ?? (_crewExpenseActions = CreateCrewExpenseAction());

        /// <summary>
        /// Defines the _selectedExpensesHeaderCount
        /// </summary>
        private int _selectedExpensesHeaderCount;

        /// <summary>
        /// Gets or sets the SelectedExpensesHeaderCount
        /// </summary>
        public int SelectedExpensesHeaderCount
        {
            get => _selectedExpensesHeaderCount;
            set => Set(() => SelectedExpensesHeaderCount, ref _selectedExpensesHeaderCount, value);
        }

        /// <summary>
        /// Defines the _isArrowButtonVisible
        /// </summary>
        private bool _isArrowButtonVisible;

        /// <summary>
        /// Gets or sets the IsArrowButtonVisible
        /// </summary>
        public bool IsArrowButtonVisible
        {
            get => _isArrowButtonVisible;
            set => Set(() => IsArrowButtonVisible, ref _isArrowButtonVisible, value);
        }

        /// <summary>
        /// Defines the _lineItemDetails
        /// </summary>
        private string _lineItemDetails;

        /// <summary>
        /// Gets or sets the LineItemDetails
        /// </summary>
        public string LineItemDetails
        {
            get
            {
                return _lineItemDetails;
            }

            set
            {
                Set(() => LineItemDetails, ref _lineItemDetails, value);
            }
        }

        /// <summary>
        /// Defines the _isAwaitingApprovalsOnly
        /// </summary>
        private bool _isAwaitingApprovalsOnly;

        /// <summary>
        /// Gets or sets the IsAwaitingApprovalsOnly
        /// </summary>
        public bool IsAwaitingApprovalsOnly
        {
            get
            {
                return _isAwaitingApprovalsOnly;
            }

            set
            {
                // Awaiting-approvals mode disables the status filter, and leaving it re-enables
                // the filter. IsStatusEnable's setter nulls ExpensesStatusSelectedItem when it
                // turns false, so switching this mode on also drops any chosen status.
                if (Set(() => IsAwaitingApprovalsOnly, ref _isAwaitingApprovalsOnly, value))
                {
                    IsStatusEnable = value ? false : true;
                    // The flag is itself a search filter, so Search and Clear availability is
                    // recomputed.
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Defines the _isApproversView
        /// </summary>
        private bool _isApproversView;

        /// <summary>
        /// Gets or sets a value indicating whether IsApproversView
        /// </summary>
        public bool IsApproversView
        {
            get
            {
                return _isApproversView;
            }

            set
            {
                if (Set(() => IsApproversView, ref _isApproversView, value))
                {
                    // Approvers view decides whether GetSearchParameters sends approver companies
                    // and the awaiting flag, or the mobilisation cell instead, so command state is
                    // refreshed.
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Defines the _isStatusEnable
        /// </summary>
        private bool _isStatusEnable;

        /// <summary>
        /// Gets or sets a value indicating whether IsStatusEnable
        /// </summary>
        public bool IsStatusEnable
        {
            get
            {
                return _isStatusEnable;
            }

            set
            {
                // Only a change to false clears the status selection. Setting true leaves
                // ExpensesStatusSelectedItem as it is, which is null if it was cleared earlier.
                if (Set(() => IsStatusEnable, ref _isStatusEnable, value) && !value)
                {
                    ExpensesStatusSelectedItem = null;
                }
            }
        }

        /// <summary>
        /// Defines the _crewExpensesUserAssignedCoysList
        /// </summary>
        private SpecialisedObservableCollection<SearchableDropDownItem> _crewExpensesUserAssignedCoysList;

        /// <summary>
        /// Gets or sets the CrewExpensesUserAssignedCoysList
        /// </summary>
        public SpecialisedObservableCollection<SearchableDropDownItem> CrewExpensesUserAssignedCoysList
        {
            get
            {
                return _crewExpensesUserAssignedCoysList;
            }

            set
            {
                Set(() => CrewExpensesUserAssignedCoysList, ref _crewExpensesUserAssignedCoysList, value);
            }
        }

        /// <summary>
        /// Defines the _activityCategoryMappingActions
        /// </summary>
        private MenuItem _activityCategoryMappingActions;
        /// <summary>
        /// Gets the ActivityCategoryMappingActions
        /// </summary>
        public MenuItem ActivityCategoryMappingActions => _activityCategoryMappingActions ?? (_activityCategoryMappingActions = CreateActivityCategoryMappingActions());

        /// <summary>
        /// Defines the _searchCommand
        /// </summary>
        private RelayCommand _searchCommand;

        /// <summary>
        /// Gets the SearchCommand
        /// </summary>
        public RelayCommand SearchCommand => _searchCommand ?? (_searchCommand = new RelayCommand(Search));

        /// <summary>
        /// Defines the _clearCommand
        /// </summary>
        private RelayCommand _clearCommand;

        /// <summary>
        /// Gets the ClearCommand
        /// </summary>
        public RelayCommand ClearCommand => _clearCommand ?? (_clearCommand = new RelayCommand(Clear, CanClear));

        /// <summary>
        /// Defines the _saveCommand
        /// </summary>
        private RelayCommand _saveCommand;

        /// <summary>
        /// Gets the SaveCommand
        /// </summary>
        public RelayCommand SaveCommand => _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));

        /// <summary>
        /// Defines the _cancelCommand
        /// </summary>
        private RelayCommand _cancelCommand;

        /// <summary>
        /// Gets the CancelCommand
        /// </summary>
        public RelayCommand CancelCommand => _cancelCommand ?? (_cancelCommand = new RelayCommand(Cancel, CanCancel));

        /// <summary>
        /// Defines the _refreshCommand
        /// </summary>
        private RelayCommand _refreshCommand;

        /// <summary>
        /// Gets the RefreshCommand
        /// </summary>
        public RelayCommand RefreshCommand => _refreshCommand ?? (_refreshCommand = new RelayCommand(RefreshRibbon));

        /// <summary>
        /// Defines the _assignedCoysCommand
        /// </summary>
        private RelayCommand _assignedCoysCommand;

        /// <summary>
        /// Gets the AssignedCoysCommand
        /// </summary>
        public RelayCommand AssignedCoysCommand => _assignedCoysCommand ?? (_assignedCoysCommand = new RelayCommand(NavigateToUserAssignedCoys));

        /// <summary>
        /// Defines the _addCommand
        /// </summary>
        private RelayCommand _addCommand;

        /// <summary>
        /// Gets the AddCommand
        /// </summary>
        public RelayCommand AddCommand => _addCommand ?? (_addCommand = new RelayCommand(AddCrewExpense, CanAddCrewExpense));

        /// <summary>
        /// Defines the _exportAndMergeDocumentsCommand
        /// </summary>
        private RelayCommand _exportAndMergeDocumentsCommand;
        /// <summary>
        /// Gets the ExportAndMergeDocumentsCommand
        /// </summary>
        public RelayCommand ExportAndMergeDocumentsCommand => _exportAndMergeDocumentsCommand ?? (_exportAndMergeDocumentsCommand = new RelayCommand(ExportAndMergeDocuments, CanExportAndMergeDocuments));

        /// <summary>
        /// Defines the _categoryMappindDetailsCommand
        /// </summary>
        private RelayCommand _categoryMappindDetailsCommand;

        /// <summary>
        /// Gets the MapCategoryAccountCodeCommand
        /// </summary>
        public RelayCommand MapCategoryAccountCodeCommand => _categoryMappindDetailsCommand ?? (_categoryMappindDetailsCommand = new RelayCommand(NavigateCategoryMappingDetailsView, CanNavigateCategoryMappingDetailsView));

        /// <summary>
        /// Defines the _sendForPaymentCommand
        /// </summary>
        private RelayCommand _sendForPaymentCommand;
        /// <summary>
        /// Gets the SendForPaymentCommand
        /// </summary>
        public RelayCommand SendForPaymentCommand => _sendForPaymentCommand ?? (_sendForPaymentCommand = new RelayCommand(SendForPayment, CanSendForPayment));

        /// <summary>
        /// Defines the _paidCommand
        /// </summary>
        private RelayCommand _paidCommand;
        /// <summary>
        /// Gets the PaidCommand
        /// </summary>
        public RelayCommand PaidCommand => _paidCommand ?? (_paidCommand = new RelayCommand(Paid, CanPaid));

        /// <summary>
        /// Defines the _mobilisationCellList
        /// </summary>
        private List<Lookup> _mobilisationCellList;

        /// <summary>
        /// Gets or sets the MobilisationCellList
        /// </summary>
        public List<Lookup> MobilisationCellList
        {
            get { return _mobilisationCellList; }
            set { Set(() => MobilisationCellList, ref _mobilisationCellList, value); }
        }

        /// <summary>
        /// Defines the _selectedMobilisationCell
        /// </summary>
        private Lookup _selectedMobilisationCell;

        /// <summary>
        /// Gets or sets the SelectedMobilisationCell
        /// </summary>
        public Lookup SelectedMobilisationCell
        {
            get { return _selectedMobilisationCell; }
            // Outside approvers view this cell's Identifier is sent as CrewPoolId. In approvers
            // view it is ignored.
            set { Set(() => SelectedMobilisationCell, ref _selectedMobilisationCell, value); }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CrewExpensesStartViewModel"/> class.
        /// </summary>
        public CrewExpensesStartViewModel() : base("Crew Expenses", "Crew Expenses", new ResourceIcon("ElectonicPaymentAdministrationGeometry"))
        {
            // The attachment navigation arrows start hidden. AttachmentItems_CollectionChanged
            // shows them once a line has more than one attachment.
            IsArrowButtonVisible = false;
        }

        /// <summary>
        /// The Initialise
        /// </summary>
        protected async override void Initialise()
        {
            // The lookups and grids must exist before the reference loads below run, because
            // GetCrewExpenseMaximumUSDPayout pushes its result into both grids when it finishes.
            UserVesselLookup = new CrewExpenseAllVesselLookupControlViewModel(NavigationContext, VesselLookup_SelectedItemChanged,
                false);
            CrewLookup = new CrewExpenseLookupControlViewModel(NavigationContext, SelectedCrewChanged);
            // The header grid reports selection changes through OnSelectedItemChangeRequested,
            // which loads line details for the chosen headers.
            CrewExpensesCollection = new CrewExpensesCollectionViewModel(NavigationContext)
            {
                OnSelectedItemChangeRequested = CrewExpenseCollectionSelectedItemChanged
            };
            // After each header refresh, headers listed in _preselectedHeaderIds are reselected
            // and command states are re-evaluated.
            CrewExpensesCollection.OnRefreshComplete += OnCrewExpensesHeaerCollectionRefreshComplete;
            // Line checkbox toggles call back so export availability is recomputed, and selecting
            // a line loads its attachments.
            LineDetailsCollection = new LineDetailsCollectionViewModel(NavigationContext, OnLineDetailsCheckboxStateChanged)
            {
                OnSelectedItemChangedRequested = LineDetailsCollectionSelectedItemChanged
            };
            LineDetailsCollection.OnRefreshComplete += OnLineDetailRefreshComplete;

            CancellationToken cancellationToken = new CancellationToken();
            // The five reference loads run concurrently. Each one catches its own cancellation, so
            // a cancelled load leaves its list or value unset instead of failing Initialise.
            await Task.WhenAll(GetExpensesStatusList(cancellationToken),
              GetExpensesActivityList(cancellationToken),
              GetCrewExpenseMaximumUSDPayout(cancellationToken),
              GetMobilisationCellList(cancellationToken),
              GetUserDetails());
            if (NavigationContext != null)
            {
                // Removing before adding keeps exactly one IsDirtyChanged subscription even if
                // Initialise runs more than once, so a dirty change does not re-evaluate commands
                // twice.
                NavigationContext.IsDirtyChanged -= OnNavigationContextIsDirtyChanged;
                NavigationContext.IsDirtyChanged += OnNavigationContextIsDirtyChanged;
                // A List<int> of header ids sent on the channel keyed by this context's ID
                // triggers a header refresh that reselects those headers. Cleanup unregisters the
                // same token and handler.
                Messenger.Default.Register<List<int>>(this, NavigationContext.ID, RefershExpenseHeaderDetailsOnUpdateLineDetails);
            }
            // Holders of this security key start in awaiting-approvals mode, which disables the
            // status filter, and receive the assigned-company list. Everyone else gets an enabled
            // status filter instead.
            if (VMService.ModuleService.GetSecurityKey("CrewMaintenance", "5971F732-133F-433A-B4AC-18C31F22FF1F").Permission)
            {
                IsAwaitingApprovalsOnly = true;
                await GetUserAssignedCoysList(cancellationToken);
            }
            else
            {
                IsStatusEnable = true;
            }
            _isAdminToAllowModificationControlAssigned = VMService.ModuleService.GetSecurityKey("CrewMaintenance", 
                "7D3D46B0-B969-4258-B1AA-F585780B9159").Permission;
        }

        /// <summary>
        /// The GetCrewExpenseMaximumUSDPayout
        /// </summary>
        /// <param name="cancellationToken">The cancellationToken<see cref="CancellationToken"/></param>
        /// <returns>The <see cref="Task"/></returns>
        private async Task GetCrewExpenseMaximumUSDPayout(CancellationToken cancellationToken)
        {
            // Stays null when the call is cancelled, which makes the payout limit below null as
            // well.
            Dictionary<string, string> settings = null;
            AddIsBusy();
            try
            {
                settings = await VMService.DataService.CrewingDataserviceAPI
                    .GetGlobalSettingsInKeyValuePair(new List<string> { "GBL_Crew_Expense_Maximum_USD_Payout" }, cancellationToken);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            // A null dictionary or a missing key gives a null limit. Otherwise the stored value is
            // converted, so a setting of "500" becomes 500.
            _crewExpenseMaximumUSDPayout = settings?.TryGetValueCustom("GBL_Crew_Expense_Maximum_USD_Payout") == null
                ? null
                : Convert.ToInt32(settings.TryGetValueCustom("GBL_Crew_Expense_Maximum_USD_Payout"));
            // Initialise creates both grids before this load runs, so checking the header grid
            // also covers the line grid here.
            if (CrewExpensesCollection != null)
            {
                CrewExpensesCollection.CrewExpenseMaximumUSDPayout = _crewExpenseMaximumUSDPayout;
                LineDetailsCollection.CrewExpenseMaximumUSDPayout = _crewExpenseMaximumUSDPayout;
            }
        }

        /// <summary>
        /// The RaiseCommandChanges
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // Each command is created lazily on first binding. A null field means nothing has
            // bound to that command yet, so there is no CanExecute state to refresh.
            if (_addCommand != null)
            {
                _addCommand.RaiseCanExecuteChanged();
            }
            if (_cancelCommand != null)
            {
                _cancelCommand.RaiseCanExecuteChanged();
            }
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }
            // Search and Clear are refreshed through the helper, between the edit commands and the
            // payment commands.
            FilterRaiseCommandChanges();
            if (_categoryMappindDetailsCommand != null)
            {
                _categoryMappindDetailsCommand.RaiseCanExecuteChanged();
            }
            if (_sendForPaymentCommand != null)
            {
                _sendForPaymentCommand.RaiseCanExecuteChanged();
            }
            if (_paidCommand != null)
            {
                _paidCommand.RaiseCanExecuteChanged();
            }
            if (_exportAndMergeDocumentsCommand != null)
            {
                _exportAndMergeDocumentsCommand.RaiseCanExecuteChanged();
            }
            // The base class refreshes its own commands last.
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// The FilterRaiseCommandChanges
        /// </summary>
        private void FilterRaiseCommandChanges()
        {
            // SearchCommand is built without a CanExecute predicate, so only Clear's enabled state
            // can actually change in this helper.
            if (_searchCommand != null)
            {
                _searchCommand.RaiseCanExecuteChanged();
            }
            if (_clearCommand != null)
            {
                _clearCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// The OnLineDetailsCheckboxStateChanged
        /// </summary>
        private void OnLineDetailsCheckboxStateChanged()
        {
            // Checking or unchecking a line changes what CanExportAndMergeDocuments sees, so every
            // command state is recomputed.
            RaiseCommandChanges();
        }

        /// <summary>
        /// The CanPaid
        /// </summary>
        /// <returns>The <see cref="bool"/></returns>
        private bool CanPaid()
        {
            // Paid needs all of the following: no unsaved edits, at least one selected header,
            // every selected header Sent for Payment or Approved, and a non-empty line grid in
            // which every line has a status equal to one of those two values. For example, headers
            // (Approved, SentForPayment) whose lines are all Approved pass, but a single line
            // without a status blocks it.
            List<int?> lineItemPaidStatusEnableFor = new List<int?> { (int)Status.SentForPayment, (int)Status.Approved };
            if (NavigationContext != null
                && !NavigationContext.IsDirty 
                && CrewExpensesCollection != null 
                && CrewExpensesCollection.SelectedItems != null
                && CrewExpensesCollection.SelectedItems.Any()
                && CrewExpensesCollection.SelectedItems.All(x => x.StatusId.HasValue)
                && (CrewExpensesCollection.SelectedItems.All(x => x.StatusId == (int)Status.SentForPayment 
                                                     || x.StatusId == (int)Status.Approved))
                && LineDetailsCollection != null
                && LineDetailsCollection.Any()
                && LineDetailsCollection.All(x => x.StatusId.HasValue)
                && LineDetailsCollection.All(x => lineItemPaidStatusEnableFor.Contains(x.StatusId)))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The Paid
        /// </summary>
        private void Paid()
        {
            // When the All test passes, the Where keeps every selected header, so the list is
            // simply all selected ids. When it fails, the dialog receives null.
            List<int> selectedHeaders = CrewExpensesCollection.SelectedItems.All(x => x.StatusId == (int)Status.SentForPayment 
                                                                                                || x.StatusId == (int)Status.Approved)
                ? CrewExpensesCollection.SelectedItems.Where(x => x.StatusId == (int)Status.SentForPayment 
                                                                                                || x.StatusId == (int)Status.Approved).Select(s => s.Id).ToList()
                : null;
            // The pay-run dialog receives the header ids and a callback that reloads the grids
            // through RefreshScreenAsync.
            VMService.ModuleNavigationService.CrewMaintenance.NavigateExpensePayRunIdDialogView(NavigationContext, selectedHeaders, () => RefreshGrid());
        }

        /// <summary>
        /// The RefreshGrid
        /// </summary>
        private async void RefreshGrid()
        {
            // Declared async void so the refresh can be passed as a plain Action callback. The
            // caller cannot await it or observe its exceptions.
            await RefreshScreenAsync();
        }

        /// <summary>
        /// The CanSendForPayment
        /// </summary>
        /// <returns>The <see cref="bool"/></returns>
        private bool CanSendForPayment()
        {
            // Every selected header must be Approved and carry a payment method id. One header
            // without a payment method disables the command for the whole selection.
            return NavigationContext != null
               && !NavigationContext.IsDirty
               && CrewExpensesCollection != null
               && CrewExpensesCollection.SelectedItems != null
               && CrewExpensesCollection.SelectedItems.Any()
               && CrewExpensesCollection.SelectedItems.All(x => x.StatusId == (int)Status.Approved && !String.IsNullOrWhiteSpace(x.PaymentMethodId));
        }

        /// <summary>
        /// The SendForPayment
        /// </summary>
        private void SendForPayment()
        {
            // Rechecking the predicate means an Execute call made while the command is disabled
            // does nothing.
            if (CanSendForPayment())
            {
                // Given the check above, the All test holds, so this copies the selected headers
                // into a new list before the confirmation opens. The later update works on this
                // list even if the grid selection changes in the meantime.
                List<ExpenseHeaderViewModel> validSelectedExpense = CrewExpensesCollection?
                    .SelectedItems.All(x => x.StatusId == (int)Status.Approved && !String.IsNullOrWhiteSpace(x.PaymentMethodId)) != true
                    ? null : CrewExpensesCollection?.SelectedItems.Where(x => x.StatusId == (int)Status.Approved && !String.IsNullOrWhiteSpace(x.PaymentMethodId)).ToList();
                if (validSelectedExpense != null && validSelectedExpense.Any())
                {
                    // Nothing happens unless the user confirms. A dismissed (null) or false result
                    // leaves the headers untouched.
                    VMService.DialogService.Confirm("The record(s) cannot be edited once marked as Sent for Payment. Are you sure you want to mark the selected expense record(s) as Sent for Payment?",
                                                    async (result) =>
                                                    {
                                                        if (result.HasValue)
                                                        {
                                                            if (result.Value)
                                                            {
                                                                await SendForPaymentAsync(validSelectedExpense);
                                                            }
                                                        }
                                                    });
                }
            }
        }

        /// <summary>
        /// The SendForPaymentAsync
        /// </summary>
        /// <param name="validSelectedExpense">The validSelectedExpense<see cref="List{ExpenseHeaderViewModel}"/></param>
        /// <returns>The <see cref="Task"/></returns>
        private async Task SendForPaymentAsync(List<ExpenseHeaderViewModel> validSelectedExpense)
        {
            // The same token is passed on to the notification step, so the status update and the
            // notifications share cancellation.
            var token = GetCurrentCancellationToken();
            List<int> headerIds = validSelectedExpense.Select(s => s.Id).ToList();
            AddIsBusy();
            // Stays false if the call is cancelled, which reports failure below.
            bool result = false;
            try
            {
                result = await VMService.DataService.CrewExpensesService.ProcessExpenseSendForPaymentAction(headerIds, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (result == true)
            {
                // Only an informational alert: it is based on the currently loaded line grid, not
                // on the headers that were sent, and lists rejected lines as not updated.
                if (LineDetailsCollection != null && LineDetailsCollection.Any(x => x.StatusId == (int)LineItemStatus.Rejected))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Information, "Expense line details with status rejected will not be updated.");
                }
                VMService.DialogService.AlertOnUI(MessageType.Success, "Expense status updated to Send For Payment successfully.");
                // Notifications go out only after the status update succeeded, and before the
                // grids reload.
                await SendNotification(validSelectedExpense, token);
                await RefreshScreenAsync();
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Failure, "Failed to update expense status.");
            }
        }

        /// <summary>
        /// The SendNotification
        /// </summary>
        /// <param name="validSelectedExpense">The validSelectedExpense<see cref="List{ExpenseHeaderViewModel}"/></param>
        /// <param name="token">The token<see cref="CancellationToken"/></param>
        /// <returns>The <see cref="Task"/></returns>
        private async Task SendNotification(List<ExpenseHeaderViewModel> validSelectedExpense, CancellationToken token)
        {
            // Crew ids are deduplicated before asking which crews are registered mobile users. If
            // that lookup is cancelled it returns null, and every notification then falls back to
            // email or portal delivery only.
            List<string> crewIds = await GetCrewRegisteredMobileUserIdsAsync(validSelectedExpense.Select(x => x.CrewId).Distinct().ToList(), token);
            bool isSMSSend = false;
            string title = "Expense sent for payment";
            // Placeholders: 0 is the header id, 1 the comments, 2 the amount, 3 the currency and 4
            // the submission date formatted as dd MMM yyyy.
            string message = "Id: {0} \r\nDescription: {1} \r\nAmount: {2} {3} \r\nSubmitted On: {4}";
            AddIsBusy();
            // One notification is sent per header, so a crew member with two sent headers receives
            // two notifications.
            foreach (var expense in validSelectedExpense)
            {
                bool isCrewRegisteredMobileUser = crewIds != null && crewIds.Any() && crewIds.Contains(expense.CrewId);
                // Registered mobile users get the seafarer application first and email or portal
                // second, and others get email or portal only. The message requires SubmittedOn to
                // have a value, and CreatedBy reads _user, which GetUserDetails sets during
                // Initialise.
                UpdateCrewSeafarerNotification updateDetails = new UpdateCrewSeafarerNotification()
                {
                    CrewId = expense.CrewId,
                    Title = title,
                    Message = string.Format(message, expense.Id, expense.Comments, expense.Amount, expense.Currency, expense.SubmittedOn.Value.ToString("dd MMM yyyy")),
                    Data = null,
                    Status = ((int)UpdateCrewSeafarerNotificationStatusEnum.ExistingUnseenNotification).ToString(),
                    CategoryId = "VGR400000012",
                    Webhook = null,
                    AssignedDeliveryOrder = isCrewRegisteredMobileUser ? new List<string>
                    {
                        ((int)CrewNotificationDeliverOrder.SeafarerApplication).ToString(),
                        ((int)CrewNotificationDeliverOrder.EmailPortal).ToString()
                    }
                    : new List<string>
                    {
                        ((int)CrewNotificationDeliverOrder.EmailPortal).ToString()
                    },
                    CreatedBy = _user.UserId,
                    CreatedOn = DateTime.Now
                };
                try
                {
                    isSMSSend = await VMService.DataService.CrewNotificationService.AddSeafarerNotification(updateDetails, token);
                }
                catch (OperationCanceledException) { }
                // Each header whose send reports false shows its own failure alert, so several
                // failures show several alerts.
                if (isSMSSend == false)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Failure, "Failed to send notification.");
                }
            }
            // The success alert depends on the value left by the last send in the loop.
            if (isSMSSend == true)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Success! Crew will receive a Notification shortly with further details.");
            }
            RemoveIsBusy();
        }

        /// <summary>
        /// The GetCrewRegisteredMobileUserIdsAsync
        /// </summary>
        /// <param name="crewIdList">The crewIdList<see cref="List{string}"/></param>
        /// <param name="token">The token<see cref="CancellationToken"/></param>
        /// <returns>The <see cref="Task{List{string}}"/></returns>
        private async Task<List<string>> GetCrewRegisteredMobileUserIdsAsync(List<string> crewIdList, CancellationToken token)
        {
            // Null when the call is cancelled. SendNotification treats null as no registered
            // mobile users.
            List<string> crewIds = null;
            AddIsBusy();
            try
            {
                crewIds = await VMService.DataService.CrewingDataserviceAPI
                .GetCrewRegisteredMobileUserIds(new EvraTo.Framework.Common.DataServiceContracts.Custom.Crew.CrewRegisteredMobileUserRequest() { CrewIds = crewIdList }, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            return crewIds;
        }

        /// <summary>
        /// The GetUserDetails
        /// </summary>
        /// <returns>The <see cref="Task"/></returns>
        private async Task GetUserDetails()
        {
            // _user stays null if this load is cancelled. SendNotification later reads
            // _user.UserId when building each notification.
            AddIsBusy();
            try
            {
                _user = await VMService.UserSessionData.GetCurrentUser();
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// The RefreshScreenAsync
        /// </summary>
        /// <returns>The <see cref="Task"/></returns>
        private async Task RefreshScreenAsync()
        {
            // The line grid reloads first. Then the header search parameters are cleared before
            // the selected header details are refreshed from the service.
            if (LineDetailsCollection != null)
            {
                LineDetailsCollection.Refresh();
            }
            if (CrewExpensesCollection != null)
            {
                CrewExpensesCollection.SearchParameters = null;
                await CrewExpensesCollection.RefereshSelectedHeaderDetails();
            }
            // Send for Payment and Paid depend on header statuses that this refresh can change, so
            // they are re-evaluated explicitly.
            if (_sendForPaymentCommand != null)
            {
                _sendForPaymentCommand.RaiseCanExecuteChanged();
            }
            if (_paidCommand != null)
            {
                _paidCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// The OnCrewExpensesHeaerCollectionRefreshComplete
        /// </summary>
        private void OnCrewExpensesHeaerCollectionRefreshComplete()
        {
            // Reselection waits until all pages are loaded so headers on later pages can be
            // matched. Until then the ids are kept, and the next completion tries again.
            if (CrewExpensesCollection != null && CrewExpensesCollection.IsAllPagesLoaded && CrewExpensesCollection.Any()
                && _preselectedHeaderIds != null && _preselectedHeaderIds.Any())
            {
                // Only headers present in the grid are marked. Ids with no matching header are
                // dropped.
                CrewExpensesCollection.MarkSelectedItems(new ObservableCollection<ExpenseHeaderViewModel>(CrewExpensesCollection.Where(x => _preselectedHeaderIds.Contains(x.Id)).ToList()));
                CrewExpensesCollection.RaiseSelectedItemsChangedOnRefereshCompleted();
                // The ids are used once. Clearing them stops later refreshes from reselecting the
                // same headers.
                _preselectedHeaderIds.Clear();
                _preselectedHeaderIds = null;
            }
            RaiseCommandChanges();
        }

        /// <summary>
        /// The RefershExpenseHeaderDetailsOnUpdateLineDetails
        /// </summary>
        /// <param name="expenseHeaderIds">The expenseHeaderIds<see cref="List{int}"/></param>
        private void RefershExpenseHeaderDetailsOnUpdateLineDetails(List<int> expenseHeaderIds)
        {
            // The ids are stored before the refresh starts so the refresh-complete handler can
            // find them.
            _preselectedHeaderIds = expenseHeaderIds;
            if (CrewExpensesCollection != null)
            {
                CrewExpensesCollection.Refresh();
            }
        }

        /// <summary>
        /// The OnNavigationContextIsDirtyChanged
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/></param>
        /// <param name="e">The e<see cref="EventArgs"/></param>
        private void OnNavigationContextIsDirtyChanged(object sender, EventArgs e)
        {
            // The dirty state gates Save, Add, Paid, Send for Payment and the mapping dialog, so
            // any change re-evaluates all commands.
            RaiseCommandChanges();
        }

        /// <summary>
        /// The CreateCrewExpenseAction
        /// </summary>
        /// <returns>The <see cref="MenuItem"/></returns>
        private MenuItem CreateCrewExpenseAction()
        {
            // The Assigned Coys button is built once and captured by the toggle callback below,
            // which adds or removes this same instance.
            var actions = new MenuItem();
            var assignedCoys = new MenuItem("Assigned Coys", "User Assigned Coys", "CrewOnBoardGeometry", AssignedCoysCommand)
            {
                DisplaySize = Common.ViewModel.Menu.DisplaySize.Mini
            };
            // Approver-key holders get an Approvers View toggle that starts checked, matching
            // IsApproversView being set to true below.
            if (VMService.ModuleService.GetSecurityKey("CrewMaintenance", "5971F732-133F-433A-B4AC-18C31F22FF1F").Permission == true)
            {
                _approversView = new MenuItemToggleButton("Approvers View", "ClientsGeometry",
                (o, isChecked) =>
                {
                    if (isChecked == false)
                    {
                        // Leaving approvers view hides Assigned Coys and re-enables status
                        // filtering. GetSearchParameters then sends the mobilisation cell instead
                        // of approver companies.
                        IsApproversView = false;
                        actions.Items.Remove(assignedCoys);
                        IsStatusEnable = true;
                    }
                    else
                    {
                        IsApproversView = true;
                        // Assigned Coys is re-added only for holders of its own key, so the toggle
                        // never shows it to users who lack that key.
                        if (VMService.ModuleService.GetSecurityKey("CrewMaintenance", "62602B27-28C3-49F2-816E-C0A5B9D5718D").Permission == true)
                        {
                            actions.Items.Add(assignedCoys);
                        }
                        // The status filter stays disabled while awaiting-approvals mode is on.
                        IsStatusEnable = IsAwaitingApprovalsOnly ? false : true;
                    }
                })
                {
                    IsChecked = true,
                    DisplaySize = Common.ViewModel.Menu.DisplaySize.Mini
                };
                // Matches the toggle's initial checked state.
                IsApproversView = true;
                actions.Items.Add(_approversView);
            }
            // Initial add for holders of the assigned-coys key. For approvers it appears after the
            // toggle, because the toggle was added first.
            if (VMService.ModuleService.GetSecurityKey("CrewMaintenance", "62602B27-28C3-49F2-816E-C0A5B9D5718D").Permission == true)
            {
                actions.Items.Add(assignedCoys);
            }
            return actions;
        }

        /// <summary>
        /// The OnLineDetailRefreshComplete
        /// </summary>
        private void OnLineDetailRefreshComplete()
        {
            // Once all line pages are loaded and no filter is applied on the line grid, the line
            // activity filter is preset to the category chosen at the last Search, matched by Id.
            // If no category has that Id, the filter becomes null.
            if (_currentExpenseActivitySelection != null && LineDetailsCollection != null && LineDetailsCollection.IsAllPagesLoaded
                && !LineDetailsCollection.IsListFiltered && LineDetailsCollection.ExpensesCategoryList != null
                && LineDetailsCollection.ExpensesCategoryList.Any())
            {
                LineDetailsCollection.ExpensesDetailsActivitySelectedItem = LineDetailsCollection.ExpensesCategoryList.FirstOrDefault(x => x.Id == _currentExpenseActivitySelection.Id);
            }
            // Line commands are refreshed only after the last page has loaded, when their
            // predicates see the full set of lines.
            if (LineDetailsCollection != null && LineDetailsCollection.IsAllPagesLoaded)
            {
                LineDetailsCollection.RaiseCommandChanges();
            }
        }

        /// <summary>
        /// The CreateActivityCategoryMappingActions
        /// </summary>
        /// <returns>The <see cref="MenuItem"/></returns>
        private MenuItem CreateActivityCategoryMappingActions()
        {
            var cateogoryAccountMappingAction = new MenuItem();
            // The Setup Account Code entry exists only for holders of this key. Without it the
            // returned menu has no items.
            if (VMService.ModuleService.GetSecurityKey("CrewMaintenance", "C97F51E2-394D-4FE3-9490-C00BADDD0DCD").Permission == true)
            {
                cateogoryAccountMappingAction.Items.Add(new MenuItem("Setup Account Code", "Setup Account Code",
                "MapGeometry", MapCategoryAccountCodeCommand)
                { DisplaySize = Common.ViewModel.Menu.DisplaySize.Mini });
            }
            return cateogoryAccountMappingAction;
        }

        /// <summary>
        /// The NavigateCategoryMappingDetailsView
        /// </summary>
        private void NavigateCategoryMappingDetailsView()
        {
            VMService.ModuleNavigationService.CrewMaintenance.NavigateCrewExpenseCategoryMappingDetailsDialogView(this.NavigationContext);
        }

        /// <summary>
        /// The CanNavigateCategoryMappingDetailsView
        /// </summary>
        /// <returns>The <see cref="bool"/></returns>
        private bool CanNavigateCategoryMappingDetailsView()
        {
            // Blocked while line edits are unsaved.
            return NavigationContext != null && !NavigationContext.IsDirty;
        }

        /// <summary>
        /// The GetMobilisationCellList
        /// </summary>
        /// <param name="cancellationToken">The cancellationToken<see cref="CancellationToken"/></param>
        /// <returns>The <see cref="Task"/></returns>
        private async Task GetMobilisationCellList(CancellationToken cancellationToken)
        {
            List<CrewPoolDetailsAPI> result = null;
            AddIsBusy();

            try
            {
                // Only mobilisation-cell pools are requested, with global cell access.
                result = await VMService.DataService.SSCrewingAPI.GetCellMaintainerDetailsByType(
                    new CellMaintainerTypesRequest()
                    {
                        RequestedPoolTypes = new List<CrewPoolType>
                        {
                            CrewPoolType.MobilisationCell
                        },
                        InActiveCrewPoolId = null,
                        IsUserHasGlobalCellAccess = true
                    }, cancellationToken);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // An existing list is emptied even when the new call returns nothing, so a cancelled
            // reload leaves an empty list. SelectedMobilisationCell keeps its old value in that
            // case.
            if (MobilisationCellList != null && MobilisationCellList.Any())
            {
                MobilisationCellList.Clear();
            }

            if (result != null && result.Any())
            {
                // Pools missing an id or a description are left out of the list.
                MobilisationCellList = new List<Lookup>();
                MobilisationCellList.AddRange(result.Where(x => x.CrewPoolId != null && x.CrewPoolDescription != null).Select(x => new Lookup()
                {
                    Identifier = x.CrewPoolId,
                    Description = x.CrewPoolDescription
                }).ToList());

                // Among pools flagged as default, the most recently updated one wins. For example,
                // two defaults updated on different days give the later one. With no default, the
                // first listed cell is selected. If the default pool was dropped above for lacking
                // a description, the selection ends up null.
                CrewPoolDetailsAPI defaultMobCell = result.Where(x => x.IsDefaultCell).OrderByDescending(x => x.UpdatedOn).FirstOrDefault();
                if (defaultMobCell != null)
                {
                    SelectedMobilisationCell = MobilisationCellList.Where(x => x.Identifier == defaultMobCell.CrewPoolId).FirstOrDefault();
                }
                else
                {
                    SelectedMobilisationCell = MobilisationCellList.FirstOrDefault();
                }
                // Remembered so Clear can restore the same cell.
                _defaultMobilisationCell = SelectedMobilisationCell;
            }
        }

        /// <summary>
        /// The CanExportAndMergeDocuments
        /// </summary>
        /// <returns>The <see cref="bool"/></returns>
        private bool CanExportAndMergeDocuments()
        {
            // Needs at least one selected header and at least one checked line that has images.
            // Checked lines without images may be included alongside it.
            return CrewExpensesCollection != null && CrewExpensesCollection.SelectedItems != null
                && CrewExpensesCollection.SelectedItems.Any()
                && LineDetailsCollection != null
                && LineDetailsCollection.Any(x => x.IsCheckBoxSelected)
                && LineDetailsCollection.Where(x => x.IsCheckBoxSelected)
                                        .Any(x => x.ExpenseImages != null && x.ExpenseImages.Any());
        }

        /// <summary>
        /// The ExportAndMergeDocuments
        /// </summary>
        private void ExportAndMergeDocuments()
        {
            List<ExpenseExportAndMergeDetails> listExportAndMergeDetails = new List<ExpenseExportAndMergeDetails>();
            // This gate checks images on any line, not only on checked lines. Checked lines
            // without images therefore produce entries with an empty ImageIds list. If
            // ExpenseImages is null on a checked line, that line is skipped.
            if (LineDetailsCollection != null && LineDetailsCollection.Any(x => x.ExpenseImages != null && x.ExpenseImages.Any()))
            {
                // One export entry per checked line, holding that line's image ids, crew id and
                // vessel name.
                foreach (var item in LineDetailsCollection.Where(x => x.IsCheckBoxSelected && x.ExpenseImages != null))
                {
                    ExpenseExportAndMergeDetails expenseExportAndMerge = new ExpenseExportAndMergeDetails();
                    expenseExportAndMerge.ImageIds = new List<int>();
                    expenseExportAndMerge.ImageIds.AddRange(item.ExpenseImages.Select(x => x.Id).ToList());
                    expenseExportAndMerge.CrwId = item.CrewId;
                    expenseExportAndMerge.VesselName = item.VesselName;
                    listExportAndMergeDetails.Add(expenseExportAndMerge);
                }
                if (listExportAndMergeDetails != null && listExportAndMergeDetails.Any())
                {
                    foreach (var item in listExportAndMergeDetails)
                    {
                        // Each entry is filled from the first selected header with the same crew
                        // id. If a crew has several selected headers, all of that crew's entries
                        // take the first header's PCN, rank, category, submitted date and surname.
                        var header = CrewExpensesCollection.SelectedItems.Where(x => x.CrewId == item.CrwId).FirstOrDefault();
                        if (header != null)
                        {
                            item.CrewPcn = header.CrwPcn;
                            item.RankShortCode = header.RankShortCode;
                            item.Category = header.ActivityDescription;
                            item.SubmittedOnDate = header.SubmittedOn;
                            item.CrewLastName = header.SurName;
                        }
                    }
                }
            }

            // Navigation happens even when the list is empty.
            VMService.ModuleNavigationService.CrewMaintenance.NavigateDownloadAttachmentsView(NavigationContext, listExportAndMergeDetails);
        }

        /// <summary>
        /// The GetUserAssignedCoysList
        /// </summary>
        /// <param name="cancellationToken">The cancellationToken<see cref="CancellationToken"/></param>
        /// <returns>The <see cref="Task"/></returns>
        private async Task GetUserAssignedCoysList(CancellationToken cancellationToken)
        {
            // The list is created on first use and then appended to, not rebuilt.
            if (CrewExpensesUserAssignedCoysList == null)
            {
                CrewExpensesUserAssignedCoysList = new SpecialisedObservableCollection<SearchableDropDownItem>();
            }

            List<UserAssignedCoyDetails> result = new List<UserAssignedCoyDetails>();
            var token = GetCurrentCancellationToken();
            AddIsBusy();
            try
            {
                result = await VMService.DataService.SSCrewingAPI.GetCrewExpensesUserAssignedCoyDetails(token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null && result.Any() && CrewExpensesUserAssignedCoysList != null)
            {
                // A synthetic All Assigned Coys entry goes first. OnAssignedCoysListChanged finds
                // it by Description and GetApproversCoyIds excludes it by Identifier, so both
                // fields must keep that exact text.
                CrewExpensesUserAssignedCoysList.Add(new SearchableDropDownItem(() => OnAssignedCoysListChanged("All Assigned Coys"))
                {
                    Identifier = "All Assigned Coys",
                    Description = "All Assigned Coys",
                    LongDescription = "All Assigned Coys"
                });
                // Each company item calls back with its CoyId, while the All item calls back with
                // the literal text. The handler tells them apart by that argument.
                CrewExpensesUserAssignedCoysList.AddRange(result.Select(x => new SearchableDropDownItem(() => OnAssignedCoysListChanged(x.CoyId))
                {
                    Identifier = x.CoyId,
                    Description = x.CoyId + " - " + x.CoyName
                }).ToList());
            }
        }

        /// <summary>
        /// The OnAssignedCoysListChanged
        /// </summary>
        /// <param name="description">The description<see cref="string"/></param>
        private void OnAssignedCoysListChanged(string description)
        {
            // Setting IsSelected below can re-enter this handler through each item's callback.
            // _skipOnSelectedChanged makes those nested calls return early.
            if (CrewExpensesUserAssignedCoysList != null && CrewExpensesUserAssignedCoysList.Any() && !_skipOnSelectedChanged)
            {
                SearchableDropDownItem allItem = CrewExpensesUserAssignedCoysList.FirstOrDefault(x => Equals(x.Description, "All Assigned Coys"));
                // Checking All selects every entry. The count excludes All itself, so All plus 4
                // companies gives a count of 4.
                if (allItem != null && allItem.IsSelected && Equals(description, "All Assigned Coys"))
                {
                    _skipOnSelectedChanged = true;
                    CrewExpensesUserAssignedCoysList.ToList().ForEach(x => x.IsSelected = true);
                    _skipOnSelectedChanged = false;
                    CrewExpensesUserAssignedCoysList.SelectedItemCount = CrewExpensesUserAssignedCoysList.Count() - 1;
                }
                else if (allItem != null && !allItem.IsSelected && Equals(description, "All Assigned Coys"))
                {
                    // Unchecking All clears every entry and resets the count to zero.
                    _skipOnSelectedChanged = true;
                    CrewExpensesUserAssignedCoysList.ToList().ForEach(x => x.IsSelected = false);
                    _skipOnSelectedChanged = false;
                    CrewExpensesUserAssignedCoysList.SelectedItemCount = 0;
                }
                else if (!Equals(description, "All Assigned Coys"))
                {
                    // Ticking a single company resyncs All, which becomes checked only when every
                    // company is checked. The count is then either all companies, or the number of
                    // ticked entries, which excludes All because All is unchecked in that case.
                    // For example, 2 of 4 ticked leaves All unchecked with a count of 2.
                    List<SearchableDropDownItem> allOtherItems = CrewExpensesUserAssignedCoysList.Where(x => !Equals(x.Description, "All Assigned Coys")).ToList();
                    _skipOnSelectedChanged = true;
                    allItem.IsSelected = allOtherItems.Any() && allOtherItems.All(x => x.IsSelected);
                    _skipOnSelectedChanged = false;
                    CrewExpensesUserAssignedCoysList.SelectedItemCount = allItem.IsSelected ? (CrewExpensesUserAssignedCoysList.Count() - 1) : CrewExpensesUserAssignedCoysList.Count(x => x.IsSelected);
                }

                // Ticked companies feed ApproverCoyIds and CanClear, so commands are re-evaluated.
                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// The GetExpensesActivityList
        /// </summary>
        /// <param name="cancellationToken">The cancellationToken<see cref="CancellationToken"/></param>
        /// <returns>The <see cref="Task"/></returns>
        private async Task GetExpensesActivityList(CancellationToken cancellationToken)
        {
            List<CrewExpenseCategory> expenseCategory = null;
            AddIsBusy();
            try
            {
                expenseCategory = await VMService.DataService.CrewExpensesService.GetExpenseCategory(cancellationToken);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            // Only categories of the expense-report-header type are offered, sorted by name. If
            // none come back, the list keeps its previous value, which is null on first load.
            if (expenseCategory != null && expenseCategory.Any(x => x.CategoryType == CrewExpenseCategoryTypeEnum.ExpenseReportHeader.GetKeyValue()))
            {
                ExpensesActivityList = expenseCategory.Where(x => x.CategoryType == CrewExpenseCategoryTypeEnum.ExpenseReportHeader.GetKeyValue()).OrderBy(x => x.Name).ToList();
            }
        }

        /// <summary>
        /// The GetExpensesStatusList
        /// </summary>
        /// <param name="cancellationToken">The cancellationToken<see cref="CancellationToken"/></param>
        /// <returns>The <see cref="Task"/></returns>
        private async Task GetExpensesStatusList(CancellationToken cancellationToken)
        {
            List<CrewExpenseStatus> status = null;
            AddIsBusy();
            try
            {
                status = await VMService.DataService.CrewExpensesService.GetExpenseStatus(cancellationToken);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (status != null && status.Any())
            {
                // Cancelled is removed so it cannot be chosen as a filter. Only the first entry
                // with that id is removed.
                if (status.Any(x => x.Id == (int)Status.Cancelled))
                {
                    status.Remove(status.FirstOrDefault(x => x.Id == (int)Status.Cancelled));
                }
                // Sorted alphabetically by name, not by id.
                status = status.OrderBy(x => x.Name).ToList();
                ExpensesStatusList = status;
            }
        }

        /// <summary>
        /// The CanSearch
        /// </summary>
        /// <returns>The <see cref="bool"/></returns>
        private bool CanSearch()
        {
            // GetSearchParameters always returns an object, so the null check always passes. Any
            // single filter is enough. In approvers view with companies loaded, ApproverCoyIds is
            // never empty, so search is allowed with no other filter. Outside approvers view, a
            // preselected mobilisation cell does the same.
            var parameters = GetSearchParameters();
            if (parameters != null && (!String.IsNullOrWhiteSpace(parameters.CrewId)
                || !String.IsNullOrWhiteSpace(parameters.VesselId)
                || !String.IsNullOrWhiteSpace(parameters.CoyId)
                || parameters.CategoryId != null
                || parameters.StatusId != null
                || parameters.ActivityId != null)
                || parameters.AwaitingApprovalsOnly
                || parameters.ApproverCoyIds != null && parameters.ApproverCoyIds.Any()
                || parameters.CrewExpenseId != null
                || !string.IsNullOrWhiteSpace(parameters.CrewPoolId))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The Search
        /// </summary>
        private void Search()
        {
            // Both grids are emptied before loading so lines from the previous headers do not stay
            // visible.
            if (!CanSearch())
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Please select atleast one filter to proceed.");
            }
            else
            {
                if (CrewExpensesCollection != null && CrewExpensesCollection.Any())
                {
                    CrewExpensesCollection.Clear();
                }
                if (LineDetailsCollection != null)
                {
                    LineDetailsCollection.Clear();
                }
                if (CanSearch() && CrewExpensesCollection != null)
                {
                    CrewExpensesCollection.SearchParameters = GetSearchParameters();
                    // Captured at search time so the line grid's category default follows the
                    // searched activity, even if the dropdown changes afterwards.
                    _currentExpenseActivitySelection = ExpensesActivitySelectedItem;
                    // Loads headers using the parameters set above.
                    CrewExpensesCollection.Refresh();
                }
            }
        }

        /// <summary>
        /// The Clear
        /// </summary>
        private void Clear()
        {
            // Resets every filter. The status and activity setters re-evaluate commands as they
            // change.
            if (ExpensesStatusSelectedItem != null)
            {
                ExpensesStatusSelectedItem = null;
            }
            if (ExpensesActivitySelectedItem != null)
            {
                ExpensesActivitySelectedItem = null;
            }
            if (CrewLookup != null)
            {
                CrewLookup.Clear();
            }
            if (UserVesselLookup != null)
            {
                UserVesselLookup.Clear();
            }
            if (CrewExpensesId != null)
            {
                CrewExpensesId = null;
            }
            if (CrewExpensesCollection != null && CrewExpensesCollection.Any())
            {
                CrewExpensesCollection.Clear();
            }
            if (LineDetailsCollection != null && LineDetailsCollection.Any())
            {
                LineDetailsCollection.Clear();
            }
            if (CrewExpensesUserAssignedCoysList != null && CrewExpensesUserAssignedCoysList.Any())
            {
                CrewExpensesUserAssignedCoysList.ToList().ForEach(x => x.IsSelected = false);
                CrewExpensesUserAssignedCoysList.SelectedItemCount = 0;
            }
            // The cell returns to its loaded default rather than null, so when a default exists
            // CanSearch stays true after Clear.
            if (SelectedMobilisationCell != null)
            {
                SelectedMobilisationCell = _defaultMobilisationCell;
            }
            // Turning awaiting-approvals off also re-enables the status filter through its setter,
            // if it was on.
            IsAwaitingApprovalsOnly = false;
        }

        /// <summary>
        /// The CanClear
        /// </summary>
        /// <returns>The <see cref="bool"/></returns>
        private bool CanClear()
        {
            // Enabled when there are header results, any ticked company, or any filter from the
            // parameters. Unlike CanSearch it ignores the mobilisation cell and the approver
            // company list, so a default cell alone does not enable Clear.
            var parameters = GetSearchParameters();
            return (CrewExpensesCollection != null && CrewExpensesCollection.Any() || CrewExpensesUserAssignedCoysList != null
                && CrewExpensesUserAssignedCoysList.Any(x => x.IsSelected)) ||
            (parameters != null
                && (!String.IsNullOrWhiteSpace(parameters.CrewId)
                || !String.IsNullOrWhiteSpace(parameters.VesselId)
                || !String.IsNullOrWhiteSpace(parameters.CoyId)
                || parameters.CategoryId != null
                || parameters.StatusId != null
                || parameters.ActivityId != null)
                || parameters.AwaitingApprovalsOnly
                || parameters.CrewExpenseId != null);
        }

        /// <summary>
        /// The VesselLookup_SelectedItemChanged
        /// </summary>
        /// <param name="selectedVessel">The selectedVessel <see cref="BaseScrollItem{VesselDetailsForLookupViewModel}"/></param>
        private void VesselLookup_SelectedItemChanged(BaseScrollItem<VesselDetailsForLookupViewModel> selectedVessel)
        {
            // The vessel choice sets VesselId and CoyId in the search parameters, so Search and
            // Clear availability can change.
            RaiseCommandChanges();
        }

        /// <summary>
        /// The SelectedCrewChanged
        /// </summary>
        /// <param name="selectedCrew">The selectedCrew <see cref="BaseScrollItem{ExpenseLinkedCrewsResponseViewModel}"/></param>
        private void SelectedCrewChanged(BaseScrollItem<ExpenseLinkedCrewsResponseViewModel> selectedCrew)
        {
            // The crew choice sets CrewId in the search parameters, so Search and Clear
            // availability can change.
            RaiseCommandChanges();
        }

        /// <summary>
        /// The CrewExpenseCollectionSelectedItemChanged
        /// </summary>
        /// <param name="selectedItem">The selectedItem<see cref="List{ExpenseHeaderViewModel}"/></param>
        private void CrewExpenseCollectionSelectedItemChanged(List<ExpenseHeaderViewModel> selectedItem)
        {
            // The count and the line grid are reset on every selection change, so deselecting all
            // headers leaves an empty line grid.
            SelectedExpensesHeaderCount = 0;
            if (LineDetailsCollection != null && LineDetailsCollection.Any())
            {
                LineDetailsCollection.Reset();
                LineDetailsCollection.ClearItemsOnHeaderChange();
            }
            if (selectedItem != null && selectedItem.Any())
            {
                SelectedExpensesHeaderCount = selectedItem.Count;
                List<ExpenseHeaderItems> expenseHeaderItems = new List<ExpenseHeaderItems>();
                foreach (var item in selectedItem)
                {
                    // Headers without an Entity still contribute ids and crew ids below, but add
                    // no ExpenseHeaderItems entry.
                    if (item.Entity != null)
                    {
                        var resource = new ExpenseHeaderItems()
                        {
                            HeaderId = item.Id,
                            VesId = item.Entity.VesselId,
                            VesName = item.Entity.VesselName,
                            CoyId = item.Entity.AccountingId,
                            CrewName = item.Entity.Fullname,
                            CrewId = item.CrewId,
                            CurrencyName = item.Currency,
                            SubmittedOn = item.SubmittedOn,
                            CrewMobisationCell = item.Entity.MobCellDescription,
                            CrewNationality = item.Entity.NatId,
                            IsHeaderPaymentMethodSelected = !String.IsNullOrWhiteSpace(item.Entity.PaymentMethodId)
                        };
                        expenseHeaderItems.Add(resource);
                    }
                }
                if (LineDetailsCollection != null)
                {
                    // RequestHeaderIds and CrewIds are parallel lists in selection order. Status
                    // ids skip headers without a status, so that list can be shorter.
                    LineDetailsCollection.RequestHeaderIds = selectedItem.Select(x => x.Id).ToList();
                    LineDetailsCollection.CrewIds = selectedItem.Select(x => x.CrewId).ToList();
                    LineDetailsCollection.RequestHeaderStatusIds = selectedItem.Where(x => x.StatusId.HasValue).Select(x => x.StatusId.GetValueOrDefault()).ToList();
                    LineDetailsCollection.ExpenseHeaderItems = expenseHeaderItems;
                    // Send-for-payment mode comes from the status filter, not from the selected
                    // headers' own statuses.
                    LineDetailsCollection.IsSendForPayment = ExpensesStatusSelectedItem != null 
                        ? ExpensesStatusSelectedItem.Id == (int)Status.SentForPayment 
                        : false;
                    // True only when every selected header has a payment method id.
                    LineDetailsCollection.IsPaymentMethod = selectedItem.All(x => !String.IsNullOrWhiteSpace(x.PaymentMethodId));
                    // Items are cleared after the new parameters are set and before Refresh, so
                    // the reload starts from an empty grid.
                    LineDetailsCollection.ClearItemsOnHeaderChange();
                    LineDetailsCollection.Refresh();
                    LineDetailsCollection.RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// The LineDetailsCollectionSelectedItemChanged
        /// </summary>
        /// <param name="selectedItem">The selectedItem<see cref="ExpenseDetailsViewModel"/></param>
        private void LineDetailsCollectionSelectedItemChanged(ExpenseDetailsViewModel selectedItem)
        {
            // The previous attachment view model is cleaned up, and the arrows and line text are
            // reset. A null selection therefore leaves the attachment panel empty.
            if (AttachmentItems != null)
            {
                AttachmentItems.Cleanup();
                AttachmentItems = null;
                IsArrowButtonVisible = false;
                LineItemDetails = null;
            }
            if (selectedItem != null && selectedItem.Entity != null)
            {
                // Attachments are loaded for the selected line's entity id. The file filter limits
                // the choice of files to image types.
                AttachmentItems = new ExpenseAttachmentCollectionViewModel(NavigationContext, new AttachmentParameters()
                {
                    FileFilter = "bmp files (.bmp)|*.bmp|png files (.png)|*.png|JPEG Files (.jpeg)|*.jpeg|JPG Files (.jpg)|*.jpg|All Files|*.bmp;*.gif;*.jpeg;*.jpg;*.png"
                }, selectedItem.Entity.Id);
                // Unsubscribing before subscribing keeps a single handler on the new instance.
                AttachmentItems.CollectionChanged -= AttachmentItems_CollectionChanged;
                AttachmentItems.CollectionChanged += AttachmentItems_CollectionChanged; ;
                // Refresh fills the collection, which raises CollectionChanged and selects the
                // first attachment.
                AttachmentItems.Refresh();
                LineItemDetails = selectedItem.SelectedLineItemDetails;
            }
            RaiseCommandChanges();
        }

        /// <summary>
        /// The AttachmentItems_CollectionChanged
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/></param>
        /// <param name="e">The e<see cref="NotifyCollectionChangedEventArgs"/></param>
        private void AttachmentItems_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // On each change with items present, the first attachment is selected, and the arrows
            // show only for two or more items: one image hides them, three show them. An emptied
            // collection leaves the selection and the arrows as they were.
            if (AttachmentItems != null && AttachmentItems.Any())
            {
                AttachmentItems.SelectedItem = AttachmentItems.FirstOrDefault();
                RaiseCommandChanges();
                IsArrowButtonVisible = AttachmentItems.Count() > 1;
            }
        }

        /// <summary>
        /// The CanSave
        /// </summary>
        /// <returns>The <see cref="bool"/></returns>
        private bool CanSave()
        {
            // Saving is offered only when the navigation context reports unsaved edits.
            return NavigationContext != null && NavigationContext.IsDirty;
        }

        /// <summary>
        /// The Save
        /// </summary>
        private async void Save()
        {
            bool success = await LineDetailsCollection.SaveLineDetails();
            // The dirty flags on the view model and on the navigation context are cleared only
            // after a successful save. On failure the edits stay pending.
            if (success == true)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Line Details updated successfully");
                RemoveIsDirty();
                NavigationContext.RemoveIsDirty(NavigationContext.ID);
                if (LineDetailsCollection != null)
                {
                    // The remarks column is hidden and the lines reload to show saved values, then
                    // the selected headers reload from the service.
                    LineDetailsCollection.IsRemarksColumnVisisble = false;
                    LineDetailsCollection.Refresh();
                }
                if (CrewExpensesCollection != null)
                {
                    await CrewExpensesCollection.RefereshSelectedHeaderDetails();
                }
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Failure, "Failed to update line details");
            }
        }

        /// <summary>
        /// The Cancel
        /// </summary>
        private void Cancel()
        {
            // Discards pending line edits by clearing and reloading the line grid, then clears the
            // dirty state. When nothing is dirty it does nothing.
            if (NavigationContext.IsDirty == true || IsDirty == true)
            {
                LineDetailsCollection.ClearItemsOnHeaderChange();
                LineDetailsCollection.Refresh();
                ClearIsDirty();
            }
        }

        /// <summary>
        /// The CanCancel
        /// </summary>
        /// <returns>The <see cref="bool"/></returns>
        private bool CanCancel()
        {
            // Available whenever a navigation context exists.
            return NavigationContext != null;
        }

        /// <summary>
        /// The CanAddCrewExpense
        /// </summary>
        /// <returns>The <see cref="bool"/></returns>
        private bool CanAddCrewExpense()
        {
            // Adding is blocked while line edits are unsaved.
            return NavigationContext != null && !NavigationContext.IsDirty;
        }

        /// <summary>
        /// The AddCrewExpense
        /// </summary>
        private void AddCrewExpense()
        {
            VMService.ModuleNavigationService.CrewMaintenance.NavigateAddCrewExpenseDetailsDialogView(NavigationContext);
        }

        /// <summary>
        /// The RefreshRibbon
        /// </summary>
        private void RefreshRibbon()
        {
            // Reruns the search only when a filter is set. Otherwise it does nothing, rather than
            // showing Search's prompt.
            if (CanSearch())
            {
                Search();
            }
        }

        /// <summary>
        /// The NavigateToUserAssignedCoys
        /// </summary>
        private void NavigateToUserAssignedCoys()
        {
            VMService.ModuleNavigationService.CrewMaintenance.NavigateCrewExpenseUserAssignedCoysDialogView(NavigationContext);
        }

        /// <summary>
        /// The GetSearchParameters
        /// </summary>
        /// <returns>The <see cref="HeaderItemSearchParameters"/></returns>
        private HeaderItemSearchParameters GetSearchParameters()
        {
            // Vessel and crew ids are read from the lookups' selected entities. A lookup with no
            // selection leaves its ids null.
            VesselDetailsForLookupViewModel vessel = null;
            ExpenseLinkedCrewsResponseViewModel crew = null;

            if (UserVesselLookup != null && UserVesselLookup.SelectedItem != null && UserVesselLookup.SelectedItem.Entity != null)
            {
                vessel = UserVesselLookup.SelectedItem.Entity;
            }
            if (CrewLookup != null && CrewLookup.SelectedItem != null && CrewLookup.SelectedItem.Entity != null)
            {
                crew = CrewLookup.SelectedItem.Entity;
            }
            // AwaitingApprovalsOnly applies only in approvers view, and the mobilisation cell only
            // outside it, so the two views filter on different fields.
            return new HeaderItemSearchParameters
            {
                ActivityId = ExpensesActivitySelectedItem?.Id,
                StatusId = ExpensesStatusSelectedItem?.Id,
                VesselId = vessel != null ? vessel.VesselId : null,
                CoyId = vessel != null ? vessel.AccountingCompanyId : null,
                CrewId = crew != null ? crew.CrewId : null,
                AwaitingApprovalsOnly = IsAwaitingApprovalsOnly && IsApproversView,
                ApproverCoyIds = GetApproversCoyIds(),
                CrewExpenseId = CrewExpensesId,
                CrewPoolId = IsApproversView ? null : SelectedMobilisationCell?.Identifier
            };
        }

        /// <summary>
        /// Returns null outside approvers view or when no companies are loaded. With some entries
        /// ticked it returns the ticked company ids, and with none ticked it returns every loaded
        /// company id. The All entry is excluded by Identifier in both cases. For example, with
        /// companies A, B and C and only B ticked the result is [B]; with none ticked it is [A, B,
        /// C].
        /// </summary>
        private List<string> GetApproversCoyIds()
        {
            List<string> searchList = null;
            if (IsApproversView && CrewExpensesUserAssignedCoysList != null
                && CrewExpensesUserAssignedCoysList.Any(item => item.IsSelected == true))
            {
                searchList = CrewExpensesUserAssignedCoysList.Where(item => item.IsSelected == true
                                    && !string.Equals(item.Identifier, "All Assigned Coys"))
                                     .Select(x => x.Identifier).ToList();
            }
            else if (IsApproversView && CrewExpensesUserAssignedCoysList != null
                && CrewExpensesUserAssignedCoysList.Any())
            {
                searchList = CrewExpensesUserAssignedCoysList.Where(item => !string.Equals(item.Identifier, "All Assigned Coys"))
                                                              .Select(x => x.Identifier).ToList();
            }
            return searchList;
        }

        /// <summary>
        /// The Cleanup
        /// </summary>
        public override void Cleanup()
        {
            // Releases child view models and drops references. Each child's own Cleanup runs
            // before its property is nulled.
            if (CrewLookup != null)
            {
                CrewLookup.Cleanup();
                CrewLookup = null;
            }
            if (UserVesselLookup != null)
            {
                UserVesselLookup.Cleanup();
                UserVesselLookup = null;
            }
            if (ExpensesActivityList != null)
            {
                ExpensesActivityList.Clear();
                ExpensesActivityList = null;
            }
            if (ExpensesStatusList != null)
            {
                ExpensesStatusList.Clear();
                ExpensesStatusList = null;
            }
            if (CrewExpensesCollection != null)
            {
                // The refresh handler is unhooked before the grid is cleared.
                CrewExpensesCollection.OnRefreshComplete -= OnCrewExpensesHeaerCollectionRefreshComplete;
                CrewExpensesCollection.Clear();
                CrewExpensesCollection = null;
            }
            if (LineDetailsCollection != null)
            {
                LineDetailsCollection.Clear();
                LineDetailsCollection = null;
            }
            if(_crewExpenseActions != null)
            {
                _crewExpenseActions.Cleanup();
                _crewExpenseActions = null;
            }
            if (AttachmentItems != null)
            {
                // The handler attached in LineDetailsCollectionSelectedItemChanged is removed
                // before the collection is released.
                AttachmentItems.CollectionChanged -= AttachmentItems_CollectionChanged;
                AttachmentItems.Clear();
                AttachmentItems = null;
            }
            if (_preselectedHeaderIds != null)
            {
                _preselectedHeaderIds.Clear();
                _preselectedHeaderIds = null;
            }
            if (CrewExpensesUserAssignedCoysList != null)
            {
                CrewExpensesUserAssignedCoysList.Cleanup();
                CrewExpensesUserAssignedCoysList = null;
            }
            if (_defaultMobilisationCell != null)
            {
                _defaultMobilisationCell = null;
            }
            if(_selectedMobilisationCell != null)
            {
                _selectedMobilisationCell = null;
            }
            if(_mobilisationCellList != null)
            {
                _mobilisationCellList.Clear();
                _mobilisationCellList = null;
            }
            if(_user != null)
            {
                _user = null;
            }
            _expensesStatusSelectedItem = null;
            _expensesActivitySelectedItem = null;
            _saveCommand = null;
            _searchCommand = null;
            _addCommand = null;
            _cancelCommand = null;
            _clearCommand = null;
            _refreshCommand = null;
            _assignedCoysCommand = null;
            _approversView = null;
            _categoryMappindDetailsCommand = null;
            _sendForPaymentCommand = null;
            _exportAndMergeDocumentsCommand = null;
            if (_activityCategoryMappingActions != null)
            {
                _activityCategoryMappingActions.Cleanup();
                _activityCategoryMappingActions = null;
            }
            // Unregisters the message handler added in Initialise with the same context ID token,
            // so NavigationContext must still be set at this point.
            Messenger.Default.Unregister<List<int>>(this, NavigationContext.ID, RefershExpenseHeaderDetailsOnUpdateLineDetails);
            // Static state held by the add-expense dialog is reset when this screen is cleaned up.
            AddCrewExpenseDetailsDialogViewModel.CleanupStaticProperties();
            base.Cleanup();
        }
    }
}
