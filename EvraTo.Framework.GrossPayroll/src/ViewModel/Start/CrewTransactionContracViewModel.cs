/*
 * Presents one crew row of a gross payroll summary, building on the inherited summary view model
 * and its entity. The constructor turns the entity's employment type, leaver flags, payroll status
 * key and VCA status into icon, colour, short-code and flag properties for binding. Three lazily
 * built commands open the crew list or load audit warnings and contractual earnings
 * asynchronously. Those loads run between AddIsBusy and RemoveIsBusy and use the current
 * cancellation token. Dirty-state changes are passed to the optional RaiseCommandChanged callback,
 * and Cleanup releases the collections and that callback.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.GrossPayroll;
using EvraTo.Framework.Common.Model.Shared;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start
{
    public class CrewTransactionContracViewModel : CrewEarningDeductionSummaryResponseViewModel
    {
        /// <summary>
        /// Optional callback run when the dirty state changes, either through OnIsDirtyChanged or
        /// ColumnsDirty(true). Every call site checks it for null first, and Cleanup sets it back
        /// to null.
        /// </summary>
        public Action RaiseCommandChanged;

        #region [  Member variable declaration  ]

        private KPI _employmentIconColor;
        private string _employementIconDescription;
        private string _employementIcon;
        /// <summary>
        /// Holds three states: true for a leaver, false when SasId is 2 and the crew member is
        /// signing off, and null otherwise. SetShowLeaverIcon picks the state.
        /// </summary>
        private bool? _showLeaverIcon;
        private SpecialisedObservableCollection<DeductionGenericColumn> _columns;
        private string _statusDescription;
        private KPI _statusColour;
        private string _statusShortCode;
        private KPI _crewVCAStatusColor;
        private int _serialNumber;
        private List<PayrollAuditLogResponseViewModel> _warningList;
        private bool _hasCrewListAccess;
        private string _seniorityApplicableReason;
        private bool _isCrewStatusOpenPayroll;
        /// <summary>
        /// Created on the first contractual-earnings load if it is still null. After that, the same
        /// instance is refilled on each load.
        /// </summary>
        private SpecialisedObservableCollection<CrewContractualEarningDetailsViewModel> _contractualEarningList;
        #endregion

        #region [  Public Properties  ]

        public KPI EmploymentIconColor
        {
            get { return _employmentIconColor; }
            set
            {
                Set(() => EmploymentIconColor, ref _employmentIconColor, value);
            }
        }

        public string EmployementIconDescription
        {
            get { return _employementIconDescription; }
            set
            {
                Set(() => EmployementIconDescription, ref _employementIconDescription, value);
            }
        }

        public string EmployementIcon
        {
            get { return _employementIcon; }
            set
            {
                Set(() => EmployementIcon, ref _employementIcon, value);
            }
        }

        public bool? ShowLeaverIcon
        {
            get { return _showLeaverIcon; }
            set
            {
                Set(() => ShowLeaverIcon, ref _showLeaverIcon, value);
            }
        }

        public SpecialisedObservableCollection<DeductionGenericColumn> Columns
        {
            get { return _columns; }
            set
            {
                Set(() => Columns, ref _columns, value);
            }
        }

        public string StatusDescription
        {
            get { return _statusDescription; }
            set
            {
                Set(() => StatusDescription, ref _statusDescription, value);
            }
        }

        public KPI StatusColour
        {
            get { return _statusColour; }
            set
            {
                Set(() => StatusColour, ref _statusColour, value);
            }
        }

        public string StatusShortCode
        {
            get { return _statusShortCode; }
            set
            {
                Set(() => StatusShortCode, ref _statusShortCode, value);
            }
        }

        public KPI CrewVCAStatusColor
        {
            get { return _crewVCAStatusColor; }
            set
            {
                Set(() => CrewVCAStatusColor, ref _crewVCAStatusColor, value);
            }
        }

        public int SerialNumber
        {
            get { return _serialNumber; }
            set
            {
                Set(() => SerialNumber, ref _serialNumber, value);
            }
        }

        /// <summary>
        /// Compares the raw CrewStatus string with the Validation key value. This property is
        /// computed on each read and never raises its own change notification.
        /// </summary>
        public bool IsValidationError
        {
            get
            {
                return CrewStatus == PayrollStatus.Validation.GetKeyValue();
            }
        }

        public List<PayrollAuditLogResponseViewModel> WarningList
        {
            get { return _warningList; }
            set
            {
                Set(() => WarningList, ref _warningList, value);
            }
        }

        public bool HasCrewListAccess
        {
            get { return _hasCrewListAccess; }
            set
            {
                Set(() => HasCrewListAccess, ref _hasCrewListAccess, value);
            }
        }        

        /// <summary>
        /// True only when the timesheet, allowance and final-validation approvals are all true. If
        /// any one is false, the row counts as not approved.
        /// </summary>
        public bool IsApproved
        {
            get
            {
                return IsTimesheetApproved && IsAllowanceApproved && IsFinalValidationApproved;
            }
        }

        public string SeniorityApplicableReason
        {
            get { return _seniorityApplicableReason; }
            set
            {
                Set(() => SeniorityApplicableReason, ref _seniorityApplicableReason, value);
            }
        }

        /// <summary>
        /// Only SetCrewPayrollStatus writes this value. It is true only when CrewStatus holds the
        /// Initial key value.
        /// </summary>
        public bool IsCrewStatusOpenPayroll
        {
            get
            {
                return _isCrewStatusOpenPayroll;                                
            }
            set
            {
                Set(() => IsCrewStatusOpenPayroll, ref _isCrewStatusOpenPayroll, value);
            }
        }

        public SpecialisedObservableCollection<CrewContractualEarningDetailsViewModel> ContractualEarningList
        {
            get { return _contractualEarningList; }
            set
            {
                Set(() => ContractualEarningList, ref _contractualEarningList, value);
            }
        }

        #endregion

        #region [  Command Declaration  ]

        private RelayCommand _crewLogsCommand;
        public RelayCommand CrewLogsCommand
        {
            get
            {
                // The command is built on first access and cached, so bindings always get the same
                // instance. Cleanup resets only the open-crew-list field, so this cached instance
                // survives it.
                return _crewLogsCommand ?? (_crewLogsCommand = new RelayCommand(GetCrewLogs));
            }
        }

        private RelayCommand _openCrewListCommand;
        public RelayCommand OpenCrewListCommand
        {
            get
            {
                return _openCrewListCommand ?? (_openCrewListCommand = new RelayCommand(OpenCrewList));
            }
        }

        private RelayCommand _contractualEarningDetailsCommand;
        public RelayCommand ContractualEarningDetailsCommand
        {
            get
            {
                return _contractualEarningDetailsCommand ?? (_contractualEarningDetailsCommand = new RelayCommand(GetContractualEarnings));
            }
        }

        #endregion

        #region [  Constructor ]
        public CrewTransactionContracViewModel() { }
        /// <summary>
        /// The icon properties are set only when the entity is non-null and its employment type
        /// matches SignOff, SignOn or Wages. Any other type leaves them null. All three matched
        /// types use the blue colour.
        /// </summary>
        public CrewTransactionContracViewModel(CrewEarningDeductionSummaryResponse entity, INavigationContext navigationContext)
            : base(entity, navigationContext)
        {
            if (entity != null)
            {
                SetShowLeaverIcon();
                if (Entity.EmploymentType == CrewEmploymentType.SignOff.GetKeyValue())
                {
                    EmployementIcon = EmploymentIcons.HomePort.GetKeyValue();
                    EmployementIconDescription = EmploymentIcons.HomePort.GetDescription();
                    EmploymentIconColor = KPI.BlueColor;
                }

                else if(Entity.EmploymentType == CrewEmploymentType.SignOn.GetKeyValue())
                {
                    EmployementIcon = EmploymentIcons.SignOn.GetKeyValue();
                    EmployementIconDescription = EmploymentIcons.SignOn.GetDescription();
                    EmploymentIconColor = KPI.BlueColor;
                }
                else if (Entity.EmploymentType == CrewEmploymentType.Wages.GetKeyValue())
                {
                    EmployementIcon = EmploymentIcons.Wages.GetKeyValue();
                    EmployementIconDescription = EmploymentIcons.Wages.GetDescription();
                    EmploymentIconColor = KPI.BlueColor;
                }
            }
            // The status and VCA colours are worked out even when the entity is null, because both
            // helpers read inherited properties instead of the entity parameter.
            SetCrewPayrollStatus();
            SetCrewVCAStatus();
        }
        #endregion

        #region [  Helper  ]

        /// <summary>
        /// Resets the open-payroll flag first, so only the Initial branch leaves it true. A null or
        /// whitespace CrewStatus leaves the description, colour and short code unchanged.
        /// </summary>
        private void SetCrewPayrollStatus()
        {
            IsCrewStatusOpenPayroll = false;
            if (!string.IsNullOrWhiteSpace(CrewStatus))
            {
                // Maps the stored key value back to the PayrollStatus member name, parses that
                // name into the enum and takes the member's description. For example, a CrewStatus
                // equal to Initial's key value resolves to Initial and then to Initial's
                // description.
                StatusDescription = EnumsHelper.GetDescription((PayrollStatus)Enum.Parse(typeof(PayrollStatus), EnumsHelper.GetEnumItemFromKeyValue(typeof(PayrollStatus), CrewStatus)));

                // Each branch assigns a fixed two-letter code and a KPI colour. A status that
                // matches none of the nine branches still gets its description above, but its
                // colour and code keep their earlier values.
                if (PayrollStatus.PeriodClosed.GetKeyValue().Equals(CrewStatus))
                {
                    StatusColour = KPI.PeriodClosedCrewStatusColor;
                    StatusShortCode = "AA";
                }
                else if (PayrollStatus.Initial.GetKeyValue().Equals(CrewStatus))
                {
                    StatusColour = KPI.InitialCrewStatusColor;
                    StatusShortCode = "OP";

                    IsCrewStatusOpenPayroll = true;
                }
                else if (PayrollStatus.PreOpen.GetKeyValue().Equals(CrewStatus))
                {
                    StatusColour = KPI.PreOpenCrewStatusColor;
                    StatusShortCode = "PC";
                }
                else if (PayrollStatus.ProcessCompleted.GetKeyValue().Equals(CrewStatus))
                {
                    StatusColour = KPI.ProcessCompletedCrewStatusColor;
                    StatusShortCode = "PP";
                }
                else if (PayrollStatus.ProcessInProgress.GetKeyValue().Equals(CrewStatus))
                {
                    StatusColour = KPI.ProcessInProgressCrewStatusColor;
                    StatusShortCode = "PG";
                }
                else if (PayrollStatus.ProcessHold.GetKeyValue().Equals(CrewStatus))
                {
                    StatusColour = KPI.BlueColor;
                    StatusShortCode = "PS";
                }
                else if (PayrollStatus.ProcessStarted.GetKeyValue().Equals(CrewStatus))
                {
                    StatusColour = KPI.ProcessStartedCrewStatusColor;
                    StatusShortCode = "SM";
                }
                else if (PayrollStatus.Validation.GetKeyValue().Equals(CrewStatus))
                {
                    StatusColour = KPI.ValidationCrewStatusColor;
                    StatusShortCode = "VE";
                }
                else if (PayrollStatus.AuditStarted.GetKeyValue().Equals(CrewStatus))
                {
                    StatusColour = KPI.AuditStartedCrewStatusColor;
                    StatusShortCode = "AS";
                }
            }
        }

        /// <summary>
        /// Only Initial, ProcessInProgress and ProcessCompleted assign a colour. A null status, or
        /// any other enum value, leaves CrewVCAStatusColor as it was.
        /// </summary>
        private void SetCrewVCAStatus()
        {
            if (CrewVCAStatus.HasValue)
            {
                switch (CrewVCAStatus.Value)
                {
                    case TransactionPayrollStatus.Initial:
                        CrewVCAStatusColor = KPI.ProcessStartedCrewStatusColor;                        
                        break;
                    case TransactionPayrollStatus.ProcessInProgress:
                        CrewVCAStatusColor = KPI.ProcessCompletedCrewStatusColor;                        
                        break;
                    case TransactionPayrollStatus.ProcessCompleted:
                        CrewVCAStatusColor = KPI.BlueColor;
                        break;
                }
            }            
        }

        /// <summary>
        /// This method is public, so a caller can work out the leaver icon again after the
        /// inherited flags change. IsLeaver takes priority and must be exactly true.
        /// </summary>
        public void SetShowLeaverIcon()
        {
            if (IsLeaver == true)
            {
                ShowLeaverIcon = true;
            }
            else if (SasId == 2 && IsSigningOff)
            {
                ShowLeaverIcon = false;
            }

            else
            {
                ShowLeaverIcon = null;
            }
        }
        #endregion

        #region [  Command Definition  ]
        /// <summary>
        /// Does nothing unless both the vessel id and the vessel name are non-empty. Without
        /// crew-list access, the user gets an error alert instead of navigation.
        /// </summary>
        private void OpenCrewList()
        {
            if (!string.IsNullOrEmpty(VesselId) && !string.IsNullOrEmpty(VesselName))
            {
                if (HasCrewListAccess)
                {
                    VMService.ModuleNavigationService.Crew.CrewListStartView(VesselId, VesselName);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "You do not have access to crew list.");
                }
            }
        }

        /// <summary>
        /// Passing false does nothing, so this method can mark the row dirty but never clears the
        /// dirty state. A true value also runs the callback.
        /// </summary>
        public void ColumnsDirty(bool isDirty)
        {
            if (isDirty)
            {
                AddIsDirty();
                if (RaiseCommandChanged != null)
                {
                    RaiseCommandChanged();
                }
            }
        }

        /// <summary>
        /// The returned task is discarded, so the command returns at once while the audit-log
        /// request carries on in the background.
        /// </summary>
        private void GetCrewLogs()
        {
            _ = GetCrewLogsAsync();
        }

        /// <summary>
        /// The finally block always pairs AddIsBusy with RemoveIsBusy. A cancelled request is
        /// swallowed and leaves warningList null. A null or empty result keeps the previous
        /// WarningList.
        /// </summary>
        private async Task GetCrewLogsAsync()
        {
            List<PayrollAuditLogResponse> warningList = null;

            AddIsBusy();
            try
            {
                // With a blank PPCId, no request is sent and nothing changes except the busy count
                // going up and back down.
                if (!string.IsNullOrWhiteSpace(PPCId))
                {
                    // The Status filter is null when CrewStatus maps to no PayrollStatus member.
                    // Otherwise, it goes through the same key-to-name-to-enum parse used for
                    // StatusDescription.
                    warningList = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPayrollAuditLogById(new PayrollAuditLogByIdRequest
                    {
                        SourceId = PPCId,
                        TableName = AuditLogTableName.PayrollCalculationChild.GetKeyValue(),
                        Status = EnumsHelper.GetEnumItemFromKeyValue(typeof(PayrollStatus), CrewStatus) is null
                            ? null
                            : (PayrollStatus)Enum.Parse(typeof(PayrollStatus), EnumsHelper.GetEnumItemFromKeyValue(typeof(PayrollStatus), CrewStatus))
                    }, GetCurrentCancellationToken());
                }
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            if (warningList != null && warningList.Any())
            {
                // Assigning a new list, instead of adding to the old one, makes Set raise a change
                // notification for WarningList.
                WarningList = new List<PayrollAuditLogResponseViewModel>(warningList.Select(x => new PayrollAuditLogResponseViewModel(x, NavigationContext)));
            }
        }

        /// <summary>
        /// Starts the contractual-earnings load without awaiting it, in the same way as
        /// GetCrewLogs.
        /// </summary>
        private void GetContractualEarnings()
        {
            _ = GetContractualEarningDetails();
        }

        /// <summary>
        /// Unlike the audit-log load, this method resets the list after every call. That includes
        /// calls where the request was cancelled or skipped because PPCId was blank.
        /// </summary>
        private async Task GetContractualEarningDetails()
        {
            List<CrewContractualEarningDetails> result = null;

            AddIsBusy();
            try
            {
                if (!string.IsNullOrWhiteSpace(PPCId))
                {
                    result = await VMService.DataService.GrossPayrollServiceCoreAPI.GetContractualDetailsById(PPCId, GetCurrentCancellationToken());
                }
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            if (ContractualEarningList == null)
            {
                ContractualEarningList = new SpecialisedObservableCollection<CrewContractualEarningDetailsViewModel>();
            }

            // Cleanup is called on the existing collection before AddRange adds the new rows. It
            // runs whatever the result was.
            ContractualEarningList.Cleanup();

            // Each returned row is wrapped in its own view model, which shares this row's
            // NavigationContext.
            if (result != null && result.Any())
            {
                ContractualEarningList.AddRange(result.Select(x => new CrewContractualEarningDetailsViewModel(x, NavigationContext)));
            }
        }
        #endregion


        #region [  Overridden Methods  ]
        /// <summary>
        /// Runs the callback before the base handling. Listeners are therefore told that this row's
        /// dirty state changed.
        /// </summary>
        protected override void OnIsDirtyChanged()
        {
            if (RaiseCommandChanged != null)
            {
                RaiseCommandChanged();
            }
            base.OnIsDirtyChanged();
        }

        /// <summary>
        /// Releases the resources in this order: the columns, then the callback, then the warning
        /// list, then the contractual earnings. The base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (_columns != null)
            {
                // Cleanup and Clear both run on the columns before the field is set to null, so
                // each column is cleaned up and the collection is emptied.
                _columns.Cleanup();
                _columns.Clear();
                _columns = null;
            }

            if(RaiseCommandChanged != null)
            {
                RaiseCommandChanged = null;
            }

            if (_warningList != null)
            {
                _warningList.Clear();
                _warningList = null;
            }

            if(ContractualEarningList != null)
            {
                // Clearing through the property setter raises a change notification for
                // ContractualEarningList. The columns and the warning list are cleared through
                // their fields, so they raise none.
                ContractualEarningList.Cleanup();
                ContractualEarningList = null;
            }
            // Only this command field is reset. The crew-logs and contractual-earnings commands
            // stay cached.
            _openCrewListCommand = null;
            base.Cleanup();
        }
        #endregion
        private decimal? _balance;
        /// <summary>
        /// This setter raises a change notification on every assignment, even when the value is
        /// unchanged. The Set-based properties above notify only when the value really changes.
        /// </summary>
        public decimal? Balance
        {
            get { return _balance; }
            set
            {
                _balance = value;
                RaisePropertyChanged(() => Balance);
            }
        }

        private string _joinerLeaver;
        /// <summary>
        /// Like Balance, this property notifies on every assignment. No method in this class reads
        /// or writes it.
        /// </summary>
        public string JoinerLeaver
        {
            get { return _joinerLeaver; }
            set
            {
                _joinerLeaver = value;
                RaisePropertyChanged(() => JoinerLeaver);
            }
        }

        private string _joinerLeaverDescription;
        /// <summary>
        /// This description notifies on every set, in the same way as JoinerLeaver. It is never
        /// assigned inside this class.
        /// </summary>
        public string JoinerLeaverDescription
        {
            get { return _joinerLeaverDescription; }
            set
            {
                _joinerLeaverDescription = value;
                RaisePropertyChanged(() => JoinerLeaverDescription);
            }
        }

        private decimal? _finalBalance;
        /// <summary>
        /// The balance with the rollover and accumulated amounts added, as the crew summary works it out.
        /// </summary>
        public decimal? FinalBalance
        {
            get { return _finalBalance; }
            // FinalBalance uses Set, so it notifies only when the value changes, unlike Balance.
            set { Set(() => FinalBalance, ref _finalBalance, value); }
        }
    }
}
