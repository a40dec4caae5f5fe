/*
 * Wraps a payroll extra-crew summary response so a bound view can read and edit it, and loads that
 * crew row's audit-log warnings on demand. Nearly every property forwards to the wrapped Entity. A
 * setter writes only when an entity exists, marks the wrapper dirty only when the value really
 * changes, and raises change notification even when the value is unchanged. Both constructors
 * finish by computing a display name and announcing IsValidationError. CrewLogsCommand starts
 * GetCrewLogsAsync, which queries the gross-payroll service by PecId and payment status and
 * publishes the results as WarningList. Cleanup empties and drops that list and the command before
 * the base class cleans up.
 */
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common.Model.GrossPayroll;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Model;
using System.Threading.Tasks;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class PayrollExtraCrewSummaryResponseViewModel : BaseEntityWrapper<PayrollExtraCrewSummaryResponse>
    {
        #region Variables
        int _serialNumber;
        string _statusDescription;
        KPI _statusColour;
        string _statusShortCode;
        /// <summary>
        /// Backing store for CrewFullName. It is filled once by OnInitialised, so later writes to
        /// FirstName, MiddleName or LastName do not change it.
        /// </summary>
        string _crewFullName;
        /// <summary>
        /// Stays null until a log fetch returns at least one entry, and goes back to null in
        /// Cleanup. Bindings should allow for a null list.
        /// </summary>
        List<PayrollAuditLogResponseViewModel> _warningList;
        /// <summary>
        /// Created on first read of CrewLogsCommand and dropped in Cleanup. A read after Cleanup
        /// builds a new command.
        /// </summary>
        private RelayCommand _crewLogsCommand;
        #endregion

        #region Public Properties
        /// <summary>
        /// Shows the pattern every entity-backed property here follows. The getter yields null when
        /// there is no entity. The setter silently ignores the write when Entity is null.
        /// Object.Equals treats two nulls as equal, so clearing an already null value does not mark
        /// the wrapper dirty, yet the notification still fires.
        /// </summary>
        public string CrewId
        {
            get
            {
                return base.Entity == null ? null : base.Entity.CrewId; 
            }
            set
            {
                if (base.Entity != null)
                {
                    if (!Object.Equals(base.Entity.CrewId, value))
                    {
                        base.Entity.CrewId = value;

                        AddConditionalIsDirty(); // If the property has IsRequired validator(s) also 

                    }
                    RaisePropertyChanged(() => CrewId);
                }
            }
        }
        /// <summary>
        /// The nullable DateTime is boxed for Object.Equals, which compares the values. Assigning
        /// the same date again therefore leaves the dirty state alone.
        /// </summary>
        public DateTime? DOB
        {
            get
            {
                return base.Entity == null ? null : base.Entity.DOB;
            }
            set
            {
                if (base.Entity != null)
                {
                    if (!Object.Equals(base.Entity.DOB, value))
                    {
                        base.Entity.DOB = value;

                        AddConditionalIsDirty(); // If the property has IsRequired validator(s) also 

                    }
                    RaisePropertyChanged(() => DOB);
                }
            }
        }
        /// <summary>
        /// Key for the audit-log lookup. When it is null, empty or whitespace, running
        /// CrewLogsCommand sends no request and WarningList stays as it was.
        /// </summary>
        public string PecId
        {
            get
            {
                return base.Entity == null ? null : base.Entity.PecId; 
            }
            set
            {
                if (base.Entity != null)
                {
                    if (!Object.Equals(base.Entity.PecId, value))
                    {
                        base.Entity.PecId = value;

                        AddConditionalIsDirty(); // If the property has IsRequired validator(s) also 

                    }
                    RaisePropertyChanged(() => PecId);
                }
            }
        }
        /// <summary>
        /// Used together with MiddleName and LastName to build CrewFullName, but only at
        /// construction.
        /// </summary>
        public string FirstName
        {
            get
            {
                return base.Entity == null ? null : base.Entity.FirstName; 
            }
            set
            {
                if (base.Entity != null)
                {
                    if (!Object.Equals(base.Entity.FirstName, value))
                    {
                        base.Entity.FirstName = value;

                        AddConditionalIsDirty(); // If the property has IsRequired validator(s) also 

                    }
                    RaisePropertyChanged(() => FirstName);
                }
            }
        }
        public string MiddleName
        {
            get
            {
                return base.Entity == null ? null : base.Entity.MiddleName; 
            }
            set
            {
                if (base.Entity != null)
                {
                    if (!Object.Equals(base.Entity.MiddleName, value))
                    {
                        base.Entity.MiddleName = value;

                        AddConditionalIsDirty(); // If the property has IsRequired validator(s) also 

                    }
                    RaisePropertyChanged(() => MiddleName);
                }
            }
        }
        public string LastName
        {
            get
            {
                return base.Entity == null ? null : base.Entity.LastName; 
            }
            set
            {
                if (base.Entity != null)
                {
                    if (!Object.Equals(base.Entity.LastName, value))
                    {
                        base.Entity.LastName = value;

                        AddConditionalIsDirty(); // If the property has IsRequired validator(s) also 

                    }
                    RaisePropertyChanged(() => LastName);
                }
            }
        }
        public string RankId
        {
            get
            {
                return base.Entity == null ? null : base.Entity.RankId; 
            }
            set
            {
                if (base.Entity != null)
                {
                    if (!Object.Equals(base.Entity.RankId, value))
                    {
                        base.Entity.RankId = value;

                        AddConditionalIsDirty(); // If the property has IsRequired validator(s) also 

                    }
                    RaisePropertyChanged(() => RankId);
                }
            }
        }
        public string RankDescription
        {
            get
            {
                return base.Entity == null ? null : base.Entity.RankDescription; 
            }
            set
            {
                if (base.Entity != null)
                {
                    if (!Object.Equals(base.Entity.RankDescription, value))
                    {
                        base.Entity.RankDescription = value;

                        AddConditionalIsDirty(); // If the property has IsRequired validator(s) also 

                    }
                    RaisePropertyChanged(() => RankDescription);
                }
            }
        }
        public string RankShortCode
        {
            get
            {
                return base.Entity == null ? null : base.Entity.RankShortCode; 
            }
            set
            {
                if (base.Entity != null)
                {
                    if (!Object.Equals(base.Entity.RankShortCode, value))
                    {
                        base.Entity.RankShortCode = value;

                        AddConditionalIsDirty(); // If the property has IsRequired validator(s) also 

                    }
                    RaisePropertyChanged(() => RankShortCode);
                }
            }
        }
        /// <summary>
        /// Boxed int? values are compared by value. Writing 3 over 3, or null over null, raises the
        /// notification without a dirty mark.
        /// </summary>
        public int? RankSequenceNumber
        {
            get
            {
                return base.Entity == null ? null : base.Entity.RankSequenceNumber;
            }
            set
            {
                if (base.Entity != null)
                {
                    if (!Object.Equals(base.Entity.RankSequenceNumber, value))
                    {
                        base.Entity.RankSequenceNumber = value;

                        AddConditionalIsDirty(); // If the property has IsRequired validator(s) also 

                    }
                    RaisePropertyChanged(() => RankSequenceNumber);
                }
            }
        }
        public string RankCategory
        {
            get
            {
                return base.Entity == null ? null : base.Entity.RankCategory; 
            }
            set
            {
                if (base.Entity != null)
                {
                    if (!Object.Equals(base.Entity.RankCategory, value))
                    {
                        base.Entity.RankCategory = value;

                        AddConditionalIsDirty(); // If the property has IsRequired validator(s) also 

                    }
                    RaisePropertyChanged(() => RankCategory);
                }
            }
        }
        public string DepId
        {
            get
            {
                return base.Entity == null ? null : base.Entity.DepId; 
            }
            set
            {
                if (base.Entity != null)
                {
                    if (!Object.Equals(base.Entity.DepId, value))
                    {
                        base.Entity.DepId = value;

                        AddConditionalIsDirty(); // If the property has IsRequired validator(s) also 

                    }
                    RaisePropertyChanged(() => DepId);
                }
            }
        }
        public string DepartmentName
        {
            get
            {
                return base.Entity == null ? null : base.Entity.DepartmentName; 
            }
            set
            {
                if (base.Entity != null)
                {
                    if (!Object.Equals(base.Entity.DepartmentName, value))
                    {
                        base.Entity.DepartmentName = value;

                        AddConditionalIsDirty(); // If the property has IsRequired validator(s) also 

                    }
                    RaisePropertyChanged(() => DepartmentName);
                }
            }
        }
        public string DepartmentShortCode
        {
            get
            {
                return base.Entity == null ? null : base.Entity.DepartmentShortCode; 
            }
            set
            {
                if (base.Entity != null)
                {
                    if (!Object.Equals(base.Entity.DepartmentShortCode, value))
                    {
                        base.Entity.DepartmentShortCode = value;

                        AddConditionalIsDirty(); // If the property has IsRequired validator(s) also 

                    }
                    RaisePropertyChanged(() => DepartmentShortCode);
                }
            }
        }
        public string NatId
        {
            get
            {
                return base.Entity == null ? null : base.Entity.NatId; 
            }
            set
            {
                if (base.Entity != null)
                {
                    if (!Object.Equals(base.Entity.NatId, value))
                    {
                        base.Entity.NatId = value;

                        AddConditionalIsDirty(); // If the property has IsRequired validator(s) also 

                    }
                    RaisePropertyChanged(() => NatId);
                }
            }
        }
        /// <summary>
        /// Same forwarding pattern as the other nullable counts. A missing entity reads as null,
        /// not 0.
        /// </summary>
        public int? CountDays
        {
            get
            {
                return base.Entity == null ? null : base.Entity.CountDays;
            }
            set
            {
                if (base.Entity != null)
                {
                    if (!Object.Equals(base.Entity.CountDays, value))
                    {
                        base.Entity.CountDays = value;

                        AddConditionalIsDirty(); // If the property has IsRequired validator(s) also 

                    }
                    RaisePropertyChanged(() => CountDays);
                }
            }
        }
        /// <summary>
        /// Drives IsValidationError and the Status sent with the audit-log request. This setter
        /// raises a change only for PaymentStatusId itself, so a bound IsValidationError is not
        /// refreshed when the status is changed here.
        /// </summary>
        public string PaymentStatusId
        {
            get
            {
                return base.Entity == null ? null : base.Entity.PaymentStatusId; 
            }
            set
            {
                if (base.Entity != null)
                {
                    if (!Object.Equals(base.Entity.PaymentStatusId, value))
                    {
                        base.Entity.PaymentStatusId = value;

                        AddConditionalIsDirty(); // If the property has IsRequired validator(s) also 

                    }
                    RaisePropertyChanged(() => PaymentStatusId);
                }
            }
        }
        /// <summary>
        /// Boxed decimals are compared by numeric value, so writing 1.00m over a stored 1.0m counts
        /// as no change and does not mark the wrapper dirty.
        /// </summary>
        public decimal? Earnings
        {
            get
            {
                return base.Entity == null ? null : base.Entity.Earnings;
            }
            set
            {
                if (base.Entity != null)
                {
                    if (!Object.Equals(base.Entity.Earnings, value))
                    {
                        base.Entity.Earnings = value;

                        AddConditionalIsDirty(); // If the property has IsRequired validator(s) also 

                    }
                    RaisePropertyChanged(() => Earnings);
                }
            }
        }
        public decimal? Deduction
        {
            get
            {
                return base.Entity == null ? null : base.Entity.Deduction;
            }
            set
            {
                if (base.Entity != null)
                {
                    if (!Object.Equals(base.Entity.Deduction, value))
                    {
                        base.Entity.Deduction = value;

                        AddConditionalIsDirty(); // If the property has IsRequired validator(s) also 

                    }
                    RaisePropertyChanged(() => Deduction);
                }
            }
        }
        public decimal? Expenses
        {
            get
            {
                return base.Entity == null ? null : base.Entity.Expenses;
            }
            set
            {
                if (base.Entity != null)
                {
                    if (!Object.Equals(base.Entity.Expenses, value))
                    {
                        base.Entity.Expenses = value;

                        AddConditionalIsDirty(); // If the property has IsRequired validator(s) also 

                    }
                    RaisePropertyChanged(() => Expenses);
                }
            }
        }
        public decimal? Contribution
        {
            get
            {
                return base.Entity == null ? null : base.Entity.Contribution;
            }
            set
            {
                if (base.Entity != null)
                {
                    if (!Object.Equals(base.Entity.Contribution, value))
                    {
                        base.Entity.Contribution = value;

                        AddConditionalIsDirty(); // If the property has IsRequired validator(s) also 

                    }
                    RaisePropertyChanged(() => Contribution);
                }
            }
        }
        public decimal? PreviousBalance
        {
            get
            {
                return base.Entity == null ? null : base.Entity.PreviousBalance;
            }
            set
            {
                if (base.Entity != null)
                {
                    if (!Object.Equals(base.Entity.PreviousBalance, value))
                    {
                        base.Entity.PreviousBalance = value;

                        AddConditionalIsDirty(); // If the property has IsRequired validator(s) also 

                    }
                    RaisePropertyChanged(() => PreviousBalance);
                }
            }
        }
        public decimal? FinalBalance
        {
            get
            {
                return base.Entity == null ? null : base.Entity.FinalBalance;
            }
            set
            {
                if (base.Entity != null)
                {
                    if (!Object.Equals(base.Entity.FinalBalance, value))
                    {
                        base.Entity.FinalBalance = value;

                        AddConditionalIsDirty(); // If the property has IsRequired validator(s) also 

                    }
                    RaisePropertyChanged(() => FinalBalance);
                }
            }
        }
        /// <summary>
        /// Day counts here are decimals, so fractional days such as 0.5 are kept as given.
        /// </summary>
        public decimal? OnboardDays
        {
            get
            {
                return base.Entity == null ? null : base.Entity.OnboardDays;
            }
            set
            {
                if (base.Entity != null)
                {
                    if (!Object.Equals(base.Entity.OnboardDays, value))
                    {
                        base.Entity.OnboardDays = value;

                        AddConditionalIsDirty(); // If the property has IsRequired validator(s) also 

                    }
                    RaisePropertyChanged(() => OnboardDays);
                }
            }
        }
        public decimal? TravelDays
        {
            get
            {
                return base.Entity == null ? null : base.Entity.TravelDays;
            }
            set
            {
                if (base.Entity != null)
                {
                    if (!Object.Equals(base.Entity.TravelDays, value))
                    {
                        base.Entity.TravelDays = value;

                        AddConditionalIsDirty(); // If the property has IsRequired validator(s) also 

                    }
                    RaisePropertyChanged(() => TravelDays);
                }
            }
        }
        public decimal? OvertimeHours
        {
            get
            {
                return base.Entity == null ? null : base.Entity.OvertimeHours;
            }
            set
            {
                if (base.Entity != null)
                {
                    if (!Object.Equals(base.Entity.OvertimeHours, value))
                    {
                        base.Entity.OvertimeHours = value;

                        AddConditionalIsDirty(); // If the property has IsRequired validator(s) also 

                    }
                    RaisePropertyChanged(() => OvertimeHours);
                }
            }
        }
        public string CrewEttId
        {
            get
            {
                return base.Entity == null ? null : base.Entity.CrewEttId; 
            }
            set
            {
                if (base.Entity != null)
                {
                    if (!Object.Equals(base.Entity.CrewEttId, value))
                    {
                        base.Entity.CrewEttId = value;

                        AddConditionalIsDirty(); // If the property has IsRequired validator(s) also 

                    }
                    RaisePropertyChanged(() => CrewEttId);
                }
            }
        }
        public string PayEttId
        {
            get
            {
                return base.Entity == null ? null : base.Entity.PayEttId; 
            }
            set
            {
                if (base.Entity != null)
                {
                    if (!Object.Equals(base.Entity.PayEttId, value))
                    {
                        base.Entity.PayEttId = value;

                        AddConditionalIsDirty(); // If the property has IsRequired validator(s) also 

                    }
                    RaisePropertyChanged(() => PayEttId);
                }
            }
        }
        /// <summary>
        /// The only non-nullable flag forwarded from the entity. When there is no entity the getter
        /// reports false, so the row reads as not excluded.
        /// </summary>
        public bool IsExcluded
        {
            get
            {
                return base.Entity == null ? false : base.Entity.IsExcluded; 
            }
            set
            {
                if (base.Entity != null)
                {
                    if (!Object.Equals(base.Entity.IsExcluded, value))
                    {
                        base.Entity.IsExcluded = value;

                        AddConditionalIsDirty(); // If the property has IsRequired validator(s) also 

                    }
                    RaisePropertyChanged(() => IsExcluded);
                }
            }
        }
        public string CrewPCN
        {
            get
            {
                return base.Entity == null ? null : base.Entity.CrewPCN; 
            }
            set
            {
                if (base.Entity != null)
                {
                    if (!Object.Equals(base.Entity.CrewPCN, value))
                    {
                        base.Entity.CrewPCN = value;

                        AddConditionalIsDirty(); // If the property has IsRequired validator(s) also 

                    }
                    RaisePropertyChanged(() => CrewPCN);
                }
            }
        }
        public string PPHId
        {
            get
            {
                return base.Entity == null ? null : base.Entity.PPHId; 
            }
            set
            {
                if (base.Entity != null)
                {
                    if (!Object.Equals(base.Entity.PPHId, value))
                    {
                        base.Entity.PPHId = value;

                        AddConditionalIsDirty(); // If the property has IsRequired validator(s) also 

                    }
                    RaisePropertyChanged(() => PPHId);
                }
            }
        }
        #endregion
        /// <summary>
        /// Wraps an existing entity. OnInitialised runs after the base constructor so that Entity
        /// is already set when the name is built.
        /// </summary>
        public PayrollExtraCrewSummaryResponseViewModel(PayrollExtraCrewSummaryResponse entity, INavigationContext context)
            : base(entity, context)
        {
            OnInitialised();
        }

        /// <summary>
        /// Class constructor
        /// </summary>
        public PayrollExtraCrewSummaryResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new PayrollExtraCrewSummaryResponse(), context, true, isStartMarkingDirty, true)
        {
            // Here the entity is a freshly created empty response, so all name parts are null and
            // CrewFullName comes out as an empty string.
            OnInitialised();
        }

        private void OnInitialised()
        {
            // Builds "Last, First Middle". For LastName "Doe", FirstName "Jane" and MiddleName "Q"
            // the result is "Doe, Jane Q". With MiddleName null it is "Doe, Jane " with a trailing
            // space. With both LastName and FirstName blank it is just the middle name, and a null
            // middle name then contributes nothing.
            this.CrewFullName = (!string.IsNullOrWhiteSpace(this.LastName) ? this.LastName + ", " : "") + (!string.IsNullOrWhiteSpace(this.FirstName) ? this.FirstName + " " + this.MiddleName : this.MiddleName);
            // IsValidationError is computed and has no setter, so this explicit notification is
            // what makes bindings read it once the entity is in place.
            RaisePropertyChanged(() => IsValidationError);
        }
        #region Public Properties
        /// <summary>
        /// True when the status key is exactly the key that EnumsHelper gives for
        /// PayrollStatus.Error. The string == operator is ordinal and case-sensitive. Nothing
        /// raises a change for this property except OnInitialised.
        /// </summary>
        public bool IsValidationError
        {
            get
            {
                return this.PaymentStatusId == EnumsHelper.GetKeyValue(PayrollStatus.Error);
            }
        }
        public RelayCommand CrewLogsCommand
        {
            get
            {
                // The ?? operator creates the command on first access and returns the same
                // instance afterwards. No CanExecute is supplied, so the command is always
                // enabled, and every execution starts another fetch.
                return _crewLogsCommand??(_crewLogsCommand = new RelayCommand(() => GetCrewLogs()));
            }
        }
        /// <summary>
        /// Fetches this row's audit-log entries and turns them into WarningList. The busy counter
        /// is raised for the whole call. Results are published only after the busy state has been
        /// released.
        /// </summary>
        private async Task GetCrewLogsAsync()
        {
            // Stays null when PecId is blank or the request is cancelled, and the null skips the
            // publish step below.
            List<PayrollAuditLogResponse> warningList = null;

            // Paired with RemoveIsBusy in the finally block, so the busy indicator is released
            // even when the call is cancelled or throws.
            AddIsBusy();
            try
            {
                // Without a PecId there is no source row to look up, so no request is made.
                if (!string.IsNullOrWhiteSpace(this.PecId))
                {
                    // SourceId and TableName identify the summary row in the audit log. For
                    // Status, the status key is mapped back to a PayrollStatus member name and
                    // parsed into the enum. When no member matches the key, Status is sent as
                    // null.
                    var request = new PayrollAuditLogByIdRequest()
                    {
                        SourceId = this.PecId,
                        TableName = EnumsHelper.GetKeyValue(AuditLogTableName.PayrollExtraCrewSummary),
                        Status = EnumsHelper.GetEnumItemFromKeyValue(typeof(PayrollStatus), this.PaymentStatusId) == null ? null : (PayrollStatus?)Enum.Parse(typeof(PayrollStatus), EnumsHelper.GetEnumItemFromKeyValue(typeof(PayrollStatus), this.PaymentStatusId))
                    };
                    // Awaited with the wrapper's current cancellation token. A cancellation
                    // surfaces as OperationCanceledException, which the empty catch absorbs,
                    // leaving warningList null.
                    warningList = await VMService.DataService.GrossPayrollServiceCoreAPI
                        .GetPayrollAuditLogById(request,
                                      GetCurrentCancellationToken());

                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                // Runs on success, on cancellation and on other exceptions, keeping each AddIsBusy
                // balanced by exactly one removal.
                RemoveIsBusy();
            }
            
            // An empty or missing result keeps whatever WarningList already held. Stale warnings
            // from an earlier fetch are therefore not cleared by a later empty one.
            if (warningList != null && warningList.Any())
            {
                // Each response is wrapped in its own view model that shares this navigation
                // context. A new list is assigned rather than the old one filled, because the
                // setter's notification is the only change signal a plain List gives bindings.
                this.WarningList = new List<PayrollAuditLogResponseViewModel>(warningList.Select(x => new PayrollAuditLogResponseViewModel(x, NavigationContext, false)));
            }

        }


        /// <summary>
        /// Releases what this wrapper holds before the base class cleans up.
        /// </summary>
        public override void Cleanup()
        {
            if (WarningList != null)
            {
                // Clear empties the list object itself, so any other holder of the same reference
                // also sees it empty. The null assignment then goes through the setter and raises
                // a change.
                WarningList.Clear();
                WarningList = null;
            }
            // Dropping the command lets a later read of CrewLogsCommand build a fresh one.
            _crewLogsCommand = null;

            // Called last, so the base class cleans up only after the fields here are released.
            base.Cleanup();
        }

        #endregion
        /// <summary>
        /// A plain stored value, unlike the entity-backed properties. It is not marked dirty, and
        /// every set raises a notification even when the value is the same.
        /// </summary>
        public string CrewFullName
        {
            get { return _crewFullName; }
            set
            {
                _crewFullName = value;
                RaisePropertyChanged(() => CrewFullName);
            }
        }

        /// <summary>
        /// Only replacing the whole list is announced. Adding or removing items in place sends no
        /// notification.
        /// </summary>
        public List<PayrollAuditLogResponseViewModel> WarningList
        {
            get { return _warningList; }
            set
            {
                _warningList = value;
                RaisePropertyChanged(() => WarningList);
            }
        }

        /// <summary>
        /// Synchronous entry point for the RelayCommand. The task is not awaited, so the command
        /// returns once the fetch reaches its first await, and WarningList is set later when the
        /// service replies.
        /// </summary>
        private void GetCrewLogs()
        {
            var task = GetCrewLogsAsync();
        }
        /// <summary>
        /// Follows the same entity-forwarding pattern, but the getter returns 0 instead of null
        /// when there is no entity. Equals here is the static object comparison, so writing the
        /// same number again only re-raises the notification.
        /// </summary>
        public int SerialNumber
        {
            get { return Entity == null ? default(int) : Entity.SerialNumber; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SerialNumber, value))
                    {
                        Entity.SerialNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SerialNumber);
                }
            }
        }
    }

}
