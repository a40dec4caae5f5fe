/*
 * Wraps one OBCrewEarningDeductionDetailsResponse entity as a bindable row of crew earnings and
 * deductions, with derived totals, leaver flags and input limits. Each entity-backed property
 * forwards to Entity, marks the wrapper dirty only when the value actually differs, and raises
 * change notification. Static state is shared by all instances: SetMaxStaticInputs must run before
 * an instance is constructed for its limits to reach it, while LoadStaticPayscale fills the
 * payscale cache that the change handlers read. Edits to OverTimeHrs, TravelDays or OnboardDays
 * copy the new value into each ColumnDetail item whose HeaderId matches the matching static
 * payscale. Overtime and travel-day edits also alert when the crew's payroll status is closed,
 * then revalidate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.OnboardCrewing;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.OnboardCrewing
{
    public class OBCrewEarningDeductionDetailsResponseViewModel : BaseEntityWrapper<OBCrewEarningDeductionDetailsResponse>
    {
        /// <summary>
        /// Shared by every instance and read only in OnInitialised, so a later SetMaxStaticInputs
        /// call does not change instances that already exist.
        /// </summary>
        private static int? _maxOtHrs;
        private static int? _maxTravelDays;
        /// <summary>
        /// Process-wide cache that stays null until LoadStaticPayscale succeeds; while it is null
        /// or empty, the change handlers skip the ColumnDetail update.
        /// </summary>
        private static List<PayScaleItemResponse> _staticPayscales;
        /// <summary>
        /// Per-instance list of payroll status keys treated as closed. It is filled in
        /// OnInitialised and checked by the overtime and travel-day handlers.
        /// </summary>
        private List<string> _payrollStatusIdsToValidate;
        private bool? _isPFColumnVisible;
        private decimal? _pfMax;
        private string _crewFullName;

        /// <summary>
        /// Per-instance copy of _maxOtHrs taken at construction; the overtime validator reads it
        /// through MaxOverTimeHours.
        /// </summary>
        public int? _maxOverTimeHours;
        /// <summary>
        /// Per-instance copy of _maxTravelDays taken at construction; the travel-day validator
        /// reads it through MaxStaticTravelDays.
        /// </summary>
        public int? _maxStaticTravelDays;
        private string _obAccountDetailsStatus;
        private KPI _obAccountDetailsStatusColor;
        private CrewPayrollVCAStatusResponse _crewStatus;

        public bool? IsPFColumnVisible
        {
            get { return _isPFColumnVisible; }
            set { Set(() => IsPFColumnVisible, ref _isPFColumnVisible, value); }
        }
        public decimal? PFMax
        {
            get { return _pfMax; }
            set { Set(() => PFMax, ref _pfMax, value); }
        }

        /// <summary>
        /// Nulls count as zero, so AdminLaundryAmount 100 with HoldCleaningAmount null gives 100.
        /// The amount setters raise change notification only for their own property, not for this
        /// one.
        /// </summary>
        public decimal TotalEarnings
        {
            get { return AdminLaundryAmount.GetValueOrDefault() + HoldCleaningAmount.GetValueOrDefault(); }
        }

        public decimal TotalDeduction
        {
            get
            {
                // Sums the five deduction amounts with null as zero: 50 + null + 20 + 10 + 0 gives
                // 80.
                return FixedAllotmentAmount.GetValueOrDefault() + ExtraAllotmentAmount.GetValueOrDefault() + SlopChestAmount.GetValueOrDefault()
                    + MailTelecomAmount.GetValueOrDefault() + CashAdvanceAmount.GetValueOrDefault();
            }
        }

        public decimal Balance
        {
            // Can be negative: earnings 150 against deductions 200 gives -50.
            get { return TotalEarnings - TotalDeduction; }
        }

        #region For other purposes (Do not map to Entity)

        public string CrewFullName
        {
            get { return _crewFullName; }
            set { Set(() => CrewFullName, ref _crewFullName, value); }
        }

        public bool IsOffsignerSubmitted
        {
            // True when any column detail has IsLeaver set to true; a null IsLeaver counts as
            // false. It evaluates the same expression as IsOffSigner.
            get { return Entity != null && Entity.ColumnDetail != null && Entity.ColumnDetail.Any(x => x.IsLeaver.GetValueOrDefault()); }
        }

        public bool IsSignOffDatePass
        {
            // Parsed as (SasId equals Submitted and ColumnDetail not null) ? (Count != 0 ? no item
            // has IsLeaver set : true) : false. When Entity is null, SasId is null and the
            // comparison fails first, so Entity.ColumnDetail is never read. For example, submitted
            // with an empty list gives true, while submitted with one item whose IsLeaver is false
            // gives false, because HasValue is true.
            get { return SasId == (int)OffsignerSubmissionStatus.Submitted && Entity.ColumnDetail != null ? Entity.ColumnDetail.Count != 0 ? Entity.ColumnDetail.All(x => !x.IsLeaver.HasValue) : true : false; }
        }

        public bool IsOffSigner
        {
            get { return Entity != null && Entity.ColumnDetail != null && Entity.ColumnDetail.Any(x => x.IsLeaver.GetValueOrDefault()); }
        }

        public int? MaxOverTimeHours
        {
            get { return _maxOverTimeHours; }
            set { Set(() => MaxOverTimeHours, ref _maxOverTimeHours, value); }
        }

        public int? MaxStaticTravelDays
        {
            get { return _maxStaticTravelDays; }
            set { Set(() => MaxStaticTravelDays, ref _maxStaticTravelDays, value); }
        }

        public string ObAccountDetailsStatus
        {
            get { return _obAccountDetailsStatus; }
            set { Set(() => ObAccountDetailsStatus, ref _obAccountDetailsStatus, value); }
        }

        public KPI ObAccountDetailsStatusColour
        {
            get { return _obAccountDetailsStatusColor; }
            set { Set(() => ObAccountDetailsStatusColour, ref _obAccountDetailsStatusColor, value); }
        }

        public CrewPayrollVCAStatusResponse CrewStatus
        {
            get { return _crewStatus; }
            set { Set(() => CrewStatus, ref _crewStatus, value); }
        }

        /// <summary>
        /// The three flags are computed and no setter raises them, so bindings see new values only
        /// after this is called once ColumnDetail or SasId has changed.
        /// </summary>
        public void RaisePropertyChanged()
        {
            RaisePropertyChanged(() => IsOffsignerSubmitted);
            RaisePropertyChanged(() => IsOffSigner);
            RaisePropertyChanged(() => IsSignOffDatePass);
        }
        #endregion

        /// <summary>
        /// Each rule returns an error message or string.Empty. A null limit skips the check and a
        /// null input counts as 0. With MaxStaticTravelDays 10, TravelDays 12.5 yields "Travel days
        /// cannot be greater than 10." The travel check uses MaxStaticTravelDays, not the entity's
        /// MaxTravelDays.
        /// </summary>
        private void AddValidationRules()
        {
            AddPropertyValidation(() => TravelDays, () =>
            {
                if (MaxStaticTravelDays != null && TravelDays.GetValueOrDefault() > MaxStaticTravelDays)
                {
                    return string.Format("Travel days cannot be greater than {0}.", MaxStaticTravelDays.ToString());
                }
                return string.Empty;
            });

            AddPropertyValidation(() => OverTimeHrs, () =>
            {
                if (MaxOverTimeHours != null && OverTimeHrs.GetValueOrDefault() > MaxOverTimeHours)
                {
                    return string.Format("Overtime hours cannot be greater than {0}.", MaxOverTimeHours.ToString());
                }
                return string.Empty;
            });
        }

        /// <summary>
        /// Fetches the payscales only while the cache is null. A cancelled fetch is swallowed and
        /// leaves the cache null, so a later call retries; any other exception propagates to the
        /// caller.
        /// </summary>
        public static async System.Threading.Tasks.Task LoadStaticPayScale(IViewModelService vmService, System.Threading.CancellationToken token)
        {
            if (_staticPayscales == null)
            {
                try
                {
                    _staticPayscales = await vmService.DataService.CrewingDataserviceAPI.GetStaticPayscales(token);
                }
                catch (OperationCanceledException) { }
            }
        }

        /// <summary>
        /// Only instances constructed after this call pick up the values, because OnInitialised
        /// copies them once.
        /// </summary>
        public static void SetMaxStaticInputs(int? maxOtHrs, int? maxTravelDays)
        {
            _maxOtHrs = maxOtHrs;
            _maxTravelDays = maxTravelDays;
        }

        #region Fields

        /// <summary>
        /// Every field property below follows the same pattern. With no Entity the getter returns
        /// the type default and the setter does nothing. Otherwise the setter compares with
        /// object.Equals, writes and calls AddConditionalIsDirty only on a real change, and raises
        /// notification even when the value is unchanged.
        /// </summary>
        public string CrewId
        {
            get { return this.Entity == null ? null : this.Entity.CrewId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CrewId, value))
                    {
                        this.Entity.CrewId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => CrewId);
                }
            }
        }

        public string FirstName
        {
            get { return this.Entity == null ? null : this.Entity.FirstName; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.FirstName, value))
                    {
                        this.Entity.FirstName = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => FirstName);
                }
            }
        }

        public string MiddleName
        {
            get { return this.Entity == null ? null : this.Entity.MiddleName; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.MiddleName, value))
                    {
                        this.Entity.MiddleName = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => MiddleName);
                }
            }
        }

        public string Surname
        {
            get { return this.Entity == null ? null : this.Entity.Surname; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Surname, value))
                    {
                        this.Entity.Surname = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => Surname);
                }
            }
        }

        public string RnkId
        {
            get { return this.Entity == null ? null : this.Entity.RnkId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RnkId, value))
                    {
                        this.Entity.RnkId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => RnkId);
                }
            }
        }

        public string RankShortCode
        {
            get { return this.Entity == null ? null : this.Entity.RankShortCode; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RankShortCode, value))
                    {
                        this.Entity.RankShortCode = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => RankShortCode);
                }
            }
        }

        public string RankDescription
        {
            get { return this.Entity == null ? null : this.Entity.RankDescription; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RankDescription, value))
                    {
                        this.Entity.RankDescription = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => RankDescription);
                }
            }
        }

        /// <summary>
        /// Returns 0 rather than null when Entity is missing, because the entity value is a
        /// non-nullable int.
        /// </summary>
        public int RankSequenceNumber
        {
            get { return this.Entity == null ? default(int) : this.Entity.RankSequenceNumber; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RankSequenceNumber, value))
                    {
                        this.Entity.RankSequenceNumber = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => RankSequenceNumber);
                }
            }
        }

        public string DepId
        {
            get { return this.Entity == null ? null : this.Entity.DepId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DepId, value))
                    {
                        this.Entity.DepId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => DepId);
                }
            }
        }

        public string DepartmentName
        {
            get { return this.Entity == null ? null : this.Entity.DepartmentName; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DepartmentName, value))
                    {
                        this.Entity.DepartmentName = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => DepartmentName);
                }
            }
        }

        public string DepartmentShortCode
        {
            get { return this.Entity == null ? null : this.Entity.DepartmentShortCode; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DepartmentShortCode, value))
                    {
                        this.Entity.DepartmentShortCode = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => DepartmentShortCode);
                }
            }
        }

        /// <summary>
        /// Counted as earnings by TotalEarnings together with HoldCleaningAmount.
        /// </summary>
        public decimal? AdminLaundryAmount
        {
            get { return this.Entity == null ? default(decimal?) : this.Entity.AdminLaundryAmount; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AdminLaundryAmount, value))
                    {
                        this.Entity.AdminLaundryAmount = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => AdminLaundryAmount);
                }
            }
        }

        public decimal? HoldCleaningAmount
        {
            get { return this.Entity == null ? default(decimal?) : this.Entity.HoldCleaningAmount; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.HoldCleaningAmount, value))
                    {
                        this.Entity.HoldCleaningAmount = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => HoldCleaningAmount);
                }
            }
        }

        /// <summary>
        /// This and the next four amounts are summed by TotalDeduction.
        /// </summary>
        public decimal? FixedAllotmentAmount
        {
            get { return this.Entity == null ? default(decimal?) : this.Entity.FixedAllotmentAmount; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.FixedAllotmentAmount, value))
                    {
                        this.Entity.FixedAllotmentAmount = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => FixedAllotmentAmount);
                }
            }
        }

        public decimal? ExtraAllotmentAmount
        {
            get { return this.Entity == null ? default(decimal?) : this.Entity.ExtraAllotmentAmount; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ExtraAllotmentAmount, value))
                    {
                        this.Entity.ExtraAllotmentAmount = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => ExtraAllotmentAmount);
                }
            }
        }

        public decimal? SlopChestAmount
        {
            get { return this.Entity == null ? default(decimal?) : this.Entity.SlopChestAmount; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SlopChestAmount, value))
                    {
                        this.Entity.SlopChestAmount = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SlopChestAmount);
                }
            }
        }

        public decimal? MailTelecomAmount
        {
            get { return this.Entity == null ? default(decimal?) : this.Entity.MailTelecomAmount; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.MailTelecomAmount, value))
                    {
                        this.Entity.MailTelecomAmount = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => MailTelecomAmount);
                }
            }
        }

        public decimal? CashAdvanceAmount
        {
            get { return this.Entity == null ? default(decimal?) : this.Entity.CashAdvanceAmount; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CashAdvanceAmount, value))
                    {
                        this.Entity.CashAdvanceAmount = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => CashAdvanceAmount);
                }
            }
        }

        /// <summary>
        /// Compared with OffsignerSubmissionStatus.Submitted by IsSignOffDatePass; this setter does
        /// not refresh that flag.
        /// </summary>
        public int? SasId
        {
            get { return this.Entity == null ? default(int?) : this.Entity.SasId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SasId, value))
                    {
                        this.Entity.SasId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SasId);
                }
            }
        }

        public string SetId
        {
            get { return this.Entity == null ? null : this.Entity.SetId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SetId, value))
                    {
                        this.Entity.SetId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SetId);
                }
            }
        }

        public DateTime? SignOnDate
        {
            get { return this.Entity == null ? default(DateTime?) : this.Entity.SignOnDate; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SignOnDate, value))
                    {
                        this.Entity.SignOnDate = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SignOnDate);
                }
            }
        }

        public DateTime? SignOffDate
        {
            get { return this.Entity == null ? default(DateTime?) : this.Entity.SignOffDate; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SignOffDate, value))
                    {
                        this.Entity.SignOffDate = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SignOffDate);
                }
            }
        }

        public decimal? OverTimeHrs
        {
            get { return this.Entity == null ? default(decimal?) : this.Entity.OverTimeHrs; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OverTimeHrs, value))
                    {
                        this.Entity.OverTimeHrs = value;
                        AddConditionalIsDirty();
                        // Runs after the entity is written and dirty-marking is done, so the
                        // handler reads the new value and the current IsDirty state.
                        OnOverTimeHrsChanged();
                    }
                    this.RaisePropertyChanged(() => OverTimeHrs);
                }
            }
        }

        public decimal? TravelDays
        {
            get { return this.Entity == null ? default(decimal?) : this.Entity.TravelDays; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.TravelDays, value))
                    {
                        this.Entity.TravelDays = value;
                        AddConditionalIsDirty();
                        // Same order as OverTimeHrs: the handler sees the stored value and then
                        // revalidates and copies it into the matching column details.
                        OnTravelDaysChanged();
                    }
                    this.RaisePropertyChanged(() => TravelDays);
                }
            }
        }

        public string StsId
        {
            get { return this.Entity == null ? null : this.Entity.StsId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.StsId, value))
                    {
                        this.Entity.StsId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => StsId);
                }
            }
        }

        public decimal? OnboardDays
        {
            get { return this.Entity == null ? default(decimal?) : this.Entity.OnboardDays; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OnboardDays, value))
                    {
                        this.Entity.OnboardDays = value;
                        AddConditionalIsDirty();
                        // This handler has no alert or validation; it only copies the new value
                        // into the matching column details.
                        OnOnboardDaysChanged();
                    }
                    this.RaisePropertyChanged(() => OnboardDays);
                }
            }
        }

        public string PsnId
        {
            get { return this.Entity == null ? null : this.Entity.PsnId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PsnId, value))
                    {
                        this.Entity.PsnId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => PsnId);
                }
            }
        }

        public decimal? StaticValue
        {
            get { return this.Entity == null ? default(decimal?) : this.Entity.StaticValue; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.StaticValue, value))
                    {
                        this.Entity.StaticValue = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => StaticValue);
                }
            }
        }

        /// <summary>
        /// Stored on the entity but not used by the travel-day validator, which checks
        /// MaxStaticTravelDays instead.
        /// </summary>
        public int? MaxTravelDays
        {
            get { return this.Entity == null ? default(int?) : this.Entity.MaxTravelDays; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.MaxTravelDays, value))
                    {
                        this.Entity.MaxTravelDays = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => MaxTravelDays);
                }
            }
        }

        public decimal? PFPercentage
        {
            get { return this.Entity == null ? default(decimal?) : this.Entity.PFPercentage; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PFPercentage, value))
                    {
                        this.Entity.PFPercentage = value;
                        AddConditionalIsDirty();
                        // Only triggers revalidation; no rule in this class is tied to
                        // PFPercentage.
                        OnPFPercentageChanged();
                    }
                    this.RaisePropertyChanged(() => PFPercentage);
                }
            }
        }

        public decimal? RollOverBalance
        {
            get { return this.Entity == null ? default(decimal?) : this.Entity.RollOverBalance; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RollOverBalance, value))
                    {
                        this.Entity.RollOverBalance = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => RollOverBalance);
                }
            }
        }
        #endregion

        /// <summary>
        /// The base receives a newly created entity, so OnInitialised builds CrewFullName from that
        /// fresh entity's name fields. Setting the name properties later does not rebuild it.
        /// </summary>
        public OBCrewEarningDeductionDetailsResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new OBCrewEarningDeductionDetailsResponse(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        private void OnInitialised()
        {
            // Payment sent, certified correct and closed are the statuses under which overtime and
            // travel-day edits raise the closed-payroll alert.
            _payrollStatusIdsToValidate = new List<string>
            {
                EnumsHelper.GetKeyValue(PayrollStatus.PaymentSent),
                EnumsHelper.GetKeyValue(PayrollStatus.CertifiedCorrect),
                EnumsHelper.GetKeyValue(PayrollStatus.Closed)
            };

            // With Surname "S", FirstName "F" and MiddleName "M" the result is "S, F M". With no
            // surname and no first name, only MiddleName is used. A first name with a null middle
            // name leaves a trailing space, as in "F ".
            if (string.IsNullOrWhiteSpace(Surname))
            {
                CrewFullName = !string.IsNullOrWhiteSpace(FirstName) ? FirstName + " " + MiddleName : MiddleName;
            }
            else
            {
                CrewFullName = Surname + ", " + (!string.IsNullOrWhiteSpace(FirstName) ? FirstName + " " + MiddleName : MiddleName);
            }

            // Copies the static limits before the rules are registered, so validation compares
            // against this instance's values.
            MaxOverTimeHours = _maxOtHrs;
            MaxStaticTravelDays = _maxTravelDays;

            AddValidationRules();
        }

        private void OnOverTimeHrsChanged()
        {
            // The alert and Validate run only when IsDirty is true at this point. The ColumnDetail
            // copy below runs either way.
            if (IsDirty)
            {
                var message = default(string);

                // A message is chosen only when CrewStatus is known and the new hours exceed zero,
                // so clearing the value to zero never alerts. The edit itself stays in the entity
                // whatever the status is.
                if (CrewStatus != null && OverTimeHrs.GetValueOrDefault() > decimal.Zero)
                {
                    if (!string.IsNullOrWhiteSpace(CrewStatus.PayrollStatus) && _payrollStatusIdsToValidate.Contains(CrewStatus.PayrollStatus))
                    {
                        message = "Cannot {0} this transaction as payroll is closed for the crew.";
                    }
                    else
                    {
                        message = null;
                    }
                }

                if (!string.IsNullOrWhiteSpace(message))
                {
                    // Fills {0} with "modify", giving "Cannot modify this transaction as payroll
                    // is closed for the crew."
                    VMService.DialogService.Alert(string.Format(message, "modify"));
                }

                // Re-runs the registered rules, including the overtime limit against
                // MaxOverTimeHours.
                Validate();
            }

            // For each column detail, the lambda looks up the payscale whose Code is the overtime
            // key and keeps the item if that payscale's PayScaleId equals its HeaderId. If that
            // payscale has PayScaleId "P1", every item with HeaderId "P1" gets StaticInputValue
            // set to the hours, with null written as 0.
            if (_staticPayscales != null && _staticPayscales.Any() && Entity != null && Entity.ColumnDetail != null && Entity.ColumnDetail.Any())
            {
                foreach (var item in Entity.ColumnDetail.Where(y =>
                {
                    var payscale = _staticPayscales.FirstOrDefault(z => object.Equals(z.Code, EnumsHelper.GetKeyValue(StaticPayscale.OverTimeHrs)));
                    return payscale != null && object.Equals(payscale.PayScaleId, y.HeaderId);
                }).ToList())
                {
                    item.StaticInputValue = OverTimeHrs.GetValueOrDefault();
                }
            }
        }

        private void OnTravelDaysChanged()
        {
            if (IsDirty)
            {
                var message = default(string);

                // Mirrors the overtime check: only a positive travel-day value under a closed
                // payroll status produces the alert.
                if (CrewStatus != null && TravelDays.GetValueOrDefault() > decimal.Zero)
                {
                    if (!string.IsNullOrWhiteSpace(CrewStatus.PayrollStatus) && _payrollStatusIdsToValidate.Contains(CrewStatus.PayrollStatus))
                    {
                        message = "Cannot {0} this transaction as payroll is closed for the crew.";
                    }
                    else
                    {
                        message = null;
                    }
                }

                if (!string.IsNullOrWhiteSpace(message))
                {
                    VMService.DialogService.Alert(string.Format(message, "modify"));
                }

                // Re-runs the registered rules, including the travel-day limit against
                // MaxStaticTravelDays.
                Validate();
            }

            // Same matching as for overtime, but against the payscale whose Code is the travel-day
            // key.
            if (_staticPayscales != null && _staticPayscales.Any() && Entity != null && Entity.ColumnDetail != null && Entity.ColumnDetail.Any())
            {
                foreach (var item in Entity.ColumnDetail.Where(y =>
                {
                    var payscale = _staticPayscales.FirstOrDefault(z => object.Equals(z.Code, EnumsHelper.GetKeyValue(StaticPayscale.TravelDays)));
                    return payscale != null && object.Equals(payscale.PayScaleId, y.HeaderId);
                }).ToList())
                {
                    item.StaticInputValue = TravelDays.GetValueOrDefault();
                }
            }
        }

        private void OnOnboardDaysChanged()
        {
            // Matches column details to the payscale whose Code is the onboard-days key and writes
            // OnboardDays into them, with null written as 0. This happens whether or not the
            // wrapper is dirty.
            if (_staticPayscales != null && _staticPayscales.Any() && Entity != null && Entity.ColumnDetail != null && Entity.ColumnDetail.Any())
            {
                foreach (var item in Entity.ColumnDetail.Where(y =>
                {
                    var payscale = _staticPayscales.FirstOrDefault(z => object.Equals(z.Code, EnumsHelper.GetKeyValue(StaticPayscale.OnboardDays)));
                    return payscale != null && object.Equals(payscale.PayScaleId, y.HeaderId);
                }).ToList())
                {
                    item.StaticInputValue = OnboardDays.GetValueOrDefault();
                }
            }
        }

        private void OnPFPercentageChanged()
        {
            // Revalidation runs only when the wrapper is dirty.
            if (IsDirty)
            {
                Validate();
            }
        }
    }
}
