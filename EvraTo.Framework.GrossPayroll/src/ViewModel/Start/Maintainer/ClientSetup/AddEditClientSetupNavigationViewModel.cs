using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.DataServices.Shared.Requests;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using static EvraTo.Framework.GrossPayroll.Messages;
using static EvraTo.Framework.GrossPayroll.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Maintainer.ClientSetup
{
    /// <summary>
    /// Client Setup view model for adding client
    /// </summary>
    public partial class AddEditClientSetupNavigationViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// initializes a new instance of the <see cref="AddEditClientSetupNavigationViewModel"/> class.
        /// </summary>
        public AddEditClientSetupNavigationViewModel()
            : base(String.Empty, String.Empty, null)
        {
            // Defaults for a new setup: the client is treated as having an accounting company, so
            // the onboard vessel flag starts enabled. EnableDirectCrewEmploymentChanged later ties
            // the two together.
            IsClientWithoutAccountingCompany = false;
            IsEnableOnboardVesselFlag = true;
        }

        /// <summary>
        /// Selected client setup
        /// </summary>
        private string _clientIdentifier;

        /// <summary>
        /// Holds CountOfChars value
        /// </summary>
        private int _countOfChars;

        /// <summary>
        /// Gets or sets CountOfChars
        /// </summary>
        public int CountOfChars
        {
            get
            {
                return _countOfChars;
            }

            set
            {
                Set(() => CountOfChars, ref _countOfChars, value);
            }
        }

        /// <summary>
        /// The Activity Schedule Details List lookup backing.
        /// </summary>
        private SpecialisedObservableCollection<ScheduleActivitiesDetail> _activityDetailsList;

        /// <summary>
        /// Gets or sets a collection of ActivityDetailsList
        /// </summary>
        public SpecialisedObservableCollection<ScheduleActivitiesDetail> ActivityDetailsList
        {
            get
            {
                return _activityDetailsList;
            }

            set
            {
                Set(() => ActivityDetailsList, ref _activityDetailsList, value);
            }
        }

        /// <summary>
        /// The Activity Schedule List lookup backing.
        /// </summary>
        private List<Lookup> _activityScheduleTemplateList;

        /// <summary>
        /// Gets or sets a collection of ActivityScheduleTemplateList
        /// </summary>
        public List<Lookup> ActivityScheduleTemplateList
        {
            get
            {
                return _activityScheduleTemplateList;
            }

            set
            {
                Set(() => ActivityScheduleTemplateList, ref _activityScheduleTemplateList, value);
            }
        }

        /// <summary>
        /// The Travel Payscale Details List lookup backing.
        /// </summary>
        private List<TravelPayPayscaleDetails> _travelPayList;

        /// <summary>
        /// Gets or sets a collection of TravelPayList
        /// </summary>
        public List<TravelPayPayscaleDetails> TravelPayList
        {
            get
            {
                return _travelPayList;
            }

            set
            {
                Set(() => TravelPayList, ref _travelPayList, value);
            }
        }

        /// <summary>
        /// The selected Activity Schedule template lookup backing.
        /// </summary>
        private Lookup _selectedActivityScheduleTemplate;

        /// <summary>
        /// Gets or sets a collection of SelectedActivityScheduleTemplate
        /// </summary>
        public Lookup SelectedActivityScheduleTemplate
        {
            get
            {
                return _selectedActivityScheduleTemplate;
            }

            set
            {
                Set(() => SelectedActivityScheduleTemplate, ref _selectedActivityScheduleTemplate, value);
            }
        }

        /// <summary>
        /// Client details lookup backing.
        /// </summary>
        private ClientSetUpDetailViewModel _clientDetails;

        /// <summary>
        /// Gets or sets client details
        /// </summary>
        public ClientSetUpDetailViewModel ClientDetails
        {
            get
            {
                return _clientDetails;
            }

            set
            {
                Set(() => ClientDetails, ref _clientDetails, value);
            }
        }

        /// <summary>
        /// Show all payscale permit lookup backing.
        /// </summary>
        private bool _showAllPayScalePermit;

        /// <summary>
        /// Gets or sets a value indicating whether show all payscale permit flag
        /// </summary>
        public bool ShowAllPayScalePermit
        {
            get
            {
                return _showAllPayScalePermit;
            }

            set
            {
                // The permit payscale list is re-filtered only when the value really changes,
                // because Set returns false for an unchanged value.
                if (Set(() => ShowAllPayScalePermit, ref _showAllPayScalePermit, value))
                {
                    FilterPermitPayscaleItems();
                }
            }
        }

        /// <summary>
        /// Show all movement flag lookup backing.
        /// </summary>
        private bool _showAllMovementFlag;

        /// <summary>
        /// Gets or sets a value indicating whether show all movement flag
        /// </summary>
        public bool ShowAllMovementFlag
        {
            get
            {
                return _showAllMovementFlag;
            }

            set
            {
                // The allowed movement list is re-filtered only on a real change.
                // OnIncludeOBAndTransitSelectionChanged also calls FilterAllowMovementList
                // directly.
                if (Set(() => ShowAllMovementFlag, ref _showAllMovementFlag, value))
                {
                    FilterAllowMovementList();
                }
            }
        }

        /// <summary>
        /// The permit adjustments list lookup backing.
        /// </summary>
        private SpecialisedObservableCollection<PayScaleItemDetailViewModel> _permitAdjustmentsList;

        /// <summary>
        /// Gets or sets a collection of PermitAdjustmentsList
        /// </summary>
        public SpecialisedObservableCollection<PayScaleItemDetailViewModel> PermitAdjustmentsList
        {
            get
            {
                return _permitAdjustmentsList;
            }

            set
            {
                Set(() => PermitAdjustmentsList, ref _permitAdjustmentsList, value);
            }
        }

        /// <summary>
        /// The allow movement type list lookup backing.
        /// </summary>
        private SpecialisedObservableCollection<MovementTypeDetailViewModel> _allowMovementTypeList;

        /// <summary>
        /// Gets or sets a collection of AllowMovementTypeList
        /// </summary>
        public SpecialisedObservableCollection<MovementTypeDetailViewModel> AllowMovementTypeList
        {
            get
            {
                return _allowMovementTypeList;
            }

            set
            {
                Set(() => AllowMovementTypeList, ref _allowMovementTypeList, value);
            }
        }

        /// <summary>
        /// The Portage template list lookup backing.
        /// </summary>
        private List<Lookup> _portageTemplateList;

        /// <summary>
        /// Gets or sets a collection of PortageTemplateList
        /// </summary>
        public List<Lookup> PortageTemplateList
        {
            get
            {
                return _portageTemplateList;
            }

            set
            {
                Set(() => PortageTemplateList, ref _portageTemplateList, value);
            }
        }

        /// <summary>
        /// The Period closure list lookup backing.
        /// </summary>
        private List<Lookup> _periodClosureList;

        /// <summary>
        /// Gets or sets a collection of PeriodClosureList
        /// </summary>
        public List<Lookup> PeriodClosureList
        {
            get
            {
                return _periodClosureList;
            }

            set
            {
                Set(() => PeriodClosureList, ref _periodClosureList, value);
            }
        }

        /// <summary>
        /// The PaySlip format lookup backing.
        /// </summary>
        private List<Lookup> _paySlipFormat;

        /// <summary>
        /// Gets or sets a collection of PaySlipFormat
        /// </summary>
        public List<Lookup> PaySlipFormat
        {
            get
            {
                return _paySlipFormat;
            }

            set
            {
                Set(() => PaySlipFormat, ref _paySlipFormat, value);
            }
        }

        /// <summary>
        /// The Allotment file option list lookup backing.
        /// </summary>
        private List<Lookup> _allotmentFileOptionList;

        /// <summary>
        /// Gets or sets a collection of AllotmentFileOptionList
        /// </summary>
        public List<Lookup> AllotmentFileOptionList
        {
            get
            {
                return _allotmentFileOptionList;
            }

            set
            {
                Set(() => AllotmentFileOptionList, ref _allotmentFileOptionList, value);
            }
        }

        /// <summary>
        /// The Pay frequency list lookup backing.
        /// </summary>
        private List<Lookup> _payFrequencyList;

        /// <summary>
        /// Gets or sets a collection of PayFrequencyList
        /// </summary>
        public List<Lookup> PayFrequencyList
        {
            get
            {
                return _payFrequencyList;
            }

            set
            {
                Set(() => PayFrequencyList, ref _payFrequencyList, value);
            }
        }

        /// <summary>
        /// The Company lookup backing
        /// </summary>
        private CompanyLookupControlViewModel _companyLookup;

        /// <summary>
        /// Gets or sets the Company look up view model
        /// </summary>
        public CompanyLookupControlViewModel CompanyLookup
        {
            get
            {
                return _companyLookup;
            }

            set
            {
                Set(() => CompanyLookup, ref _companyLookup, value);
            }
        }

        /// <summary>
        /// The vessel lookup backing
        /// </summary>
        private VesselLookupControlViewModel _vesselLookupControl;

        /// <summary>
        /// Gets or sets the vessel look up view model
        /// </summary>
        public VesselLookupControlViewModel VesselLookupControl
        {
            get
            {
                return _vesselLookupControl;
            }

            set
            {
                Set(() => VesselLookupControl, ref _vesselLookupControl, value);
            }
        }

        /// <summary>
        /// The Accumulator Source list lookup backing.
        /// </summary>
        private SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<ClientAccumulatorMappingDetailViewModel>> _accumulatorSourceList;

        /// <summary>
        /// Gets or sets a collection of AccumulatorSourceList
        /// </summary>
        public SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<ClientAccumulatorMappingDetailViewModel>> AccumulatorSourceList
        {
            get
            {
                return _accumulatorSourceList;
            }

            set
            {
                Set(() => AccumulatorSourceList, ref _accumulatorSourceList, value);
            }
        }

        /// <summary>
        /// The Accumulator list
        /// </summary>
        private SpecialisedObservableCollection<ClientAccumulatorMappingDetailViewModel> _selectedAccumulators;

        /// <summary>
        /// Gets or sets a collection of SelectedAccumulators
        /// </summary>
        public SpecialisedObservableCollection<ClientAccumulatorMappingDetailViewModel> SelectedAccumulators
        {
            get
            {
                return _selectedAccumulators;
            }

            set
            {
                Set(() => SelectedAccumulators, ref _selectedAccumulators, value);
            }
        }

        /// <summary>
        /// The selected payscale items
        /// </summary>
        private ObservableCollection<PayScaleItemDetailViewModel> _selectedPayscaleItems;

        /// <summary>
        /// The selected movement list
        /// </summary>
        private ObservableCollection<MovementTypeDetailViewModel> _selectedMovementList;

        /// <summary>
        /// The original source accumulator list
        /// </summary>
        private ObservableCollection<ClientAccumulatorMappingDetailViewModel> _originalSourceAccumulatorList;

        /// <summary>
        /// Is multi vessel processing allowed
        /// </summary>
        private bool _isAllowMultiVesselProcessing;

        /// <summary>
        /// Is email address available
        /// </summary>
        private bool _isEmailAvailable;

        /// <summary>
        /// Matched case-insensitively and anchored only at the end with \Z, not at the start. So
        /// text before a valid address can still produce a match unless the caller checks further.
        /// </summary>
        private Regex _emailRegex = new Regex(@"[a-z0-9!#$%&'*+/=?^_`{|}~-]+(?:\.[a-z0-9!#$%&'*+/=?^_`{|}~-]+)*@(?:[a-z0-9](?:[a-z0-9-]*[a-z0-9])?\.)+[a-z0-9](?:[a-z0-9-]*[a-z0-9])?\Z", RegexOptions.IgnoreCase);

        /// <summary>
        /// Gets or sets a value indicating whether IsEmailAvailable
        /// </summary>
        public bool IsEmailAvailable
        {
            get
            {
                return _isEmailAvailable;
            }

            set
            {
                Set(() => IsEmailAvailable, ref _isEmailAvailable, value);
            }
        }

        /// <summary>
        /// Holds EnterEmailAddress value
        /// </summary>
        private string _enterEmailAddress;

        /// <summary>
        /// Gets or sets a collection of EnterEmailAddress
        /// </summary>
        public string EnterEmailAddress
        {
            get
            {
                return _enterEmailAddress;
            }

            set
            {
                // Every real change to the typed address marks the screen dirty, re-runs
                // validation and re-queries command CanExecute. This keeps SaveCommand's enabled
                // state in step with the address text.
                if (Set(() => EnterEmailAddress, ref _enterEmailAddress, value))
                {
                    AddIsDirty();
                    Validate();
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Holds CCRecipientsList value
        /// </summary>
        private ObservableCollection<string> _cCRecepientsList;

        /// <summary>
        /// Gets or sets a collection of CCRecipientsList
        /// </summary>
        public ObservableCollection<string> CCRecipientsList
        {
            get
            {
                return _cCRecepientsList;
            }

            set
            {
                Set(() => CCRecipientsList, ref _cCRecepientsList, value);
            }
        }

        /// <summary>
        /// Holds IsClientWithoutAccountingCompany value
        /// </summary>
        private bool _isClientWithoutAccountingCompany;

        /// <summary>
        /// Gets or sets a collection of IsClientWithoutAccountingCompany
        /// </summary>
        public bool IsClientWithoutAccountingCompany
        {
            get
            {
                return _isClientWithoutAccountingCompany;
            }

            set
            {
                Set(() => IsClientWithoutAccountingCompany, ref _isClientWithoutAccountingCompany, value);
            }
        }

        /// <summary>
        /// The initial load
        /// </summary>
        private bool _isInitialLoad = true;

        /// <summary>
        /// The payscale initial load
        /// </summary>
        private bool _isPayscaleInitialLoad = true;

        /// <summary>
        /// The movement type initial load
        /// </summary>
        private bool _isMovementTypeInitialLoad = true;

        /// <summary>
        /// The Currency list lookup backing.
        /// </summary>
        private List<Lookup> _currencyList;

        /// <summary>
        /// Gets or sets a collection of CurrencyList
        /// </summary>
        public List<Lookup> CurrencyList
        {
            get
            {
                return _currencyList;
            }

            set
            {
                Set(() => CurrencyList, ref _currencyList, value);
            }
        }

        /// <summary>
        /// Holds ConfigurableStatusList value
        /// </summary>
        private SpecialisedObservableCollection<LookupViewModel> _configurableStatusList;

        /// <summary>
        /// Gets or sets a collection of ConfigurableStatusList
        /// </summary>
        public SpecialisedObservableCollection<LookupViewModel> ConfigurableStatusList
        {
            get
            {
                return _configurableStatusList;
            }

            set
            {
                Set(() => ConfigurableStatusList, ref _configurableStatusList, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether IsOnboardTransactionsDisabled
        /// </summary>
        private bool _isOnboardTransactionsDisabled;

        /// <summary>
        /// Gets or sets a value indicating whether IsOnboardTransactionsDisabled
        /// </summary>
        public bool IsOnboardTransactionsDisabled
        {
            get
            {
                return _isOnboardTransactionsDisabled;
            }

            set
            {
                Set(() => IsOnboardTransactionsDisabled, ref _isOnboardTransactionsDisabled, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether IsAllowMovementListEnabled
        /// </summary>
        private bool _isAllowMovementListEnabled;

        /// <summary>
        /// Gets or sets a value indicating whether IsAllowMovementListEnabled
        /// </summary>
        public bool IsAllowMovementListEnabled
        {
            get
            {
                return _isAllowMovementListEnabled;
            }

            set
            {
                Set(() => IsAllowMovementListEnabled, ref _isAllowMovementListEnabled, value);
            }
        }

        /// <summary>
        /// Holds OnBoardTransactionStatus value
        /// </summary>
        private string _onBoardTransactionStatus;

        /// <summary>
        /// Gets or sets a collection of OnBoardTransactionStatus
        /// </summary>
        public string OnBoardTransactionStatus
        {
            get
            {
                return _onBoardTransactionStatus;
            }

            set
            {
                Set(() => OnBoardTransactionStatus, ref _onBoardTransactionStatus, value);
            }
        }

        /// <summary>
        /// Holds IsSelectAllRecords value
        /// </summary>
        private bool _isSelectAllRecords;

        /// <summary>
        /// Gets or sets a collection of IsSelectAllRecords
        /// </summary>
        public bool IsSelectAllRecords
        {
            get
            {
                return _isSelectAllRecords;
            }

            set
            {
                // Select-all runs only when the flag actually changes, so setting the same value
                // again does not re-apply the selection.
                if (Set(() => IsSelectAllRecords, ref _isSelectAllRecords, value))
                {
                    SelectAllAction();
                }
            }
        }

        /// <summary>
        /// Holds CanUserAddMultipleVessel value
        /// </summary>
        private bool _canUserAddMultipleVessel;

        /// <summary>
        /// Gets or sets a collection of CanUserAddMultipleVessel
        /// </summary>
        public bool CanUserAddMultipleVessel
        {
            get
            {
                return _canUserAddMultipleVessel;
            }

            set
            {
                Set(() => CanUserAddMultipleVessel, ref _canUserAddMultipleVessel, value);
            }
        }

        /// <summary>
        /// Holds IsExtraCrewInPortageEnabled value
        /// </summary>
        private bool _isExtraCrewInPortageEnabled;

        /// <summary>
        /// Gets or sets a collection of IsExtraCrewInPortageEnabled
        /// </summary>
        public bool IsExtraCrewInPortageEnabled
        {
            get
            {
                return _isExtraCrewInPortageEnabled;
            }

            set
            {
                Set(() => IsExtraCrewInPortageEnabled, ref _isExtraCrewInPortageEnabled, value);
            }
        }

        /// <summary>
        /// Holds IsExtraCrewInSummaryEnabled value
        /// </summary>
        private bool _isExtraCrewInSummaryEnabled;

        /// <summary>
        /// Gets or sets a collection of IsExtraCrewInSummaryEnabled
        /// </summary>
        public bool IsExtraCrewInSummaryEnabled
        {
            get
            {
                return _isExtraCrewInSummaryEnabled;
            }

            set
            {
                Set(() => IsExtraCrewInSummaryEnabled, ref _isExtraCrewInSummaryEnabled, value);
            }
        }

        /// <summary>
        /// Holds IsEnableOnboardVesselFlag value
        /// </summary>
        private bool _isEnableOnboardVesselFlag;

        /// <summary>
        /// Gets or sets a collection of IsEnableOnboardVesselFlag
        /// </summary>
        public bool IsEnableOnboardVesselFlag
        {
            get
            {
                return _isEnableOnboardVesselFlag;
            }

            set
            {
                Set(() => IsEnableOnboardVesselFlag, ref _isEnableOnboardVesselFlag, value);
            }
        }

        /// <summary>
        /// Holds IsEnableCheckPreviousMonthPostedFlag value
        /// </summary>
        private bool _isEnableCheckPreviousMonthPostedFlag;

        /// <summary>
        /// Gets or sets a collection of IsEnableCheckPreviousMonthPostedFlag
        /// </summary>
        public bool IsEnableCheckPreviousMonthPostedFlag
        {
            get
            {
                return _isEnableCheckPreviousMonthPostedFlag;
            }

            set
            {
                Set(() => IsEnableCheckPreviousMonthPostedFlag, ref _isEnableCheckPreviousMonthPostedFlag, value);
            }
        }

        /// <summary>
        /// The OnEmailAddressChangedCommand
        /// </summary>
        private RelayCommand _onEmailAddressChangedCommand;

        /// <summary>
        /// Gets the OnEmailAddressChangedCommand
        /// </summary>
        public RelayCommand OnEmailAddressChangedCommand
        {
            get
            {
                return _onEmailAddressChangedCommand
                    ?? (_onEmailAddressChangedCommand = new RelayCommand(OnEmailAddressChanged));
            }
        }

        /// <summary>
        /// The Save Command backing
        /// </summary>
        private RelayCommand _saveCommand;

        /// <summary>
        /// Gets the Save Command command.
        /// </summary>
        public RelayCommand SaveCommand
        {
            get
            {
                // CanSaveAddEditData is queried again whenever RaiseCommandChanges runs, for
                // example after each email address edit.
                return _saveCommand ?? (_saveCommand = new RelayCommand(SaveAddEditData, CanSaveAddEditData));
            }
        }

        /// <summary>
        /// The Activity Schedule Command
        /// </summary>
        private RelayCommand _activityScheduleCommand;

        /// <summary>
        /// Gets the Activity Schedule Command
        /// </summary>
        public RelayCommand ActivityScheduleCommand
        {
            get
            {
                return _activityScheduleCommand ?? (_activityScheduleCommand = new RelayCommand(GetActivitySchedule));
            }
        }

        /// <summary>
        /// The Accumulator selection changed Command
        /// </summary>
        private RelayCommand _accumulatorSelectionChangeCommand;

        /// <summary>
        /// Gets the Accumulator selection changed Command
        /// </summary>
        public RelayCommand AccumulatorSelectionChangeCommand
        {
            get
            {
                return _accumulatorSelectionChangeCommand ?? (_accumulatorSelectionChangeCommand = new RelayCommand(SetSelectedAccumulatedItems));
            }
        }

        /// <summary>
        /// The remove Accumulator command.
        /// </summary>
        private RelayCommand<string> _removeAccumulatorCommand;

        /// <summary>
        /// Gets the RemoveAccumulatorCommand
        /// </summary>
        public RelayCommand<string> RemoveAccumulatorCommand
        {
            get
            {
                return _removeAccumulatorCommand ?? (_removeAccumulatorCommand = new RelayCommand<string>(RemoveAccumulator));
            }
        }

        /// <summary>
        /// triggered when refresh async is called
        /// </summary>
        /// <param name="parameter">view model exit parameter</param>
        /// <returns>task</returns>
        public override async Task RefreshAsync(object parameter)
        {
            // Awaits a zero delay, which completes at once. This view model does no work of its
            // own on refresh.
            await Task.Delay(0);
        }

        /// <summary>
        /// OnIncludeOBAndTransitSelectionChanged event
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">event</param>
        private void ClientDetails_IncludeOBAndTransitSelectionChanged(object sender, EventArgs e)
        {
            OnIncludeOBAndTransitSelectionChanged();
        }

        /// <summary>
        /// OnIncludeOBAndTransitSelectionChanged
        /// </summary>
        private void OnIncludeOBAndTransitSelectionChanged()
        {
            // Clears movement types other than Onboard and Transit and disables the list when
            // IncludeOBandTransit is true, and only if ClientDetails and AllowMovementTypeList
            // both exist. A null IncludeOBandTransit counts as false. Otherwise the list is
            // rebuilt through the filter path.
            if (ClientDetails != null && (ClientDetails.IncludeOBandTransit ?? false) && AllowMovementTypeList != null)
            {
                IsAllowMovementListEnabled = false;
                List<string> obandTransitMovements = new List<string>();
                obandTransitMovements.Add(CrewMovementTypes.Onboard.GetKeyValue());
                obandTransitMovements.Add(CrewMovementTypes.Transit.GetKeyValue());
                // The Any check skips RemoveRange when every remaining item is already Onboard or
                // Transit. The same predicate drives both calls, so they must be changed together.
                if (AllowMovementTypeList.Any(x => !obandTransitMovements.Any(y => y == x.MovementTypeId)))
                {
                    AllowMovementTypeList.RemoveRange(AllowMovementTypeList.Where(x => !obandTransitMovements.Any(y => y == x.MovementTypeId)));
                }

                // Onboard and Transit are ticked on the item view models first. MarkSelectedItems
                // below then gets exactly the ticked items, so the control's selection and the
                // item flags agree.
                foreach (MovementTypeDetailViewModel movementType in AllowMovementTypeList)
                {
                    if (obandTransitMovements.Contains(movementType.MovementTypeId))
                    {
                        movementType.IsSelected = true;
                    }
                }

                AllowMovementTypeList.MarkSelectedItems(new ObservableCollection<MovementTypeDetailViewModel>(AllowMovementTypeList.Where(x => x.IsSelected)));

                // Runs after MarkSelectedItems so the selected-items handler sees the final
                // Onboard and Transit selection.
                AllowMovementTypeListOnSelectedItemsChanged();
            }
            else
            {
                // Resetting this flag before filtering makes FilterAllowMovementList treat the
                // rebuild like a first load. This lets the full movement list come back after it
                // was cut down to Onboard and Transit.
                _isMovementTypeInitialLoad = true;
                FilterAllowMovementList();
            }

            // Runs on both branches, so the selection state is refreshed whether the list was
            // restricted or rebuilt.
            OnSelected();
        }

        /// <summary>
        /// Event for Timesheet selection changed
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event</param>
        private void ClientDetails_TimesheetSelectionChanged(object sender, EventArgs e)
        {
            // A null IsCliTimesheet counts as false, so a client with no timesheet value takes the
            // else branch and gets On-Board selected.
            if (ClientDetails != null && (ClientDetails.IsCliTimesheet ?? false))
            {
                // The timesheet branch does nothing when the status list is null, not even the
                // flag changes. The else branch reads ClientDetails without a null check, so it
                // must be set before this event can fire with timesheet off.
                if (ConfigurableStatusList != null)
                {
                    //// Unselect On-Board from status list
                    LookupViewModel onBoardStatus = ConfigurableStatusList.Where(x => x.Identifier == PayrollStatus.OnBoard.GetKeyValue()).FirstOrDefault();
                    if (onBoardStatus != null)
                    {
                        onBoardStatus.IsSelected = false;
                    }
                    // With timesheets on, On-Board transactions are locked and extra crew moves
                    // from portage to the summary report. The portage include flag is cleared so
                    // no hidden value stays set. The else branch mirrors this and clears the
                    // summary flag instead.
                    IsOnboardTransactionsDisabled = true;
                    IsExtraCrewInPortageEnabled = false;
                    IsExtraCrewInSummaryEnabled = true;
                    ClientDetails.IncludeExtraCrewInPortage = false;
                }
            }
            else
            {
                //// Select On-Board from status list
                LookupViewModel onBoardStatus = ConfigurableStatusList.Where(x => x.Identifier == PayrollStatus.OnBoard.GetKeyValue()).FirstOrDefault();
                if (onBoardStatus != null)
                {
                    onBoardStatus.IsSelected = true;
                }
                IsOnboardTransactionsDisabled = false;
                IsExtraCrewInPortageEnabled = true;
                IsExtraCrewInSummaryEnabled = false;
                ClientDetails.IncludeExtraCrewInSummaryReport = false;
            }
        }

        /// <summary>
        /// Enable/Disable line in OnBoard settings based on value in EnableDirectCrewEmployment
        /// </summary>
        private void EnableDirectCrewEmploymentChanged()
        {
            // Direct crew employment (IncludeAllCrew) turns off multi-vessel entry, the onboard
            // vessel flag and every configurable status. It also turns off both extra-crew
            // options. Nothing happens when ClientDetails is null.
            if (ClientDetails != null)
            {
                if (ClientDetails.IncludeAllCrew)
                {
                    CanUserAddMultipleVessel = false;
                    IsEnableOnboardVesselFlag = false;
                    // ToList takes a copy so ForEach can be used. Only the IsSelected flags
                    // change, never the collection itself.
                    if (ConfigurableStatusList != null && ConfigurableStatusList.Any())
                    {
                        ConfigurableStatusList.ToList().ForEach(x => x.IsSelected = false);
                    }

                    IsExtraCrewInPortageEnabled = false;
                    IsExtraCrewInSummaryEnabled = false;
                }
                else
                {
                    CanUserAddMultipleVessel = true;
                    // When direct employment is off, the onboard vessel flag is usable only for
                    // clients that have an accounting company. So it follows the inverse of
                    // IsClientWithoutAccountingCompany rather than being forced to true.
                    IsEnableOnboardVesselFlag = !IsClientWithoutAccountingCompany;

                    // Extra-crew settings are switched back only when earning and deduction is
                    // set, and a null counts as false. Otherwise both extra-crew flags keep
                    // whatever value they had before, which may be the false set by the
                    // direct-employment branch.
                    if (ClientDetails.IsCliEarningDeduction ?? false)
                    {
                        IsExtraCrewInSummaryEnabled = false;
                        IsExtraCrewInPortageEnabled = true;
                    }
                }
            }
        }
    }
}
