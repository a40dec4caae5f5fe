/*
 * Wraps one crew member's earnings and deductions summary row in a bindable view model. Almost
 * every property passes straight through to the wrapped entity, marks the row dirty on a real
 * change and raises change notification. The constructor always starts from a fresh entity and
 * then runs OnInitialised. OnInitialised copies the class-wide overtime and travel limits, which
 * SetMaxStaticInputs must store before construction, builds the display name and registers
 * validation rules. Changes to overtime hours, travel days or PF percentage revalidate the row,
 * and the first two can also warn that payroll is closed. Totals and the sign-off flags are
 * computed fresh on every read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.CrewOnBoard;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.DataServices.Shared.EvraToServiceClasses;
using EvraTo.DataServices.ShipSure.DAL;
using EvraTo.Framework.Common.Model.Marine.OnboardCrewing;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class OBCrewEarningDeductionSummaryResponseViewModel : BaseEntityWrapper<OBCrewEarningDeductionSummaryResponse>
    {
        #region Private Fields

        /// <summary>
        /// Class-wide overtime limit shared by every instance and written only by
        /// SetMaxStaticInputs; OnInitialised copies it into each new instance, so a later change
        /// does not reach rows that already exist.
        /// </summary>
        private static Int32? _maxOtHrs;

        /// <summary>
        /// Class-wide travel-day limit, handled the same way as _maxOtHrs: stored by
        /// SetMaxStaticInputs and copied once per instance at construction.
        /// </summary>
        private static Int32? _maxTravelDays;

        // For payroll validation.
        private List<String> _payrollStatusIdsToValidate;

        /// <summary>
        /// Gates the PF percentage rule; a null value counts as false, so the rule stays off until
        /// this is set to true.
        /// </summary>
        private Boolean? _isPFColumnVisible;

        private Decimal? _pfMax;

        /// <summary>
        /// Backing store for CrewFullName; it is set once in OnInitialised and is not rebuilt when
        /// the name properties change.
        /// </summary>
        private String _crewFullName;

        /// <summary>
        /// Per-instance overtime limit read by the OverTimeHrs rule; writing this field directly
        /// skips the change notification that MaxOverTimeHours raises.
        /// </summary>
        public Int32? _maxOverTimeHours;

        /// <summary>
        /// Per-instance travel-day limit read by the TravelDays rule; writing it directly raises no
        /// change notification.
        /// </summary>
        public Int32? _maxStaticTravelDays;

        /// <summary>
        /// Payroll status of the crew, consulted only when overtime or travel days change; while it
        /// is null, no payroll-closed alert is shown.
        /// </summary>
        private CrewPayrollVCAStatusResponse _crewStatus;

        #endregion Private Fields

        #region Public Fields

        /// <summary>
        /// All entity-backed properties follow one pattern: with a null Entity the setter drops the
        /// value and raises nothing; otherwise dirty marking happens only on a real change, but
        /// notification is raised even when the value is unchanged.
        /// </summary>
        public String OahId
        {
            get { return Entity?.OahId; }
            set
            {
                if (Entity != null)
                {
                    if (Entity.OahId != value)
                    {
                        Entity.OahId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OahId);
                }
            }
        }

        public String VesId
        {
            get { return Entity?.VesId; }
            set
            {
                if (Entity != null)
                {
                    if (Entity.VesId != value)
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesId);
                }
            }
        }

        public String ObaId
        {
            get { return Entity?.ObaId; }
            set
            {
                if (Entity != null)
                {
                    if (Entity.ObaId != value)
                    {
                        Entity.ObaId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ObaId);
                }
            }
        }

        public String CrewId
        {
            get { return Entity?.CrewId; }
            set
            {
                if (Entity != null)
                {
                    if (Entity.CrewId != value)
                    {
                        Entity.CrewId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewId);
                }
            }
        }

        public String FirstName
        {
            get { return Entity?.FirstName; }
            set
            {
                if (Entity != null)
                {
                    if (Entity.FirstName != value)
                    {
                        Entity.FirstName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FirstName);
                }
            }
        }

        public String MiddleName
        {
            get { return Entity?.MiddleName; }
            set
            {
                if (Entity != null)
                {
                    if (Entity.MiddleName != value)
                    {
                        Entity.MiddleName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MiddleName);
                }
            }
        }

        public String Surname
        {
            get { return Entity?.Surname; }
            set
            {
                if (Entity != null)
                {
                    if (Entity.Surname != value)
                    {
                        Entity.Surname = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Surname);
                }
            }
        }

        public String RnkId
        {
            get { return Entity?.RnkId; }
            set
            {
                if (Entity != null)
                {
                    if (Entity.RnkId != value)
                    {
                        Entity.RnkId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RnkId);
                }
            }
        }

        public String RankShortCode
        {
            get { return Entity?.RankShortCode; }
            set
            {
                if (Entity != null)
                {
                    if (Entity.RankShortCode != value)
                    {
                        Entity.RankShortCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RankShortCode);
                }
            }
        }

        public String RankDescription
        {
            get { return Entity?.RankDescription; }
            set
            {
                if (Entity != null)
                {
                    if (Entity.RankDescription != value)
                    {
                        Entity.RankDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RankDescription);
                }
            }
        }

        /// <summary>
        /// With no Entity the getter returns 0 rather than null, because the property type is not
        /// nullable.
        /// </summary>
        public Int32 RankSequenceNumber
        {
            get { return Entity?.RankSequenceNumber ?? 0; }
            set
            {
                if (Entity != null)
                {
                    if (Entity.RankSequenceNumber != value)
                    {
                        Entity.RankSequenceNumber = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RankSequenceNumber);
                }
            }
        }

        public String DepId
        {
            get { return Entity?.DepId; }
            set
            {
                if (Entity != null)
                {
                    if (Entity.DepId != value)
                    {
                        Entity.DepId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DepId);
                }
            }
        }

        public String DepartmentName
        {
            get { return Entity?.DepartmentName; }
            set
            {
                if (Entity != null)
                {
                    if (Entity.DepartmentName != value)
                    {
                        Entity.DepartmentName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DepartmentName);
                }
            }
        }

        public String DepartmentShortCode
        {
            get { return Entity?.DepartmentShortCode; }
            set
            {
                if (Entity != null)
                {
                    if (Entity.DepartmentShortCode != value)
                    {
                        Entity.DepartmentShortCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DepartmentShortCode);
                }
            }
        }

        /// <summary>
        /// Counts toward TotalEarnings with null treated as 0; the setter notifies only for this
        /// property, not for TotalEarnings or Balance.
        /// </summary>
        public Decimal? AdminLaundryAmount
        {
            get { return Entity?.AdminLaundryAmount; }
            set
            {
                if (Entity != null)
                {
                    if (Entity.AdminLaundryAmount != value)
                    {
                        Entity.AdminLaundryAmount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AdminLaundryAmount);
                }
            }
        }

        public Decimal? HoldCleaningAmount
        {
            get { return Entity?.HoldCleaningAmount; }
            set
            {
                if (Entity != null)
                {
                    if (Entity.HoldCleaningAmount != value)
                    {
                        Entity.HoldCleaningAmount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => HoldCleaningAmount);
                }
            }
        }

        /// <summary>
        /// One of the five amounts summed by TotalDeduction; like the other amounts, its setter
        /// raises no notification for the totals.
        /// </summary>
        public Decimal? FixedAllotmentAmount
        {
            get { return Entity?.FixedAllotmentAmount; }
            set
            {
                if (Entity != null)
                {
                    if (Entity.FixedAllotmentAmount != value)
                    {
                        Entity.FixedAllotmentAmount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FixedAllotmentAmount);
                }
            }
        }

        public Decimal? ExtraAllotmentAmount
        {
            get { return Entity?.ExtraAllotmentAmount; }
            set
            {
                if (Entity != null)
                {
                    if (Entity.ExtraAllotmentAmount != value)
                    {
                        Entity.ExtraAllotmentAmount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ExtraAllotmentAmount);
                }
            }
        }

        public Decimal? SlopChestAmount
        {
            get { return Entity?.SlopChestAmount; }
            set
            {
                if (Entity != null)
                {
                    if (Entity.SlopChestAmount != value)
                    {
                        Entity.SlopChestAmount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SlopChestAmount);
                }
            }
        }

        public Decimal? MailTelecomAmount
        {
            get { return Entity?.MailTelecomAmount; }
            set
            {
                if (Entity != null)
                {
                    if (Entity.MailTelecomAmount != value)
                    {
                        Entity.MailTelecomAmount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MailTelecomAmount);
                }
            }
        }

        public Decimal? CashAdvanceAmount
        {
            get { return Entity?.CashAdvanceAmount; }
            set
            {
                if (Entity != null)
                {
                    if (Entity.CashAdvanceAmount != value)
                    {
                        Entity.CashAdvanceAmount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CashAdvanceAmount);
                }
            }
        }

        /// <summary>
        /// The value 2 is the only one for which IsSignOffDatePass can be true.
        /// </summary>
        public Int32? SasId
        {
            get { return Entity?.SasId; }
            set
            {
                if (Entity != null)
                {
                    if (Entity.SasId != value)
                    {
                        Entity.SasId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SasId);
                }
            }
        }

        public String SetId
        {
            get { return Entity?.SetId; }
            set
            {
                if (Entity != null)
                {
                    if (Entity.SetId != value)
                    {
                        Entity.SetId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SetId);
                }
            }
        }

        public DateTime? SignOnDate
        {
            get { return Entity?.SignOnDate; }
            set
            {
                if (Entity != null)
                {
                    if (Entity.SignOnDate != value)
                    {
                        Entity.SignOnDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SignOnDate);
                }
            }
        }

        public DateTime? SignOffDate
        {
            get { return Entity?.SignOffDate; }
            set
            {
                if (Entity != null)
                {
                    if (Entity.SignOffDate != value)
                    {
                        Entity.SignOffDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SignOffDate);
                }
            }
        }

        /// <summary>
        /// The change handler runs only when the stored value actually changes, and only after the
        /// dirty marking step; the handler acts only when IsDirty is true.
        /// </summary>
        public Decimal? OverTimeHrs
        {
            get { return Entity?.OverTimeHrs; }
            set
            {
                if (Entity != null)
                {
                    if (Entity.OverTimeHrs != value)
                    {
                        Entity.OverTimeHrs = value;
                        AddConditionalIsDirty();

                        // May show the payroll-closed alert. The value has already been stored by
                        // this point and is not reverted.
                        OnOverTimeHrsChanged();
                    }

                    RaisePropertyChanged(() => OverTimeHrs);
                }
            }
        }

        /// <summary>
        /// Same flow as OverTimeHrs: store the value, mark dirty, run the handler on a real change,
        /// then notify.
        /// </summary>
        public Decimal? TravelDays
        {
            get { return Entity?.TravelDays; }
            set
            {
                if (Entity != null)
                {
                    if (Entity.TravelDays != value)
                    {
                        Entity.TravelDays = value;
                        AddConditionalIsDirty();

                        // The travel-days handler uses the same payroll-closed check as the
                        // overtime handler and then revalidates.
                        OnTravelDaysChanged();
                    }

                    RaisePropertyChanged(() => TravelDays);
                }
            }
        }

        public String StsId
        {
            get { return Entity?.StsId; }
            set
            {
                if (Entity != null)
                {
                    if (Entity.StsId != value)
                    {
                        Entity.StsId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => StsId);
                }
            }
        }

        public Decimal? OnboardDays
        {
            get { return Entity?.OnboardDays; }
            set
            {
                if (Entity != null)
                {
                    if (Entity.OnboardDays != value)
                    {
                        Entity.OnboardDays = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OnboardDays);
                }
            }
        }

        public String PsnId
        {
            get { return Entity?.PsnId; }
            set
            {
                if (Entity != null)
                {
                    if (Entity.PsnId != value)
                    {
                        Entity.PsnId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PsnId);
                }
            }
        }

        public Decimal? StaticValue
        {
            get { return Entity?.StaticValue; }
            set
            {
                if (Entity != null)
                {
                    if (Entity.StaticValue != value)
                    {
                        Entity.StaticValue = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => StaticValue);
                }
            }
        }

        /// <summary>
        /// The entity's own value; the travel-days rule does not read it and uses
        /// MaxStaticTravelDays instead.
        /// </summary>
        public Int32? MaxTravelDays
        {
            get { return Entity?.MaxTravelDays; }
            set
            {
                if (Entity != null)
                {
                    if (Entity.MaxTravelDays != value)
                    {
                        Entity.MaxTravelDays = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MaxTravelDays);
                }
            }
        }

        /// <summary>
        /// On a real change, the PF value is revalidated against PFMax but gets no payroll-closed
        /// check.
        /// </summary>
        public Decimal? PFPercentage
        {
            get { return Entity?.PFPercentage; }
            set
            {
                if (Entity != null)
                {
                    if (Entity.PFPercentage != value)
                    {
                        Entity.PFPercentage = value;
                        AddConditionalIsDirty();

                        OnPFPercentageChanged();
                    }

                    RaisePropertyChanged(() => PFPercentage);
                }
            }
        }

        public Decimal? RollOverBalance
        {
            get { return Entity?.RollOverBalance; }
            set
            {
                if (Entity != null)
                {
                    if (Entity.RollOverBalance != value)
                    {
                        Entity.RollOverBalance = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RollOverBalance);
                }
            }
        }

        #endregion Public Fields

        #region Constructors

        /// <summary>
        /// Always wraps a new, empty entity, so OnInitialised builds CrewFullName from whatever
        /// values the new entity has at that moment.
        /// </summary>
        public OBCrewEarningDeductionSummaryResponseViewModel(INavigationContext context, Boolean isStartMarkingDirty)
            : base(new OBCrewEarningDeductionSummaryResponse(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        #endregion Constructors

        #region Private Methods

        /// <summary>
        /// The order matters: the limits are copied before the rules that read them are registered.
        /// The status list must also exist before any change handler runs.
        /// </summary>
        private void OnInitialised()
        {
            // Payroll statuses that count as closed. Each is turned into its key string so it can
            // be compared with the string in CrewStatus.PayrollStatus.
            _payrollStatusIdsToValidate = new List<String>
            {
                EnumsHelper.GetKeyValue(PayrollStatus.ApprovedForProcessing),
                EnumsHelper.GetKeyValue(PayrollStatus.Processed),
                EnumsHelper.GetKeyValue(PayrollStatus.Queryfromowners)
            };

            // A snapshot of the class-wide limits at construction. An instance can still override
            // them through MaxOverTimeHours and MaxStaticTravelDays.
            MaxOverTimeHours = _maxOtHrs;
            MaxStaticTravelDays = _maxTravelDays;

            // Builds the name as "Surname, First Middle". With S, F and M the result is "S, F M".
            // With no surname it is "F M". With no first name either, it is MiddleName alone,
            // which may be null. A null MiddleName leaves a trailing space after the first name.
            CrewFullName = (String.IsNullOrWhiteSpace(Surname) ? ((!String.IsNullOrWhiteSpace(FirstName)) ? FirstName + " " + MiddleName : MiddleName)
                                            : (Surname + ", " + ((!String.IsNullOrWhiteSpace(FirstName)) ? FirstName + " " + MiddleName : MiddleName)));

            AddValidationRules();
        }

        /// <summary>
        /// A warning is shown only when the row is dirty, CrewStatus is set, the hours are above
        /// zero and the payroll status is one of the closed ones. A null value fails the &gt; 0
        /// test. Validation runs for any dirty change, alert or not.
        /// </summary>
        private void OnOverTimeHrsChanged()
        {
            if (IsDirty)
            {
                String message = null;

                if (CrewStatus != null && OverTimeHrs > 0)
                {
                    if (!String.IsNullOrWhiteSpace(CrewStatus.PayrollStatus) && _payrollStatusIdsToValidate.Contains(CrewStatus.PayrollStatus))
                    {
                        // The {0} placeholder is filled with "add" or "edit" when the alert is
                        // shown.
                        message = "Cannot {0} this transaction as payroll is closed for the crew.";
                    }
                    else
                    {
                        message = null;
                    }
                }

                if (!String.IsNullOrWhiteSpace(message))
                {
                    // An empty ObaId means the row has not been saved yet. For example, a null
                    // ObaId gives "Cannot add this transaction as payroll is closed for the crew."
                    VMService.DialogService.Alert(String.Format(message, String.IsNullOrWhiteSpace(ObaId) ? "add" : "edit"));
                }

                // Reruns all registered rules, so the overtime limit is checked even after the
                // alert.
                Validate();
            }
        }

        /// <summary>
        /// Mirrors OnOverTimeHrsChanged, with TravelDays in the &gt; 0 test.
        /// </summary>
        private void OnTravelDaysChanged()
        {
            if (IsDirty)
            {
                String message = null;

                if (CrewStatus != null && TravelDays > 0)
                {
                    if (!String.IsNullOrWhiteSpace(CrewStatus.PayrollStatus) && _payrollStatusIdsToValidate.Contains(CrewStatus.PayrollStatus))
                    {
                        message = "Cannot {0} this transaction as payroll is closed for the crew.";
                    }
                    else
                    {
                        message = null;
                    }
                }

                if (!String.IsNullOrWhiteSpace(message))
                {
                    VMService.DialogService.Alert(String.Format(message, String.IsNullOrWhiteSpace(ObaId) ? "add" : "edit"));
                }

                Validate();
            }

        }

        /// <summary>
        /// Only revalidates; PF changes never trigger the payroll-closed alert.
        /// </summary>
        private void OnPFPercentageChanged()
        {
            if (IsDirty)
            {
              Validate();
            }
        }

        #endregion Private Methods

        #region Property Calculations
        
        /// <summary>
        /// Null amounts count as 0; for example, 30 laundry and null cleaning give 30.
        /// </summary>
        public Decimal TotalEarnings
        {
            get
            {
                return (AdminLaundryAmount ?? 0) + (HoldCleaningAmount ?? 0);
            }
        }

        /// <summary>
        /// Sum of five deductions with nulls as 0; for example, 100, null, 20, 5 and 0 give 125.
        /// </summary>
        public Decimal TotalDeduction
        {
            get
            {
                return (FixedAllotmentAmount ?? 0) + (ExtraAllotmentAmount ?? 0) + (SlopChestAmount ?? 0)
                       + (MailTelecomAmount ?? 0) + (CashAdvanceAmount ?? 0);
            }
        }

        public Decimal Balance
        {
            get
            {
                // Deductions are taken off the earnings. With earnings 50 and deductions 125,
                // Balance is -75.
                return (TotalEarnings - TotalDeduction);
            }
        }

        #endregion Property Calculations

        #region Columns Closure

        /// <summary>
        /// True only when SasId is 2 and ColumnDetail is non-null, and the list is either empty or
        /// every entry has IsLeaver unset. A single entry with IsLeaver set to false already makes
        /// this false.
        /// </summary>
        public Boolean IsSignOffDatePass
        {
            get
            {
                return SasId == 2 && Entity.ColumnDetail != null && (Entity.ColumnDetail.Count == 0 || Entity.ColumnDetail.All(x => !x.IsLeaver.HasValue));
            }
        }

        /// <summary>
        /// True when any ColumnDetail entry has IsLeaver set to true, with null treated as false. A
        /// true result switches off the travel-day and overtime limits.
        /// </summary>
        public Boolean IsOffSigner
        {
            get
            {
                return Entity != null && Entity.ColumnDetail != null && Entity.ColumnDetail.Any(x => x.IsLeaver.GetValueOrDefault());
            }
        }

        /// <summary>
        /// Evaluates exactly the same condition as IsOffSigner.
        /// </summary>
        public Boolean IsOffsignerSubmitted
        {
            get
            {
                return Entity != null && Entity.ColumnDetail != null && Entity.ColumnDetail.Any(x => x.IsLeaver.GetValueOrDefault());
            }
        }

        #endregion Columns Closure

        #region Validation

        /// <summary>
        /// Each rule returns a message when the value breaks it, and string.Empty or null
        /// otherwise. The rules read the current limits and flags each time they are evaluated.
        /// </summary>
        private void AddValidationRules()
        {
            AddPropertyValidation(() => TravelDays, () =>
            {
                // For example, with MaxStaticTravelDays 10, TravelDays 12 and no off-signer entry,
                // the message is "Travel days cannot be greater than 10.". A null TravelDays
                // counts as 0, and a null limit disables the check.
                return MaxStaticTravelDays.HasValue && TravelDays.GetValueOrDefault() > MaxStaticTravelDays && !IsOffSigner ? $"Travel days cannot be greater than {MaxStaticTravelDays.ToString()}." 
                                                                                                                          : string.Empty;
            });

            AddPropertyValidation(() => OverTimeHrs, () =>
            {
                // For example, with MaxOverTimeHours 40 and OverTimeHrs 45.5, the message is
                // "Overtime hours cannot be greater than 40.", unless the crew member is an
                // off-signer.
                return MaxOverTimeHours.HasValue && OverTimeHrs.GetValueOrDefault() > MaxOverTimeHours && !IsOffSigner ? $"Overtime hours cannot be greater than {MaxOverTimeHours.ToString()}."
                                                                                                                          : string.Empty;
            });

            AddPropertyValidation(() => PFPercentage, () =>
          {
              // For example, with the column visible, PFMax 12 and PFPercentage 12.5, the message
              // is "PF percentage cannot be greater than 12.". A null visibility flag or null
              // PFMax counts as no limit.
              return IsPFColumnVisible.GetValueOrDefault() && PFMax.GetValueOrDefault() > 0 && 
                                                              PFPercentage.GetValueOrDefault() > PFMax.GetValueOrDefault() ? $"PF percentage cannot be greater than {PFMax.GetValueOrDefault().ToString()}." : null;
          });
        }

        /// <summary>
        /// Sets the limits shared by all instances. It must be called before rows are constructed,
        /// because only instances created afterward pick up the new values.
        /// </summary>
        public static void SetMaxStaticInputs(Int32? maxOtHrs, Int32? maxTravelDays)
        {
            _maxOtHrs = maxOtHrs;
            _maxTravelDays = maxTravelDays;
        }
        #endregion Validation

        /// <summary>
        /// Setting this does not rerun validation; the PF rule sees the new value at the next
        /// Validate call.
        /// </summary>
        public Boolean? IsPFColumnVisible
        {
            get { return _isPFColumnVisible; }
            set
            {
                _isPFColumnVisible = value;
                RaisePropertyChanged(() => IsPFColumnVisible);
            }
        }


        /// <summary>
        /// The highest PF percentage allowed while the PF column is shown; null or zero sets no
        /// limit.
        /// </summary>
        public Decimal? PFMax
        {
            get { return _pfMax; }
            set
            {
                // Storing a new maximum does not revalidate an existing PFPercentage.
                _pfMax = value;
                RaisePropertyChanged(() => PFMax);
            }
        }

        public String CrewFullName
        {
            get { return _crewFullName; }
            set
            {
                _crewFullName = value;
                RaisePropertyChanged(() => CrewFullName);
            }
        }

        /// <summary>
        /// Replacing the status does not re-check values already entered; it is consulted only at
        /// the next overtime or travel-day change.
        /// </summary>
        public CrewPayrollVCAStatusResponse CrewStatus
        {
            get { return _crewStatus; }
            set
            {
                _crewStatus = value;
                RaisePropertyChanged(() => CrewStatus);
            }
        }

        /// <summary>
        /// The limit actually enforced by the travel-days rule; it starts from the class-wide value
        /// and can be changed per row.
        /// </summary>
        public int? MaxStaticTravelDays
        {
            get { return _maxStaticTravelDays; }
            set
            {
                _maxStaticTravelDays = value;
                RaisePropertyChanged(() => MaxStaticTravelDays);
            }
        }

        /// <summary>
        /// The limit actually enforced by the overtime rule; it starts from the class-wide value
        /// copied in OnInitialised.
        /// </summary>
        public int? MaxOverTimeHours
        {
            get { return _maxOverTimeHours; }
            set
            {
                _maxOverTimeHours = value;
                RaisePropertyChanged(() => MaxOverTimeHours);
            }
        }
    }
}
