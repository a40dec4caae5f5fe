/*
 * Wraps one crew allowance tracking record for binding, with each entity-backed property reading
 * and writing the underlying CrewAllowanceTrackingDetails and calling AddConditionalIsDirty only
 * when a value actually differs. Construction derives the approval flag, a basic wage and two
 * colour/short-code status pairs from the record, and registers a validation on AllowanceDaysNew.
 * Once IsLoaded is true, setting AllowanceDaysNew updates the entity's basic payscale day row and
 * runs CalculateTotal. CalculateTotal fills total columns in Columns according to
 * AllowanceTrackerType, then adds the "Total" columns and ActingAllowance into TotalAllowance.
 * Changing ActingAllowance re-runs only that last sum, and Cleanup detaches selection subscribers
 * and releases the columns.
 */
#region Namespace

using GalaSoft.MvvmLight.Command;
using System;
using System.Linq;
using EvraTo.Contracts.Custom.ZENNOZA;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common.Module.ViewModel.GrossPayroll;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

#endregion


namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewAllowanceTrackingDetailsViewModel : BaseEntityWrapper<CrewAllowanceTrackingDetails>
    {
        #region Private Variables

        /// <summary>
        /// Backing field for IsSelected; UpdateIsSelectedInternally also writes it directly, which
        /// bypasses the OnIsSelectedChanged event.
        /// </summary>
        private bool _isSelected;
        /// <summary>
        /// Set once in OnInitialised from AllowanceStatusId; both IsApproved and
        /// IsAdditionalColumnsEditable read this same field.
        /// </summary>
        private bool _isApproved;
        /// <summary>
        /// Grid columns whose AllowanceValue entries CalculateTotal rewrites; SetAllowanceTotal
        /// later sums the ones whose Header is "Total".
        /// </summary>
        private SpecialisedObservableCollection<AllowanceGenericColumn> _columns;
        /// <summary>
        /// Gate for recalculation: while false, changes to AllowanceDaysNew or ActingAllowance
        /// leave the payscale day rows, the column totals and TotalAllowance untouched.
        /// </summary>
        private bool _isLoaded;
        /// <summary>
        /// Chooses the CalculateTotal branch: Default multiplies rates by payscale days, Simple
        /// sums columns sharing a TotalId, and any other value changes no column.
        /// </summary>
        private AllowanceTrackerType _allowanceTrackerType;
        private bool _isAdditionalcolumnsEditable;
        private bool _hasCrewListAccess;
        /// <summary>
        /// Held only on the view model; OnInitialised computes it from OnboardDays times DayRate,
        /// and nothing here writes it to the entity.
        /// </summary>
        private decimal? _basicWage;
        private EvraTo.Framework.Common.Model.KPI _statusColour;
        private string _statusShortCode;
        private EvraTo.Framework.Common.Model.KPI _crewPayrollStatusColour;
        private string _crewPayrollStatusShortCode;
        /// <summary>
        /// Held on the view model rather than the entity; its value reaches the record only through
        /// the basic payscale day row in OnAllowanceDaysNewChanged.
        /// </summary>
        private decimal? _allowanceDaysNew;
        /// <summary>
        /// Cached by OpenCrewListCommand so each read returns the same command instance.
        /// </summary>
        private RelayCommand _openCrewListCommand;

        #endregion

        #region Public Properties

        #region Entity Properties
        /// <summary>
        /// Entity Property For CrewId
        /// </summary>
        public string CrewId
        {
            // Without an entity the wrapper reports null rather than throwing; the other
            // reference-typed entity properties follow the same rule.
            get
            {
                return Entity != null ? Entity.CrewId : null;
            }
            // Every entity property setter below follows this pattern: with no entity the
            // assignment is dropped silently and no notification is raised; otherwise the entity
            // is written and marked dirty only on a real change.
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewId, value))
                    {
                        Entity.CrewId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value was equal, so a binding that pushed an unchanged
                    // value is still refreshed.
                    RaisePropertyChanged(() => CrewId);
                }
            }
        }

        /// <summary>
        /// Entity Property For CrewForename
        /// </summary>
        public string CrewForename
        {
            get
            {
                return Entity != null ? Entity.CrewForename : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewForename, value))
                    {
                        Entity.CrewForename = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewForename);
                }
            }
        }

        /// <summary>
        /// Entity Property For CrewMiddleNames
        /// </summary>
        public string CrewMiddleNames
        {
            get
            {
                return Entity != null ? Entity.CrewMiddleNames : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewMiddleNames, value))
                    {
                        Entity.CrewMiddleNames = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewMiddleNames);
                }
            }
        }

        /// <summary>
        /// Entity Property For CrewLastName
        /// </summary>
        public string CrewLastName
        {
            get
            {
                return Entity != null ? Entity.CrewLastName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewLastName, value))
                    {
                        Entity.CrewLastName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewLastName);
                }
            }
        }

        /// <summary>
        /// Entity Property For CrewPCN
        /// </summary>
        public string CrewPCN
        {
            get
            {
                return Entity != null ? Entity.CrewPCN : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewPCN, value))
                    {
                        Entity.CrewPCN = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewPCN);
                }
            }
        }

        /// <summary>
        /// Entity Property For VesselId
        /// </summary>
        public string VesselId
        {
            get
            {
                return Entity != null ? Entity.VesselId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        /// <summary>
        /// Entity Property For VesselName
        /// </summary>
        public string VesselName
        {
            get
            {
                return Entity != null ? Entity.VesselName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }

        /// <summary>
        /// Entity Property For RankId
        /// </summary>
        public string RankId
        {
            get
            {
                return Entity != null ? Entity.RankId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RankId, value))
                    {
                        Entity.RankId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankId);
                }
            }
        }

        /// <summary>
        /// Entity Property For RankDescription
        /// </summary>
        public string RankDescription
        {
            get
            {
                return Entity != null ? Entity.RankDescription : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RankDescription, value))
                    {
                        Entity.RankDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankDescription);
                }
            }
        }

        /// <summary>
        /// Entity Property For RankShortCode
        /// </summary>
        public string RankShortCode
        {
            get
            {
                return Entity != null ? Entity.RankShortCode : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RankShortCode, value))
                    {
                        Entity.RankShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankShortCode);
                }
            }
        }

        /// <summary>
        /// Entity Property For SignOnDate
        /// </summary>
        public DateTime? SignOnDate
        {
            get
            {
                // Nullable value-type properties also yield null without an entity; Equals in the
                // setter compares the boxed values, so null to null counts as unchanged.
                return Entity == null ? null : Entity.SignOnDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SignOnDate, value))
                    {
                        Entity.SignOnDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SignOnDate);
                }
            }
        }

        /// <summary>
        /// Entity Property For SignOffDate
        /// </summary>
        public DateTime? SignOffDate
        {
            get
            {
                return Entity == null ? null : Entity.SignOffDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SignOffDate, value))
                    {
                        Entity.SignOffDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SignOffDate);
                }
            }
        }

        /// <summary>
        /// Entity Property For AllowanceStatusId
        /// </summary>
        public string AllowanceStatusId
        {
            get
            {
                return Entity != null ? Entity.AllowanceStatusId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AllowanceStatusId, value))
                    {
                        Entity.AllowanceStatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AllowanceStatusId);
                }
            }
        }

        /// <summary>
        /// Entity Property For AllowanceStatusShortCode
        /// </summary>
        public string AllowanceStatusShortCode
        {
            get
            {
                return Entity != null ? Entity.AllowanceStatusShortCode : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AllowanceStatusShortCode, value))
                    {
                        Entity.AllowanceStatusShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AllowanceStatusShortCode);
                }
            }
        }

        /// <summary>
        /// Entity Property For AllowanceStatusDescription
        /// </summary>
        public string AllowanceStatusDescription
        {
            get
            {
                return Entity != null ? Entity.AllowanceStatusDescription : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AllowanceStatusDescription, value))
                    {
                        Entity.AllowanceStatusDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AllowanceStatusDescription);
                }
            }
        }

        /// <summary>
        /// Entity Property For PayrollStatus
        /// </summary>
        public PayrollStatus? PayrollStatus
        {
            get
            {
                return Entity == null ? null : Entity.PayrollStatus;
            }
            set
            {
                if (Entity != null)
                {
                    // Changing this after construction does not recompute StatusColour or
                    // StatusShortCode; those are derived from it only in OnInitialised.
                    if (!Equals(Entity.PayrollStatus, value))
                    {
                        Entity.PayrollStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PayrollStatus);
                }
            }
        }

        /// <summary>
        /// Entity Property For FDS
        /// </summary>
        public DateTime? FDS
        {
            get
            {
                return Entity == null ? null : Entity.FDS;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FDS, value))
                    {
                        Entity.FDS = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FDS);
                }
            }
        }

        /// <summary>
        /// Entity Property For LDS
        /// </summary>
        public DateTime? LDS
        {
            get
            {
                return Entity == null ? null : Entity.LDS;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LDS, value))
                    {
                        Entity.LDS = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LDS);
                }
            }
        }

        /// <summary>
        /// Entity Property For AllowanceDays
        /// </summary>
        public decimal? AllowanceDays
        {
            get
            {
                return Entity == null ? null : Entity.AllowanceDays;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AllowanceDays, value))
                    {
                        Entity.AllowanceDays = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AllowanceDays);
                }
            }
        }

        /// <summary>
        /// Entity Property For OnboardDays
        /// </summary>
        public decimal? OnboardDays
        {
            get
            {
                return Entity == null ? null : Entity.OnboardDays;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OnboardDays, value))
                    {
                        Entity.OnboardDays = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OnboardDays);
                }
            }
        }

        /// <summary>
        /// Entity Property For DayRate
        /// </summary>
        public decimal? DayRate
        {
            get
            {
                return Entity == null ? null : Entity.DayRate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DayRate, value))
                    {
                        Entity.DayRate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DayRate);
                }
            }
        }

        /// <summary>
        /// Entity Property For ActingDays
        /// </summary>
        public decimal? ActingDays
        {
            get
            {
                return Entity == null ? null : Entity.ActingDays;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ActingDays, value))
                    {
                        Entity.ActingDays = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ActingDays);
                }
            }
        }

        /// <summary>
        /// Entity Property For OverdueDays
        /// </summary>
        public decimal? OverdueDays
        {
            get
            {
                return Entity == null ? null : Entity.OverdueDays;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OverdueDays, value))
                    {
                        Entity.OverdueDays = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OverdueDays);
                }
            }
        }

        /// <summary>
        /// Entity Property For TotalAllowance
        /// </summary>
        public decimal? TotalAllowance
        {
            get
            {
                return Entity == null ? null : Entity.TotalAllowance;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TotalAllowance, value))
                    {
                        Entity.TotalAllowance = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalAllowance);
                }
            }
        }

        /// <summary>
        /// Entity Property For TotalContractualEarnings
        /// </summary>
        public decimal? TotalContractualEarnings
        {
            get
            {
                return Entity == null ? null : Entity.TotalContractualEarnings;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TotalContractualEarnings, value))
                    {
                        Entity.TotalContractualEarnings = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalContractualEarnings);
                }
            }
        }

        /// <summary>
        /// Entity Property For TotalAdditionalEarnings
        /// </summary>
        public decimal? TotalAdditionalEarnings
        {
            get
            {
                return Entity == null ? null : Entity.TotalAdditionalEarnings;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TotalAdditionalEarnings, value))
                    {
                        Entity.TotalAdditionalEarnings = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalAdditionalEarnings);
                }
            }
        }

        /// <summary>
        /// Entity Property For TotalDeductions
        /// </summary>
        public decimal? TotalDeductions
        {
            get
            {
                return Entity == null ? null : Entity.TotalDeductions;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TotalDeductions, value))
                    {
                        Entity.TotalDeductions = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalDeductions);
                }
            }
        }

        /// <summary>
        /// Entity Property For TotalExpenses
        /// </summary>
        public decimal? TotalExpenses
        {
            get
            {
                return Entity == null ? null : Entity.TotalExpenses;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TotalExpenses, value))
                    {
                        Entity.TotalExpenses = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalExpenses);
                }
            }
        }

        /// <summary>
        /// Entity Property For Total
        /// </summary>
        public decimal? Total
        {
            get
            {
                return Entity == null ? null : Entity.Total;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Total, value))
                    {
                        Entity.Total = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Total);
                }
            }
        }

        /// <summary>
        /// Entity Property For PTS_ID
        /// </summary>
        public string PTS_ID
        {
            get
            {
                return Entity != null ? Entity.PTS_ID : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PTS_ID, value))
                    {
                        Entity.PTS_ID = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PTS_ID);
                }
            }
        }

        /// <summary>
        /// Entity Property For Set_ID
        /// </summary>
        public string Set_ID
        {
            get
            {
                return Entity != null ? Entity.Set_ID : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Set_ID, value))
                    {
                        Entity.Set_ID = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Set_ID);
                }
            }
        }

        /// <summary>
        /// Entity Property For PCD_ID
        /// </summary>
        public string PCD_ID
        {
            get
            {
                return Entity != null ? Entity.PCD_ID : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PCD_ID, value))
                    {
                        Entity.PCD_ID = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PCD_ID);
                }
            }
        }

        /// <summary>
        /// Entity Property For ClientCurrencyId
        /// </summary>
        public string ClientCurrencyId
        {
            get
            {
                return Entity != null ? Entity.ClientCurrencyId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ClientCurrencyId, value))
                    {
                        Entity.ClientCurrencyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClientCurrencyId);
                }
            }
        }

        /// <summary>
        /// Entity Property For IsLeaver
        /// </summary>
        public bool IsLeaver
        {
            get
            {
                // Boolean entity properties report false when there is no entity, so an unbound
                // wrapper cannot be told apart from a false flag.
                return Entity != null ? Entity.IsLeaver : false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsLeaver, value))
                    {
                        Entity.IsLeaver = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsLeaver);
                }
            }
        }

        /// <summary>
        /// Entity Property For ActingAllowance
        /// </summary>
        public decimal? ActingAllowance
        {
            get
            {
                return Entity == null ? null : Entity.ActingAllowance;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ActingAllowance, value))
                    {
                        Entity.ActingAllowance = value;
                        AddConditionalIsDirty();
                        // Called only when the value really changed, and after the entity is
                        // updated, so SetAllowanceTotal sees the new acting allowance; it does
                        // nothing until IsLoaded is true.
                        OnActingAllowanceChanged();
                    }
                    RaisePropertyChanged(() => ActingAllowance);
                }
            }
        }

        /// <summary>
        /// Entity Property For CrewPayrollStatus
        /// </summary>
        public PayrollStatus? CrewPayrollStatus
        {
            get
            {
                return Entity == null ? null : Entity.CrewPayrollStatus;
            }
            set
            {
                if (Entity != null)
                {
                    // As with PayrollStatus, a later change here leaves CrewPayrollStatusColour
                    // and CrewPayrollStatusShortCode as OnInitialised set them.
                    if (!Equals(Entity.CrewPayrollStatus, value))
                    {
                        Entity.CrewPayrollStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewPayrollStatus);
                }
            }
        }

        /// <summary>
        /// Entity Property For IsAllowPartDays
        /// </summary>
        public bool IsAllowPartDays
        {
            get
            {
                return Entity != null ? Entity.IsAllowPartDays : false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsAllowPartDays, value))
                    {
                        Entity.IsAllowPartDays = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsAllowPartDays);
                }
            }
        }
        #endregion
        #region ViewModel Properties

        /// <summary>
        /// Raised only from the IsSelected setter after a real change; UpdateIsSelectedInternally
        /// never raises it, and Cleanup detaches every handler.
        /// </summary>
        public event EventHandler OnIsSelectedChanged;

        public override bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                // Set returns true only when the stored value changes, so assigning the current
                // selection raises neither PropertyChanged nor OnIsSelectedChanged.
                if (Set(() => IsSelected, ref _isSelected, value))
                {
                    if (OnIsSelectedChanged != null)
                    {
                        OnIsSelectedChanged(this, EventArgs.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// Reads the same field as IsApproved, so it is true exactly when IsApproved is false; a
        /// record whose status matched Approved at construction reports false.
        /// </summary>
        public bool IsAdditionalColumnsEditable
        {
            get
            {
                return !_isApproved;
            }
        }

        /// <summary>
        /// Full Name Property For Crew
        /// </summary>
        public string CrewFullName
        {
            get
            {
                // Joins "last, fore middle" and omits a blank part with its separator. For example
                // "Last", "First", "Middle" gives "Last, First Middle"; a blank last name gives
                // "First Middle"; a null middle name leaves "Last, First " with a trailing space.
                return (!string.IsNullOrWhiteSpace(CrewLastName) ? CrewLastName + ", " : string.Empty) + (!string.IsNullOrWhiteSpace(CrewForename) ? CrewForename + " " : string.Empty) + CrewMiddleNames;
            }
        }

        public decimal? FinalBalance
        {
            get
            {
                // Null parts count as zero, so the result is never null. For example wage 3000,
                // allowance 500, additional earnings 200, expenses 100 and deductions 300 give
                // 3000+500+200+100-300 = 3500. TotalContractualEarnings and Total are not part of
                // this sum.
                return (BasicWage ?? 0) + (TotalAllowance ?? 0) + (TotalAdditionalEarnings ?? 0) + (TotalExpenses ?? 0) - (TotalDeductions ?? 0);
            }
        }

        #endregion
        #region Commands

        /// <summary>
        /// Built on first read and reused afterwards; the command has no CanExecute, so the access
        /// check happens inside OpenCrewList.
        /// </summary>
        public RelayCommand OpenCrewListCommand { get { return _openCrewListCommand ?? (_openCrewListCommand = new RelayCommand(OpenCrewList)); } }

        #endregion

        #endregion

        #region Constructor

        /// <summary>
        /// Wraps an existing record; OnInitialised then derives the computed state from whatever
        /// values the entity already holds.
        /// </summary>
        public CrewAllowanceTrackingDetailsViewModel(CrewAllowanceTrackingDetails entity, INavigationContext context, bool isNew)
            : base(entity, context, isNew)
        {
            OnInitialised();
        }

        /// <summary>
        /// Starts from a fresh empty entity flagged as new, so OnInitialised sees null statuses,
        /// and BasicWage comes out null because OnboardDays and DayRate are null.
        /// </summary>
        public CrewAllowanceTrackingDetailsViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new CrewAllowanceTrackingDetails(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Runs once per construction, after the base constructor has attached the entity. None of
        /// the derived values here are refreshed when the entity properties they read change later.
        /// </summary>
        private void OnInitialised()
        {
            // Compares the stored status id with the key of the Approved status; any other value,
            // including null, leaves the record editable.
            IsApproved = AllowanceStatusId == EnumsHelper.GetKeyValue(CrewAllowanceStatus.Approved);
            // Lifted multiplication: if OnboardDays or DayRate is null the wage is null. For
            // example 30 days at a rate of 100 gives 3000.
            BasicWage = OnboardDays * DayRate;
            // Normally a no-op here, because SetAllowanceTotal runs only once IsLoaded is true.
            OnActingAllowanceChanged();
            // Registers the check that AllowanceDaysNew does not exceed OnboardDays; it must run
            // once per instance.
            CreateValidations();

            // Get payroll status of Seafarer in KPIModel
            switch (PayrollStatus)
            {
                // The value types shown map to colour and short-code pairs; a null or unmatched
                // PayrollStatus falls to default and leaves both properties as they were.
                case EvraTo.DataServices.Shared.Enumerations.GrossPayroll.PayrollStatus.NotStarted:
                    StatusColour = EvraTo.Framework.Common.Model.KPI.Grey;
                    StatusShortCode = "OP";
                    break;
                case EvraTo.DataServices.Shared.Enumerations.GrossPayroll.PayrollStatus.ReadyForPayAmountCalculation:
                    StatusColour = EvraTo.Framework.Common.Model.KPI.Yellow;
                    StatusShortCode = "SM";
                    break;
                // ReadyForReview and PendingReview share the same Orange colour and short code, so
                // the two states look identical in this view.
                case EvraTo.DataServices.Shared.Enumerations.GrossPayroll.PayrollStatus.ReadyForReview:
                    StatusColour = EvraTo.Framework.Common.Model.KPI.Orange;
                    StatusShortCode = "PP";
                    break;
                case EvraTo.DataServices.Shared.Enumerations.GrossPayroll.PayrollStatus.PendingReview:
                    StatusColour = EvraTo.Framework.Common.Model.KPI.Orange;
                    StatusShortCode = "PP";
                    break;
                case EvraTo.DataServices.Shared.Enumerations.GrossPayroll.PayrollStatus.Verified:
                    StatusColour = EvraTo.Framework.Common.Model.KPI.Blue;
                    StatusShortCode = "PS";
                    break;
                case EvraTo.DataServices.Shared.Enumerations.GrossPayroll.PayrollStatus.Completed:
                    StatusColour = EvraTo.Framework.Common.Model.KPI.Red;
                    StatusShortCode = "PC";
                    break;
                case EvraTo.DataServices.Shared.Enumerations.GrossPayroll.PayrollStatus.Ongoing:
                    StatusColour = EvraTo.Framework.Common.Model.KPI.Green;
                    StatusShortCode = "PG";
                    break;
                case EvraTo.DataServices.Shared.Enumerations.GrossPayroll.PayrollStatus.AgencyApproved:
                    StatusColour = EvraTo.Framework.Common.Model.KPI.Purple;
                    StatusShortCode = "PA";
                    break;
                // No fallback colour is chosen here, unlike the crew payroll switch below;
                // StatusColour keeps its default value.
                default:
                    break;
            }
            // Get payroll status of Seafarer in crew profile model
            switch (CrewPayrollStatus)
            {
                // Same mapping style for the crew profile status, but this list handles
                // Under_Verification and Pi_AgencyApproved instead of ReadyForReview and
                // AgencyApproved.
                case EvraTo.DataServices.Shared.Enumerations.GrossPayroll.PayrollStatus.NotStarted:
                    CrewPayrollStatusColour = EvraTo.Framework.Common.Model.KPI.Grey;
                    CrewPayrollStatusShortCode = "OP";
                    break;
                case EvraTo.DataServices.Shared.Enumerations.GrossPayroll.PayrollStatus.ReadyForPayAmountCalculation:
                    CrewPayrollStatusColour = EvraTo.Framework.Common.Model.KPI.Yellow;
                    CrewPayrollStatusShortCode = "SM";
                    break;
                // Under_Verification has its own colour and short code in this list only; in the
                // PayrollStatus switch above it would fall to default.
                case EvraTo.DataServices.Shared.Enumerations.GrossPayroll.PayrollStatus.Under_Verification:
                    CrewPayrollStatusColour = EvraTo.Framework.Common.Model.KPI.LightBurgundy;
                    CrewPayrollStatusShortCode = "VE";
                    break;
                case EvraTo.DataServices.Shared.Enumerations.GrossPayroll.PayrollStatus.PendingReview:
                    CrewPayrollStatusColour = EvraTo.Framework.Common.Model.KPI.Orange;
                    CrewPayrollStatusShortCode = "PP";
                    break;
                case EvraTo.DataServices.Shared.Enumerations.GrossPayroll.PayrollStatus.Verified:
                    CrewPayrollStatusColour = EvraTo.Framework.Common.Model.KPI.Blue;
                    CrewPayrollStatusShortCode = "PS";
                    break;
                case EvraTo.DataServices.Shared.Enumerations.GrossPayroll.PayrollStatus.Completed:
                    CrewPayrollStatusColour = EvraTo.Framework.Common.Model.KPI.Red;
                    CrewPayrollStatusShortCode = "PC";
                    break;
                case EvraTo.DataServices.Shared.Enumerations.GrossPayroll.PayrollStatus.Ongoing:
                    CrewPayrollStatusColour = EvraTo.Framework.Common.Model.KPI.Green;
                    CrewPayrollStatusShortCode = "PG";
                    break;
                // Pi_AgencyApproved gets its own short code here, distinct from the one
                // AgencyApproved gets in the PayrollStatus switch.
                case EvraTo.DataServices.Shared.Enumerations.GrossPayroll.PayrollStatus.Pi_AgencyApproved:
                    CrewPayrollStatusColour = EvraTo.Framework.Common.Model.KPI.Purple;
                    CrewPayrollStatusShortCode = "AA";
                    break;
                // Unmatched or null statuses still get Blue, but the short code is not assigned,
                // so it stays null on a fresh instance.
                default:
                    CrewPayrollStatusColour = EvraTo.Framework.Common.Model.KPI.Blue;
                    break;
            }
        }

        #endregion

        #region Events
        /// <summary>
        /// Invoked by the ActingAllowance setter only after a real change. It recalculates
        /// TotalAllowance alone; the per-column totals are left as they are.
        /// </summary>
        private void OnActingAllowanceChanged()
        {
            if (IsLoaded)
            {
                SetAllowanceTotal();
            }
        }
        #endregion

        #region Command Implemetation

        /// <summary>
        /// Sets the selection and refreshes bindings without firing OnIsSelectedChanged, and raises
        /// PropertyChanged even when the value is unchanged.
        /// </summary>
        public void UpdateIsSelectedInternally(bool value)
        {
            _isSelected = value;
            RaisePropertyChanged(() => IsSelected);
        }

        /// <summary>
        /// The rule reads OnboardDays, not AllowanceDays, as the upper limit, and it is evaluated
        /// against the current values each time validation runs.
        /// </summary>
        private void CreateValidations()
        {
            AddPropertyValidation(() => AllowanceDaysNew,
               () =>
               {
                   var allowanceDaysNew = AllowanceDaysNew;
                   var allowanceDays = OnboardDays;
                   // A lifted comparison is false when either side is null, so a missing value
                   // passes. For example 31 against 30 returns the message, while 30 against 30
                   // passes.
                   if (allowanceDaysNew > allowanceDays)
                   {
                       return "Allowance days should be less than or equal to onboard days";
                   }
                   return null;
               });
        }

        /// <summary>
        /// Executed by OpenCrewListCommand; passes this record's vessel to the crew list view, or
        /// shows an error alert when HasCrewListAccess is false.
        /// </summary>
        private void OpenCrewList()
        {
            // The access flag is whatever a caller last assigned to HasCrewListAccess; it starts
            // false, so an unset flag always leads to the alert.
            if (HasCrewListAccess)
                {
                    VMService.ModuleNavigationService.Crew.CrewListStartView(VesselId, VesselName, false);
                }
            else
                {
                    VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Error, "You do not have access to crew list ");
                }
        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// Runs on every assignment to AllowanceDaysNew. If PayscaleDays is null neither branch
        /// runs, but CalculateTotal still does when loaded. For example, with an empty list and a
        /// loaded Default record, setting 12 adds a basic row with 12 days; setting 15 next finds
        /// that row and changes it to 15.
        /// </summary>
        private void OnAllowanceDaysNewChanged()
        {
            // The first branch adds a basic payscale day row when the list exists but holds no
            // ZENNOZA_BASIC entry, for any tracker type. The row takes the new days, with null
            // treated as 0. Both branches require IsLoaded, so nothing is added or changed while
            // the record is still being filled.
            if (Entity.PayscaleDays != null && !Entity.PayscaleDays.Any(m => m.PSNCode == EnumsHelper.GetKeyValue(PayrollPayscaleCodes.ZENNOZA_BASIC)) && IsLoaded)
            {
                Entity.PayscaleDays.Add(new CrewAllowanceTrackerPayscaleDays()
                {
                    PSNCode = EnumsHelper.GetKeyValue(PayrollPayscaleCodes.ZENNOZA_BASIC),
                    PCD_ID = Entity.PCD_ID,
                    PCD_Days = AllowanceDaysNew ?? 0
                });
            }
            else if (AllowanceTrackerType == AllowanceTrackerType.Default && Entity.PayscaleDays != null &&
                     Entity.PayscaleDays.Any(m => m.PSNCode == EnumsHelper.GetKeyValue(PayrollPayscaleCodes.ZENNOZA_BASIC)) && IsLoaded)
            {
                // Only the first basic row is updated if several exist; the null check guards the
                // row lookup, which the preceding Any already makes succeed.
                var allowanceDayDynamicItem = Entity.PayscaleDays.Where(m => m.PSNCode == EnumsHelper.GetKeyValue(PayrollPayscaleCodes.ZENNOZA_BASIC)).FirstOrDefault();
                if (allowanceDayDynamicItem != null)
                {
                    allowanceDayDynamicItem.PCD_Days = AllowanceDaysNew ?? 0;
                }
                // Marked dirty unconditionally, even when the row already held the same day count;
                // the add branch above does not mark dirty here.
                AddIsDirty();
            }
            // Recalculation follows the row update, so the Default branch of CalculateTotal reads
            // the new day count.
            if (IsLoaded)
            {
                CalculateTotal();
            }
        }

        /// <summary>
        /// Public so callers can recompute after changing Columns or rates. With no columns, or an
        /// empty set, nothing runs, and TotalAllowance is left unchanged as well.
        /// </summary>
        public void CalculateTotal()
        {
            if (Columns != null && Columns.Any())
            {
                foreach (var item in Columns)
                {
                    // Each column names its target through TotalId; a column with no matching
                    // Identifier produces no result, for example a total column whose own TotalId
                    // is blank.
                    var foundColumn = Columns.FirstOrDefault(x => x.Identifier == item.TotalId);

                    if (AllowanceTrackerType == AllowanceTrackerType.Default)
                    {
                        if (foundColumn != null)
                        {
                            // A null PayscaleDays list clears the target total instead of leaving
                            // a stale value.
                            if (Entity.PayscaleDays != null)
                            {
                                // Days
                                var payscaleDaysColumn = !string.IsNullOrWhiteSpace(item.DayIdentifier) ? Entity.PayscaleDays.Where(x => x.PSN_ID == item.DayIdentifier).FirstOrDefault()
                                    : Entity.PayscaleDays.Where(x => x.PSNCode == EnumsHelper.GetKeyValue(PayrollPayscaleCodes.ZENNOZA_BASIC)).FirstOrDefault();
                                // The day row comes from the column's DayIdentifier matched on
                                // PSN_ID, or from the basic payscale row when DayIdentifier is
                                // blank; if no row is found the total is cleared.
                                if (payscaleDaysColumn != null)
                                {
                                    // Rate times days, e.g. a rate of 50 with 12 days gives 600; a
                                    // null rate yields null through lifted arithmetic.
                                    foundColumn.AllowanceValue = item.AllowanceValue * payscaleDaysColumn.PCD_Days;
                                }
                                else
                                {
                                    foundColumn.AllowanceValue = null;
                                }
                                // Allowance
                                var payscaleValueColumn = Entity.DynamicColumns.FirstOrDefault(x => x.PSN_ID == item.Identifier);
                                // The computed total is written to the entity's dynamic column
                                // keyed by the source column's Identifier, not by the total
                                // column's, so a missing match leaves the entity unchanged while
                                // the grid still shows the value.
                                if (payscaleValueColumn != null)
                                {
                                    payscaleValueColumn.PCP_Value = (foundColumn.AllowanceValue);
                                }
                            }
                            else
                            {
                                foundColumn.AllowanceValue = null;
                            }
                        }
                    }
                    else if (AllowanceTrackerType == AllowanceTrackerType.Simple)
                    {
                        // Adds every column sharing this TotalId, with null values ignored by Sum.
                        // For example columns valued 10, 20 and null give 30; all null gives 0.
                        var totalValue = Columns.Where(x => !string.IsNullOrWhiteSpace(x.TotalId) && Equals(x.TotalId, item.TotalId)).Sum(x => x.AllowanceValue);
                        if (foundColumn != null)
                        {
                            foundColumn.AllowanceValue = totalValue;
                        }
                    }
                }
                // Runs after all columns are processed so the "Total" columns it sums hold their
                // new values.
                SetAllowanceTotal();
            }
        }

        /// <summary>
        /// Produces the allowance figure that FinalBalance adds in. Writing TotalAllowance goes
        /// through the entity setter, so a changed value marks the record dirty.
        /// </summary>
        private void SetAllowanceTotal()
        {
            // Matches the header text exactly and is case-sensitive; null values are skipped. For
            // example two "Total" columns of 600 and 200 give 800.
            var twxAllowance = Columns.Where(x => x.Header == "Total").Sum(x => x.AllowanceValue);
            var addtnlAllowance = ActingAllowance ?? 0;
            // With the 800 above and an acting allowance of 150 the total becomes 950; a null
            // acting allowance adds 0.
            TotalAllowance = twxAllowance + addtnlAllowance;
        }

        #endregion

        #region Dispose
        /// <summary>
        /// Removes each handler from the invocation list before nulling the event, then cleans up
        /// the columns; the instance should not be used for recalculation afterwards.
        /// </summary>
        public override void Cleanup()
        {
            if (OnIsSelectedChanged != null)
            {
                // The invocation list is copied first, so removing handlers does not change the
                // collection being iterated.
                var temp = OnIsSelectedChanged.GetInvocationList();
                foreach (var t in temp)
                {
                    OnIsSelectedChanged -= (EventHandler)t;
                }
                OnIsSelectedChanged = null;
            }

            // Going through the Columns setter also raises PropertyChanged, so bound grids see the
            // collection removed.
            if (Columns != null)
            {
                Columns.Cleanup();
                Columns = null;
            }
        }
        #endregion

        /// <summary>
        /// Raises PropertyChanged on every assignment, even unchanged ones. It does not notify
        /// IsAdditionalColumnsEditable, although both read the same field.
        /// </summary>
        public bool IsApproved
        {
            get { return _isApproved; }
            set
            {
                _isApproved = value;
                RaisePropertyChanged(() => IsApproved);
            }
        }

        /// <summary>
        /// Replacing the collection does not trigger CalculateTotal; callers recompute after
        /// assigning new columns.
        /// </summary>
        public SpecialisedObservableCollection<AllowanceGenericColumn> Columns
        {
            get { return _columns; }
            set
            {
                _columns = value;
                RaisePropertyChanged(() => Columns);
            }
        }

        /// <summary>
        /// Assigning true does not itself recalculate; totals update on the next AllowanceDaysNew
        /// or ActingAllowance change, or on an explicit CalculateTotal.
        /// </summary>
        public bool IsLoaded
        {
            get { return _isLoaded; }
            set
            {
                _isLoaded = value;
                RaisePropertyChanged(() => IsLoaded);
            }
        }

        /// <summary>
        /// Changing the type does not recompute totals by itself; it only affects later calls to
        /// CalculateTotal and OnAllowanceDaysNewChanged.
        /// </summary>
        public AllowanceTrackerType AllowanceTrackerType
        {
            get { return _allowanceTrackerType; }
            set
            {
                _allowanceTrackerType = value;
                RaisePropertyChanged(() => AllowanceTrackerType);
            }
        }

        /// <summary>
        /// Starts false; OpenCrewList consults it when the command executes.
        /// </summary>
        public bool HasCrewListAccess
        {
            get { return _hasCrewListAccess; }
            set
            {
                _hasCrewListAccess = value;
                RaisePropertyChanged(() => HasCrewListAccess);
            }
        }

        /// <summary>
        /// Writing here neither marks the record dirty nor touches the entity; FinalBalance reads
        /// it, with null treated as 0.
        /// </summary>
        public decimal? BasicWage
        {
            get { return _basicWage; }
            set
            {
                _basicWage = value;
                RaisePropertyChanged(() => BasicWage);
            }
        }

        /// <summary>
        /// Display values derived from PayrollStatus in OnInitialised; assigning them directly does
        /// not alter the entity.
        /// </summary>
        public EvraTo.Framework.Common.Model.KPI StatusColour
        {
            get { return _statusColour; }
            set
            {
                _statusColour = value;
                RaisePropertyChanged(() => StatusColour);
            }
        }

        public string StatusShortCode
        {
            get { return _statusShortCode; }
            set
            {
                _statusShortCode = value;
                RaisePropertyChanged(() => StatusShortCode);
            }
        }

        /// <summary>
        /// Derived from CrewPayrollStatus in OnInitialised and kept separate from StatusColour,
        /// because the two statuses map through different lists.
        /// </summary>
        public EvraTo.Framework.Common.Model.KPI CrewPayrollStatusColour
        {
            get { return _crewPayrollStatusColour; }
            set
            {
                _crewPayrollStatusColour = value;
                RaisePropertyChanged(() => CrewPayrollStatusColour);
            }
        }

        public string CrewPayrollStatusShortCode
        {
            get { return _crewPayrollStatusShortCode; }
            set
            {
                _crewPayrollStatusShortCode = value;
                RaisePropertyChanged(() => CrewPayrollStatusShortCode);
            }
        }

        /// <summary>
        /// Registered in CreateValidations as the property checked against OnboardDays.
        /// </summary>
        public decimal? AllowanceDaysNew
        {
            get { return _allowanceDaysNew; }
            set
            {
                _allowanceDaysNew = value;
                RaisePropertyChanged(() => AllowanceDaysNew);
                // Called on every assignment, including an unchanged value, and after the change
                // notification, so the validation and the totals both see the new value.
                OnAllowanceDaysNewChanged();
            }
        }
    }
}
