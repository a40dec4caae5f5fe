/*
 * Wraps one crew service status record for editing and passes each property through to the entity.
 * Construction captures the loaded From and To dates and registers the validation rules.
 * SetPayrollPeriod later attaches pay period details and, for a permanent employee with a paid-up
 * date, fetches an edit permission. The From and To date setters then call the owner's callback
 * and revert a date that would fall inside the already-paid period when that permission is
 * missing. They also raise a change for the other date, whose rule compares the two. Cleanup drops
 * the owner's callbacks and the period details.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using System;
    using System.Linq.Expressions;
    using EvraTo.DataServices.Shared.Contracts.Crew;
    using EvraTo.DataServices.Shared.Enumerations.Crew;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.Model.GrossPayroll;

    using EvraTo.Framework.Common.Module.ViewModelBase.GrossPayroll;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Resource.Helpers;

    public partial class CrewStatusDetailViewModel : BaseEntityWrapper<CrewStatusDetail>
    {
        #region Private Member Variable

        /// <summary>
        /// When true, the date rules reject any From or To date that differs from the one captured
        /// at construction; only the constructor taking callbacks sets it.
        /// </summary>
        private bool _isLeaveLockApplicable;

        /// <summary>
        /// Starts as true so dates stay editable until SetPayrollPeriod replaces it with the
        /// permission result, which happens only for a permanent employee with a paid-up date.
        /// </summary>
        private bool _canEditPayrollLinkServiceRecord = true;

        /// <summary>
        /// Whether FromDate, as it stood when SetPayrollPeriod ran, was on or before the paid-up
        /// date; once true, every later From date change counts as inside the paid period.
        /// </summary>
        private bool _isSignOnDateInPaidUpToDateRange;

        /// <summary>
        /// The dates as loaded, captured once in OnInitialised and never updated. They are the
        /// baseline for both the payroll revert and the leave-lock rules, and the value a refused
        /// date is set back to.
        /// </summary>
        private DateTime? _previousFromDate;

        private DateTime? _previousToDate;

        private bool _isStatusOverlap;

        private bool _isFutureOnshoreRecord;

        /// <summary>
        /// Latest allowed From date for a standby record that is not on board; it stays today
        /// unless the constructor is given a positive number of extension days.
        /// </summary>
        private DateTime _serviceExtensionDate = DateTime.Now.Date;
        private bool _canEditServiceRecord = true;

        private PayPeriodDetailsViewModel _periodDetails;

        /// <summary>
        /// Owner callback run at the start of each real From or To date change; may be null and is
        /// cleared by Cleanup.
        /// </summary>
        private Action _setStatusOverlapFlag;

        /// <summary>
        /// Owner callback run on each real StatusId change; may be null and is cleared by Cleanup.
        /// </summary>
        private Action _onStatusChanged;
        private bool _isOneDayOverlapPresent;

        #endregion Private Member Variable

        #region Constructors

        /// <summary>
        /// OnInitialised runs here after the base has taken the entity, so the captured dates and
        /// the rules see the loaded values.
        /// </summary>
        public CrewStatusDetailViewModel(CrewStatusDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            this.OnInitialised();
        }

        public CrewStatusDetailViewModel(CrewStatusDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Builds the wrapper around a newly created entity and then runs the same initialisation.
        /// </summary>
        public CrewStatusDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new CrewStatusDetail(), context, true, isStartMarkingDirty, true)
        {
            this.OnInitialised();
        }

        /// <summary>
        /// Constructor for Xaml
        /// </summary>
        public CrewStatusDetailViewModel()
        {
        }
        /// <summary>
        /// Must run once per instance after the entity is set; the parameterless constructor skips
        /// it, leaving no validation rules and no captured dates. A record that is not standby and
        /// starts after today is flagged as a future onshore record, e.g. an on-leave record with a
        /// From date of tomorrow.
        /// </summary>
        private void OnInitialised()
        {
            _previousFromDate = this.FromDate;
            _previousToDate = this.ToDate;
         
            this.CreateValidationRules();

            if (this.SetActiveStatus != CrewServiceActiveStatus.Standby && this.FromDate.HasValue && this.FromDate.Value.Date > DateTime.Today.Date)
            {
                this.IsFutureOnshoreRecord = true;
            }
        }

        private void OnStatusIdChanged()
        {
            // Null when the instance was built without callbacks or after Cleanup, so the check is
            // needed.
            if (this._onStatusChanged != null)
            {
                this._onStatusChanged();
            }
        }

        private void OnFromDateChanged()
        {
            // The owner's callback runs before the payroll check and before any revert, so it also
            // sees a date that is about to be refused.
            if (this._setStatusOverlapFlag != null)
            {
                this._setStatusOverlapFlag();
            }
            // True when the loaded From date was already inside the paid period, or when the new
            // From date is on or before the paid-up date. Example: paid up to 31 Jan with a loaded
            // date of 10 Jan, every change counts; with a loaded date of 10 Feb, a new date of 20
            // Jan counts and 15 Feb does not.
            bool isDateInPeriodRange = this._isSignOnDateInPaidUpToDateRange || (!this._isSignOnDateInPaidUpToDateRange && this._periodDetails != null && this.CheckDateinRange(this._periodDetails.PaidUptoDate, this.FromDate));

            // A change is refused only for a standby or on-leave record of a permanent employee,
            // without the edit permission, when the date really differs from the loaded one.
            if (!this._canEditPayrollLinkServiceRecord && (this.SetActiveStatus == CrewServiceActiveStatus.Standby || this.SetActiveStatus == CrewServiceActiveStatus.Onleave) && !this._previousFromDate.Equals(this.FromDate) && this._periodDetails != null && this._periodDetails.IsPermanentEmployee && isDateInPeriodRange)
            {
                this.ShowValidationConfirmation(string.Format(
                    "The Service record has already been processed and paid until {0}.\nYou cannot change the \"{1}\" for this record.", this._periodDetails.PaidUptoDate.Value.ToString(Constants.ApplicationDateFormat), "From Date"));

                // Setting back the loaded date re-enters the setter and this method, but the inner
                // call finds the dates equal to the loaded ones and does not refuse again.
                this.FromDate = this._previousFromDate;
            }
            // Raises a change for To date because both date rules compare the two dates.
            this.RaisePropertyChanged(() => this.ToDate);
        }

        private void OnToDateChanged()
        {
            if (this._setStatusOverlapFlag != null)
            {
                this._setStatusOverlapFlag();
            }
            // Unlike the From date there is no flag for the loaded value, so only the new To date
            // is compared with the paid-up date.
            bool isDateInPeriodRange = this._periodDetails != null && this.CheckDateinRange(this._periodDetails.PaidUptoDate, this.ToDate);

            // Only a To date on or before the paid-up date is refused under the other conditions.
            if (!this._canEditPayrollLinkServiceRecord && (this.SetActiveStatus == CrewServiceActiveStatus.Standby || this.SetActiveStatus == CrewServiceActiveStatus.Onleave) && !this._previousToDate.Equals(this.ToDate) && this._periodDetails != null && this._periodDetails.IsPermanentEmployee && isDateInPeriodRange)
            {
                this.ShowValidationConfirmation(string.Format(
                    "This service record has already been processed and paid until {0}.\nYou cannot change \"{1}\" to be less than this date.", this._periodDetails.PaidUptoDate.Value.ToString(Constants.ApplicationDateFormat), "To Date"));

                // Same revert as for the From date; the re-entered setter sees the loaded value
                // and lets it through.
                this.ToDate = this._previousToDate;
            }

            // Counterpart of the To date notification raised when the From date changes.
            this.RaisePropertyChanged(() => this.FromDate);
        }

        /// <summary>
        /// True with pay period details that carry a non-blank PayId, or when the record is on
        /// board; SetPayrollPeriod raises a change for it.
        /// </summary>
        public bool IsVCallOutEnable
        {
            get
            {
                return (this.PeriodDetails != null && !string.IsNullOrWhiteSpace(this._periodDetails.PayId)) || this.IsStatusOnBoard;
            }
        }

        /// <summary>
        /// Needs both conditions used by IsVCallOutEnable rather than either one.
        /// </summary>
        public bool IsSeperaterVisible
        {
            get
            {
                return this.PeriodDetails != null && !string.IsNullOrWhiteSpace(this._periodDetails.PayId) && this.IsStatusOnBoard;
            }
        }

        /// <summary>
        /// Chains through the two-argument constructor, so OnInitialised and the rules exist before
        /// these fields are set; the rules read the fields only when run, so they still see them.
        /// Example: serviceExtDays of 3 makes the limit today plus three days, while null, 0 or -2
        /// keep it at today.
        /// </summary>
        public CrewStatusDetailViewModel(
            CrewStatusDetail entity, 
            INavigationContext context, 
            Action setStatusOverlapFlag, 
            Action onStatusChanged,
            bool isLeaveLockApplicable,
            int? serviceExtDays)
            : this(entity, context)
        {
            this._setStatusOverlapFlag = setStatusOverlapFlag;
            this._onStatusChanged = onStatusChanged;
            this._isLeaveLockApplicable = isLeaveLockApplicable;
            this._serviceExtensionDate = (serviceExtDays == null || serviceExtDays.Value <= 0) ? DateTime.Now.Date : DateTime.Now.Date.AddDays(serviceExtDays.Value);
        }

        #endregion Constructors

        #region Public Methods

        /// <summary>
        /// Call after construction and whenever the pay period changes. A null argument clears the
        /// details but leaves the permission and paid-range flags as they were.
        /// </summary>
        public void SetPayrollPeriod(PayPeriodDetails periodDetails)
        {
            this.PeriodDetails = periodDetails != null ? new PayPeriodDetailsViewModel(periodDetails, this.NavigationContext, false) : null;

            if (this._periodDetails != null && this._periodDetails.IsPermanentEmployee && this._periodDetails.PaidUptoDate.HasValue)
            {
                // Fetches the permission for a fixed Crew security key; without it, the date
                // change handlers set back dates that fall inside the paid period.
                this._canEditPayrollLinkServiceRecord = this.VMService.ModuleService.GetSecurityKey("Crew", "5891A319-3B07-4DB9-89D6-963AE2DF1B0B").Permission;

                // Uses the From date at this moment, which is the loaded one unless it has already
                // been edited.
                this._isSignOnDateInPaidUpToDateRange = this.CheckDateinRange(this._periodDetails.PaidUptoDate, this.FromDate);
            }

            // Both properties depend on PeriodDetails, so they are raised again here.
            this.RaisePropertyChanged(() => this.IsVCallOutEnable);
            this.RaisePropertyChanged(() => this.IsSeperaterVisible);
        }

        /// <summary>
        /// Shows a single-button alert through the dialog service; no result from it is used.
        /// </summary>
        private void ShowValidationConfirmation(string message)
        {
            DialogParameters dialogParameters = new DialogParameters
            {
                Content = message,
                OkButtonContent = "OK",
                Header = "Alert"
            };

            this.VMService.DialogService.Alert(dialogParameters);
        }

        /// <summary>
        /// True only when both dates exist and the selected one is on or before the paid-up date;
        /// the time of day is compared too. Example: paid up to 31 Jan, then 31 Jan gives true, 1
        /// Feb gives false, and a missing date gives false.
        /// </summary>
        private bool CheckDateinRange(DateTime? paidUptoDate, DateTime? selectedDate)
        {
            if (!paidUptoDate.HasValue || !selectedDate.HasValue)
            {
                return false;
            }

            return selectedDate.Value <= paidUptoDate.Value;
        }

        /// <summary>
        /// Each rule returns the first failing message, or an empty string when valid; checks run
        /// in order, so only the first failure is reported.
        /// </summary>
        private void CreateValidationRules()
        {
            this.AddPropertyValidation(() => this.StatusId, () =>
             {
                 if (string.IsNullOrWhiteSpace(this.StatusId))
                 {
                     return "Status cannot be blank";
                 }

                 return string.Empty;
             });
            this.AddPropertyValidation(() => this.FromDate, () =>
            {
                if (!this.FromDate.HasValue)
                {
                    return "From date cannot be blank";
                }
                else if (this.IsStatusOverlap && !this.IsOneDayOverlapPresent)
                {
                    return "Date overlaps";
                }
                else if (this.FromDate.Value.Date > this._serviceExtensionDate && !IsStatusOnBoard && this.SetActiveStatus == CrewServiceActiveStatus.Standby)
                {
                    return this._serviceExtensionDate == DateTime.Today
                        ? "From date should be less than or equal to todays date." : $"Start date should be less than or equal to {this._serviceExtensionDate.ToString(Constants.ApplicationDateFormat)}.";
                }

                else if (this.FromDate.HasValue && this.ToDate.HasValue && this.FromDate.Value.Date > this.ToDate.Value.Date)
                {
                    return "From date should be less than or equal to To date";
                }
                else if (_isLeaveLockApplicable && !object.Equals(_previousFromDate, FromDate))
                {
                    return "Update operation can't be performed with updated date of active service as the crew is active in the leave management.";
                }

                return string.Empty;
            });

            // Same order as the From date rule, without the extension-date check.
            this.AddPropertyValidation(() => this.ToDate, () =>
             {
                 if (!this.ToDate.HasValue)
                 {
                     return "To date cannot be blank";
                 }
                 else if (this.IsStatusOverlap && !this.IsOneDayOverlapPresent)
                 {
                     return "Date overlaps";
                 }
                 else if (this.FromDate.HasValue && this.ToDate.HasValue && this.FromDate.Value.Date > this.ToDate.Value.Date)
                 {
                     return "To date should be greater than or equal to From date";
                 }
                 else if (_isLeaveLockApplicable && !object.Equals(_previousToDate, ToDate))
                 {
                     return "Update operation can't be performed with updated date of active service as the crew is active in the leave management.";
                 }

                 return string.Empty;
             });
        }

        /// <summary>
        /// Drops the owner's callbacks so this instance no longer calls into the owner, cleans up
        /// and releases the period details, then lets the base clean up.
        /// </summary>
        public override void Cleanup()
        {
            this._setStatusOverlapFlag = null;
            this._onStatusChanged = null;

            if (this._periodDetails != null)
            {
                this._periodDetails.Cleanup();
                this._periodDetails = null;
            }

            base.Cleanup();
        }

        #endregion Public Methods

        #region Public Properties

        /// <summary>
        /// Every entity-backed property uses this pattern: the getter returns null or a default
        /// without an entity and the setter then does nothing. Otherwise the setter writes the
        /// value and calls AddConditionalIsDirty only when it differs, and raises the change
        /// notification even when it does not.
        /// </summary>
        public string CrewServiceDetailId
        {
            get
            {
                return this.Entity != null ? this.Entity.CrewServiceDetailId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CrewServiceDetailId, value))
                    {
                        this.Entity.CrewServiceDetailId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CrewServiceDetailId);
                }
            }
        }

        public string CrewId
        {
            get
            {
                return this.Entity != null ? this.Entity.CrewId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CrewId, value))
                    {
                        this.Entity.CrewId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CrewId);
                }
            }
        }

        public string PayId
        {
            get
            {
                return this.Entity != null ? this.Entity.PayId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PayId, value))
                    {
                        this.Entity.PayId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PayId);
                }
            }
        }

        public string RankId
        {
            get
            {
                return this.Entity != null ? this.Entity.RankId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RankId, value))
                    {
                        this.Entity.RankId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.RankId);
                }
            }
        }

        /// <summary>
        /// A real change also calls the owner's status callback, after the dirty mark.
        /// </summary>
        public string StatusId
        {
            get
            {
                return this.Entity != null ? this.Entity.StatusId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.StatusId, value))
                    {
                        this.Entity.StatusId = value;
                        this.AddConditionalIsDirty();
                        this.OnStatusIdChanged();
                    }
                    this.RaisePropertyChanged(() => this.StatusId);
                }
            }
        }

        /// <summary>
        /// A real change runs OnFromDateChanged, which may set the value back; the closing
        /// notification then reports whatever value is left.
        /// </summary>
        public DateTime? FromDate
        {
            get
            {
                return this.Entity != null ? this.Entity.FromDate : default(DateTime?);
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.FromDate, value))
                    {
                        this.Entity.FromDate = value;
                        this.AddConditionalIsDirty();
                        this.OnFromDateChanged();
                    }
                    this.RaisePropertyChanged(() => this.FromDate);
                }
            }
        }

        /// <summary>
        /// A real change runs OnToDateChanged, which may set the value back before the closing
        /// notification.
        /// </summary>
        public DateTime? ToDate
        {
            get
            {
                return this.Entity != null ? this.Entity.ToDate : default(DateTime?);
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ToDate, value))
                    {
                        this.Entity.ToDate = value;
                        this.AddConditionalIsDirty();
                        this.OnToDateChanged();
                    }
                    this.RaisePropertyChanged(() => this.ToDate);
                }
            }
        }

        public bool IsStatusOnBoard
        {
            get
            {
                return this.Entity != null ? this.Entity.IsStatusOnBoard : false;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsStatusOnBoard, value))
                    {
                        this.Entity.IsStatusOnBoard = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsStatusOnBoard);
                }
            }
        }

        public string VesselName
        {
            get
            {
                return this.Entity != null ? this.Entity.VesselName : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesselName, value))
                    {
                        this.Entity.VesselName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VesselName);
                }
            }
        }

        public string StatusDescription
        {
            get
            {
                return this.Entity != null ? this.Entity.StatusDescription : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.StatusDescription, value))
                    {
                        this.Entity.StatusDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.StatusDescription);
                }
            }
        }

        public bool IsCurrentStatus
        {
            get
            {
                return this.Entity != null ? this.Entity.IsCurrentStatus : false;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsCurrentStatus, value))
                    {
                        this.Entity.IsCurrentStatus = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsCurrentStatus);
                }
            }
        }

        /// <summary>
        /// Standby and on-leave drive the payroll revert, standby alone drives the extension-date
        /// rule, and anything but standby drives the future onshore flag; this setter runs no date
        /// check itself.
        /// </summary>
        public CrewServiceActiveStatus SetActiveStatus
        {
            get
            {
                return this.Entity != null ? this.Entity.SetActiveStatus : default(CrewServiceActiveStatus);
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SetActiveStatus, value))
                    {
                        this.Entity.SetActiveStatus = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.SetActiveStatus);
                }
            }
        }

        public string SetExternalRecordId
        {
            get
            {
                return this.Entity != null ? this.Entity.SetExternalRecordId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SetExternalRecordId, value))
                    {
                        this.Entity.SetExternalRecordId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.SetExternalRecordId);
                }
            }
        }

        /// <summary>
        /// View state kept outside the entity: no dirty mark, and a change is raised every time,
        /// even for the same value. Both date rules read it.
        /// </summary>
        public bool IsOneDayOverlapPresent
        {
            get
            {
                return _isOneDayOverlapPresent;
            }
            set
            {
                _isOneDayOverlapPresent = value;
                RaisePropertyChanged(() => IsOneDayOverlapPresent);
            }
        }

        #endregion Public Properties

        /// <summary>
        /// Both date rules read it; like the flag above, it is not stored in the entity.
        /// </summary>
        public bool IsStatusOverlap
        {
            get { return _isStatusOverlap; }
            set
            {
                _isStatusOverlap = value;
                RaisePropertyChanged(() => IsStatusOverlap);
            }
        }

        /// <summary>
        /// Set only by OnInitialised at construction; it is not recomputed when the dates or status
        /// change later.
        /// </summary>
        public bool IsFutureOnshoreRecord
        {
            get { return _isFutureOnshoreRecord; }
            set
            {
                _isFutureOnshoreRecord = value;
                RaisePropertyChanged(() => IsFutureOnshoreRecord);
            }
        }

        /// <summary>
        /// SetPayrollPeriod goes through this setter and also refreshes the permission, the
        /// paid-range flag and the dependent properties.
        /// </summary>
        public PayPeriodDetailsViewModel PeriodDetails
        {
            get { return _periodDetails; }
            set
            {
                _periodDetails = value;
                RaisePropertyChanged(() => PeriodDetails);
            }
        }
    }
}
