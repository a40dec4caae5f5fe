/*
 * Wraps a CrewChangeDetail entity as a bindable view model for one crew change row, which pairs a
 * leaver (off-signer) with a joiner (on-signer). Most properties pass straight through to the
 * entity. A few setters normalise dates and then chain into handlers that derive the contract
 * start and end dates, the overlap days and the leaver's transit and vacation dates. Construction
 * registers the validation rules, seeds the travel days and records a baseline sign-off date,
 * which the sign-off rule and the payroll-period check later compare against. Async loaders fetch
 * pay period details, onboard details, training needs and crew images, and
 * SetCrewLockFromVesselConfigDetails works out the joiner lock and the visibility of each
 * validation marker from vessel settings.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using GalaSoft.MvvmLight.Command;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    using EvraTo.Contracts.Custom.Crew;
    using EvraTo.Contracts.Custom.Document;
    using EvraTo.Contracts.DtoClasses;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.DataServices.Shared.Enumerations.Crew;
    using EvraTo.DataServices.Shared.Utility;
    using EvraTo.Framework.Common.Model.Crew;
    using EvraTo.Framework.Common.Model.GrossPayroll;
    using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;

    public partial class CrewChangeDetailViewModel : BaseEntityWrapper<CrewChangeDetail>
    {
        /// <summary>
        /// Starts as true, so IsOnsignerCrewEditable depends only on the TPA flags until something
        /// sets IsEditOnSignerRecordAllowed to false.
        /// </summary>
        private bool _isEditOnSignerRecordAllowed = true;

        /// <summary>
        /// Uses the same default as the joiner flag and gates IsOffsignerCrewEditable in the same
        /// way.
        /// </summary>
        private bool _isEditOffSignerRecordAllowed = true;

        /// <summary>
        /// Like every wrapped property below, the setter does nothing while Entity is null, marks
        /// the model dirty only when the value really changes, and still raises PropertyChanged on
        /// an unchanged value so bound controls re-read it.
        /// </summary>
        public string BerthId
        {
            get
            {
                return Entity != null ? Entity.BerthId : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BerthId, value))
                    {
                        Entity.BerthId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BerthId);
                }
            }
        }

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
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        /// <summary>
        /// OnInitialised may clear this through the setter at load and keep the original in
        /// _offsignerServiceId. It is also the single id that GetPayPeriodDetails sends, and
        /// UpdateOnSignerOverlapDays needs it, so a null value here gives zero overlap days.
        /// </summary>
        public string OffSignerServiceId
        {
            get
            {
                return Entity != null ? Entity.OffSignerServiceId : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OffSignerServiceId, value))
                    {
                        Entity.OffSignerServiceId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OffSignerServiceId);
                }
            }
        }

        /// <summary>
        /// The validation rule uses IsNullOrEmpty, so null and empty values fail, but text made
        /// only of whitespace passes.
        /// </summary>
        public string SignOffReasonId
        {
            get
            {
                return Entity != null ? Entity.SignOffReasonId : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SignOffReasonId, value))
                    {
                        Entity.SignOffReasonId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SignOffReasonId);
                }
            }
        }

        public string SignOnReasonId
        {
            get
            {
                return Entity != null ? Entity.SignOnReasonId : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SignOnReasonId, value))
                    {
                        Entity.SignOnReasonId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SignOnReasonId);
                }
            }
        }

        public string PortId
        {
            get
            {
                return Entity != null ? Entity.PortId : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PortId, value))
                    {
                        Entity.PortId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PortId);
                }
            }
        }

        /// <summary>
        /// Compared with OnSignerRankId once at load to set IsRankConflict. Later changes to either
        /// rank do not recompute that flag.
        /// </summary>
        public string BerthRankId
        {
            get
            {
                return Entity != null ? Entity.BerthRankId : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BerthRankId, value))
                    {
                        Entity.BerthRankId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BerthRankId);
                }
            }
        }

        public string BerthRankShortCode
        {
            get
            {
                return Entity != null ? Entity.BerthRankShortCode : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BerthRankShortCode, value))
                    {
                        Entity.BerthRankShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BerthRankShortCode);
                }
            }
        }

        /// <summary>
        /// Serves as the leaver's image identifier and is compared with OnSignerCrewId at load for
        /// IsSignOnRestricted. CalculateOffSignerTransitAndVacationDates also requires it to be
        /// non-null, and an empty string passes that test because only null is checked.
        /// </summary>
        public string OffSignerCrewId
        {
            get
            {
                return Entity != null ? Entity.OffSignerCrewId : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OffSignerCrewId, value))
                    {
                        Entity.OffSignerCrewId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OffSignerCrewId);
                }
            }
        }

        public string OffSignerFirstName
        {
            get
            {
                return Entity != null ? Entity.OffSignerFirstName : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OffSignerFirstName, value))
                    {
                        Entity.OffSignerFirstName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OffSignerFirstName);
                }
            }
        }

        public string OffSignerLastName
        {
            get
            {
                return Entity != null ? Entity.OffSignerLastName : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OffSignerLastName, value))
                    {
                        Entity.OffSignerLastName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OffSignerLastName);
                }
            }
        }

        public string OffSignerNationality
        {
            get
            {
                return Entity != null ? Entity.OffSignerNationality : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OffSignerNationality, value))
                    {
                        Entity.OffSignerNationality = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OffSignerNationality);
                }
            }
        }

        public string OffSignerCountry
        {
            get
            {
                return Entity != null ? Entity.OffSignerCountry : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OffSignerCountry, value))
                    {
                        Entity.OffSignerCountry = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OffSignerCountry);
                }
            }
        }

        /// <summary>
        /// When true, the contract-start order check and the contract length unit requirement are
        /// skipped, GetOnboardDetailsForOverlap fetches details, and the policy navigation command
        /// is disabled.
        /// </summary>
        public bool OffSignerIsOverlapping
        {
            get
            {
                return Entity != null ? Entity.OffSignerIsOverlapping : false;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OffSignerIsOverlapping, value))
                    {
                        Entity.OffSignerIsOverlapping = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OffSignerIsOverlapping);
                }
            }
        }

        /// <summary>
        /// Acts as the lower bound for SignOffDate, because OnSignOffDateChanged pulls an earlier
        /// sign-off up to this date. It also anchors the onboard-day count in
        /// CalculateOffSignerTransitAndVacationDates. Its own setter triggers no recalculation.
        /// </summary>
        public DateTime? OffSignerSignOnDate
        {
            get
            {
                return Entity == null ? null : Entity.OffSignerSignOnDate;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OffSignerSignOnDate, value))
                    {
                        Entity.OffSignerSignOnDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OffSignerSignOnDate);
                }
            }
        }

        public DateTime? OnSignerSignOffDate
        {
            get
            {
                return Entity == null ? null : Entity.OnSignerSignOffDate;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OnSignerSignOffDate, value))
                    {
                        Entity.OnSignerSignOffDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OnSignerSignOffDate);
                }
            }
        }

        /// <summary>
        /// A change here drives the whole leaver chain: contract end date, overlap days, vacation
        /// dates, the clamp to the leaver's sign-on, and the payroll check. Clearing a stored date
        /// to null also runs the chain, and each step then finds no date and mostly does nothing,
        /// except that overlap days drop to zero.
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
                    // The value is cut to its date with an unspecified kind before the equality
                    // check. A picker value that differs only by time of day or kind then counts
                    // as no change, so it does not mark the model dirty or rerun the
                    // recalculations.
                    OnSignOffDateChanging(ref value);
                    if (!object.Equals(Entity.SignOffDate, value))
                    {
                        Entity.SignOffDate = value;
                        AddConditionalIsDirty();
                        // This runs only after the entity holds the new date, because the handler
                        // reads SignOffDate back through this property. The handler may assign
                        // SignOffDate again, which re-enters this setter once with the clamped
                        // value.
                        OnSignOffDateChanged();
                    }
                    RaisePropertyChanged(() => SignOffDate);
                }
            }
        }

        /// <summary>
        /// UpdateOffSignerSignOffDate and OnOffSignerTravelDaysChanged write this, so a manual edit
        /// is overwritten the next time the sign-off date or the leaver's travel days change. On
        /// the transfer tab, the sign-off rule also compares the sign-off date with this value.
        /// </summary>
        public DateTime? ContractEndDate
        {
            get
            {
                return Entity == null ? null : Entity.ContractEndDate;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ContractEndDate, value))
                    {
                        Entity.ContractEndDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ContractEndDate);
                }
            }
        }

        /// <summary>
        /// A null value counts as zero travel days downstream. Example: a sign-off on 10 Mar with
        /// null travel days gives a contract end on 10 Mar and a vacation start on 11 Mar.
        /// </summary>
        public int? OffSignerTravelDays
        {
            get
            {
                return Entity == null ? null : Entity.OffSignerTravelDays;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OffSignerTravelDays, value))
                    {
                        Entity.OffSignerTravelDays = value;
                        AddConditionalIsDirty();
                        // This recomputes ContractEndDate from the new travel days. The call in
                        // OnInitialised also lands here whenever the default travel days differ
                        // from the stored value.
                        OnOffSignerTravelDaysChanged();
                    }
                    RaisePropertyChanged(() => OffSignerTravelDays);
                }
            }
        }

        /// <summary>
        /// OnInitialised sets this for a row whose service id arrived without a leaver crew id. The
        /// payroll-period check runs only while this is true.
        /// </summary>
        public bool IsSignOff
        {
            get
            {
                return Entity != null ? Entity.IsSignOff : false;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsSignOff, value))
                    {
                        Entity.IsSignOff = value;
                        AddConditionalIsDirty();
                        OnIsSignOffChanged();
                    }
                    RaisePropertyChanged(() => IsSignOff);
                }
            }
        }

        /// <summary>
        /// Read only by the contract length unit rule, and that rule is registered only when the
        /// row is not a crew transfer.
        /// </summary>
        public bool IsSignOn
        {
            get
            {
                return Entity != null ? Entity.IsSignOn : false;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsSignOn, value))
                    {
                        Entity.IsSignOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsSignOn);
                }
            }
        }

        /// <summary>
        /// A non-blank value makes the load-time rank comparison run. Together with
        /// OffSignerIsOverlapping, it also lets GetOnboardDetailsForOverlap request details by this
        /// id.
        /// </summary>
        public string OnSignerServiceId
        {
            get
            {
                return Entity != null ? Entity.OnSignerServiceId : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OnSignerServiceId, value))
                    {
                        Entity.OnSignerServiceId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OnSignerServiceId);
                }
            }
        }

        /// <summary>
        /// Drives the joiner image request, the training list request, and the policy-tab
        /// navigation together with its can-execute test. Under the crew-change rules it also makes
        /// ContractStartDate required once it holds a value.
        /// </summary>
        public string OnSignerCrewId
        {
            get
            {
                return Entity != null ? Entity.OnSignerCrewId : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OnSignerCrewId, value))
                    {
                        Entity.OnSignerCrewId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OnSignerCrewId);
                }
            }
        }

        public string OnSignerFirstName
        {
            get
            {
                return Entity != null ? Entity.OnSignerFirstName : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OnSignerFirstName, value))
                    {
                        Entity.OnSignerFirstName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OnSignerFirstName);
                }
            }
        }

        public string OnSignerLastName
        {
            get
            {
                return Entity != null ? Entity.OnSignerLastName : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OnSignerLastName, value))
                    {
                        Entity.OnSignerLastName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OnSignerLastName);
                }
            }
        }

        /// <summary>
        /// Compared with BerthRankId only at load, so IsRankConflict does not follow later edits to
        /// this value.
        /// </summary>
        public string OnSignerRankId
        {
            get
            {
                return Entity != null ? Entity.OnSignerRankId : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OnSignerRankId, value))
                    {
                        Entity.OnSignerRankId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OnSignerRankId);
                }
            }
        }

        public bool IsUpdateOnSignerRank
        {
            get
            {
                return Entity != null ? Entity.IsUpdateOnSignerRank : false;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsUpdateOnSignerRank, value))
                    {
                        Entity.IsUpdateOnSignerRank = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsUpdateOnSignerRank);
                }
            }
        }

        /// <summary>
        /// Must equal "PHL" exactly, including case, because a plain string equality decides both
        /// the APS lock and its visibility in SetCrewLockFromVesselConfigDetails.
        /// </summary>
        public string OnSignerNationality
        {
            get
            {
                return Entity != null ? Entity.OnSignerNationality : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OnSignerNationality, value))
                    {
                        Entity.OnSignerNationality = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OnSignerNationality);
                }
            }
        }

        public string OnSignerCountry
        {
            get
            {
                return Entity != null ? Entity.OnSignerCountry : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OnSignerCountry, value))
                    {
                        Entity.OnSignerCountry = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OnSignerCountry);
                }
            }
        }

        /// <summary>
        /// OnOnSignerTravelDaysChanged, UpdateOnSignerSignOnDate and UpdateOnSignerOverlapDays read
        /// this date. Validation rejects a null value or a date after today.
        /// </summary>
        public DateTime? SignOnDate
        {
            get
            {
                return Entity == null ? null : Entity.SignOnDate;
            }

            set
            {
                if (Entity != null)
                {
                    // The value is normalised in the same way as SignOffDate, so time-of-day
                    // differences never count as a change.
                    OnSignOnDateChanging(ref value);
                    if (!object.Equals(Entity.SignOnDate, value))
                    {
                        Entity.SignOnDate = value;
                        AddConditionalIsDirty();
                        // This rebuilds the joiner's dates from the changed sign-on date.
                        OnSignOnDateChanged();
                    }
                    RaisePropertyChanged(() => SignOnDate);
                }
            }
        }

        /// <summary>
        /// OnOnSignerTravelDaysChanged and UpdateOnSignerSignOnDate derive this as SignOnDate minus
        /// OnSignerTravelDays. Under the crew-change rules it becomes required once a joiner crew
        /// id is set.
        /// </summary>
        public DateTime? ContractStartDate
        {
            get
            {
                return Entity == null ? null : Entity.ContractStartDate;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ContractStartDate, value))
                    {
                        Entity.ContractStartDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ContractStartDate);
                }
            }
        }

        /// <summary>
        /// OnInitialised seeds this from the leaver's default travel days, and
        /// GetOnboardDetailsForOverlap later replaces it with the onboard transit days. Each real
        /// change moves ContractStartDate.
        /// </summary>
        public int? OnSignerTravelDays
        {
            get
            {
                return Entity == null ? null : Entity.OnSignerTravelDays;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OnSignerTravelDays, value))
                    {
                        Entity.OnSignerTravelDays = value;
                        AddConditionalIsDirty();
                        // This moves ContractStartDate back from SignOnDate by the new number of
                        // travel days.
                        OnOnSignerTravelDaysChanged();
                    }
                    RaisePropertyChanged(() => OnSignerTravelDays);
                }
            }
        }

        /// <summary>
        /// Written by UpdateOnSignerOverlapDays. It is zero when there is no leaver service id or
        /// when either date is missing.
        /// </summary>
        public int OverlapDays
        {
            get
            {
                return Entity != null ? Entity.OverlapDays : 0;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OverlapDays, value))
                    {
                        Entity.OverlapDays = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OverlapDays);
                }
            }
        }

        /// <summary>
        /// Copied once into OnSignerContractLength at load. GetOnboardDetailsForOverlap updates
        /// that copy, not this entity value.
        /// </summary>
        public int ContractLength
        {
            get
            {
                return Entity != null ? Entity.ContractLength : 0;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ContractLength, value))
                    {
                        Entity.ContractLength = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ContractLength);
                }
            }
        }

        /// <summary>
        /// GetOnboardDetailsForOverlap overwrites this value. Under the crew-change rules, null
        /// fails when IsSignOn is true and the row does not overlap. An empty string passes,
        /// because the rule tests only for null.
        /// </summary>
        public string ContractLengthUnit
        {
            get
            {
                return Entity != null ? Entity.ContractLengthUnit : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ContractLengthUnit, value))
                    {
                        Entity.ContractLengthUnit = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ContractLengthUnit);
                }
            }
        }

        public string OffSignerPlanningStatusId
        {
            get
            {
                return Entity != null ? Entity.OffSignerPlanningStatusId : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OffSignerPlanningStatusId, value))
                    {
                        Entity.OffSignerPlanningStatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OffSignerPlanningStatusId);
                }
            }
        }

        public bool IsBerthExpired
        {
            get
            {
                return Entity != null ? Entity.IsBerthExpired : false;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsBerthExpired, value))
                    {
                        Entity.IsBerthExpired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsBerthExpired);
                }
            }
        }

        public DateTime? OverlapStartDate
        {
            get
            {
                return Entity == null ? null : Entity.OverlapStartDate;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OverlapStartDate, value))
                    {
                        Entity.OverlapStartDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OverlapStartDate);
                }
            }
        }

        public bool? OverwriteOverlappingRecords
        {
            get
            {
                return Entity == null ? null : Entity.OverwriteOverlappingRecords;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OverwriteOverlappingRecords, value))
                    {
                        Entity.OverwriteOverlappingRecords = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OverwriteOverlappingRecords);
                }
            }
        }

        public bool IsRelieverOnBoard
        {
            get
            {
                return Entity != null ? Entity.IsRelieverOnBoard : false;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsRelieverOnBoard, value))
                    {
                        Entity.IsRelieverOnBoard = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsRelieverOnBoard);
                }
            }
        }

        /// <summary>
        /// Above zero, this enables GetCrewTrainingDetailsCommand. At zero, the training list
        /// cannot be requested through the command.
        /// </summary>
        public int AllTrainingCount
        {
            get
            {
                return Entity != null ? Entity.AllTrainingCount : 0;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AllTrainingCount, value))
                    {
                        Entity.AllTrainingCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AllTrainingCount);
                }
            }
        }

        /// <summary>
        /// Feeds IsMandatoryTrainingIncomplete, but this setter raises a notice only for its own
        /// name.
        /// </summary>
        public int MandatoryTrainingCount
        {
            get
            {
                return Entity != null ? Entity.MandatoryTrainingCount : 0;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MandatoryTrainingCount, value))
                    {
                        Entity.MandatoryTrainingCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MandatoryTrainingCount);
                }
            }
        }

        public bool IsMandatoryTrainingIncomplete
        {
            // This is true whenever MandatoryTrainingCount is above zero. It raises no change
            // notice of its own, so bindings refresh it only when the whole object is re-read.
            get { return MandatoryTrainingCount > 0; }
        }

        /// <summary>
        /// Feeds IsOnsignerCrewEditable. That derived property is not announced again when this
        /// flag changes.
        /// </summary>
        public bool IsOnsignerCrewTPA
        {
            get
            {
                return Entity != null ? Entity.IsOnsignerCrewTPA : false;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsOnsignerCrewTPA, value))
                    {
                        Entity.IsOnsignerCrewTPA = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsOnsignerCrewTPA);
                }
            }
        }

        public bool IsOnsignerCrewEditable
        {
            // A TPA user may edit the joiner only when that crew is also TPA. A non-TPA user may
            // edit any joiner. Both cases also need IsEditOnSignerRecordAllowed.
            get { return ((IsUserTPA && IsOnsignerCrewTPA) || !IsUserTPA) && IsEditOnSignerRecordAllowed; }
        }

        public bool IsOffsignerCrewTPA
        {
            get
            {
                return Entity != null ? Entity.IsOffsignerCrewTPA : false;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsOffsignerCrewTPA, value))
                    {
                        Entity.IsOffsignerCrewTPA = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsOffsignerCrewTPA);
                }
            }
        }

        public bool IsOffsignerCrewEditable
        {
            // This follows the same TPA rule as IsOnsignerCrewEditable, applied to the leaver and
            // IsEditOffSignerRecordAllowed.
            get { return ((IsUserTPA && IsOffsignerCrewTPA) || !IsUserTPA) && IsEditOffSignerRecordAllowed; }
        }

        /// <summary>
        /// When this is false, both editable properties come down to their record-allowed flags
        /// alone, whatever the crew TPA flags hold.
        /// </summary>
        public bool IsUserTPA
        {
            get
            {
                return Entity != null ? Entity.IsUserTPA : false;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsUserTPA, value))
                    {
                        Entity.IsUserTPA = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsUserTPA);
                }
            }
        }

        /// <summary>
        /// Compared with TotalPolicyCount once at load to set IsAllPolicySigned. Later changes to
        /// either count leave that flag as it was.
        /// </summary>
        public int AgreedPolicyCount
        {
            get
            {
                return Entity != null ? Entity.AgreedPolicyCount : 0;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AgreedPolicyCount, value))
                    {
                        Entity.AgreedPolicyCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AgreedPolicyCount);
                }
            }
        }

        public int TotalPolicyCount
        {
            get
            {
                return Entity != null ? Entity.TotalPolicyCount : 0;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TotalPolicyCount, value))
                    {
                        Entity.TotalPolicyCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalPolicyCount);
                }
            }
        }

        public bool IsCrewNTBR
        {
            get
            {
                // Only these two NTBR status ids count. A null or any other id gives false. This
                // raises no notice when NTBRStatusId changes.
                return NTBRStatusId == "VSHP00000001" || NTBRStatusId == "VSHP00000003";
            }
        }

        public DateTime? OnSignerSignOnDate
        {
            get
            {
                return Entity == null ? null : Entity.OnSignerSignOnDate;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OnSignerSignOnDate, value))
                    {
                        Entity.OnSignerSignOnDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OnSignerSignOnDate);
                }
            }
        }

        /// <summary>
        /// Read only at load to seed both travel-day properties. A null default gives 1 day to each
        /// of them.
        /// </summary>
        public int? OffSignerDefaultTravelDays
        {
            get
            {
                return Entity == null ? null : Entity.OffSignerDefaultTravelDays;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OffSignerDefaultTravelDays, value))
                    {
                        Entity.OffSignerDefaultTravelDays = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OffSignerDefaultTravelDays);
                }
            }
        }

        public string CrewOwnerPoolId
        {
            get
            {
                return Entity != null ? Entity.CrewOwnerPoolId : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewOwnerPoolId, value))
                    {
                        Entity.CrewOwnerPoolId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewOwnerPoolId);
                }
            }
        }

        public string RelieverOwnerPoolId
        {
            get
            {
                return Entity != null ? Entity.RelieverOwnerPoolId : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RelieverOwnerPoolId, value))
                    {
                        Entity.RelieverOwnerPoolId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RelieverOwnerPoolId);
                }
            }
        }

        public bool? IsTorvalixRequired
        {
            get
            {
                return Entity == null ? null : Entity.IsTorvalixRequired;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsTorvalixRequired, value))
                    {
                        Entity.IsTorvalixRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsTorvalixRequired);
                }
            }
        }

        public string RelieverTorvalixJobId
        {
            get
            {
                return Entity != null ? Entity.RelieverTorvalixJobId : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RelieverTorvalixJobId, value))
                    {
                        Entity.RelieverTorvalixJobId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RelieverTorvalixJobId);
                }
            }
        }

        public string RelieverTorvalixStatusId
        {
            get
            {
                return Entity != null ? Entity.RelieverTorvalixStatusId : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RelieverTorvalixStatusId, value))
                    {
                        Entity.RelieverTorvalixStatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RelieverTorvalixStatusId);
                }
            }
        }

        public string RelieverTorvalixStatusDescription
        {
            get
            {
                return Entity != null ? Entity.RelieverTorvalixStatusDescription : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RelieverTorvalixStatusDescription, value))
                    {
                        Entity.RelieverTorvalixStatusDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RelieverTorvalixStatusDescription);
                }
            }
        }

        public string RelieverTorvalixStatusShortCode
        {
            get
            {
                return Entity != null ? Entity.RelieverTorvalixStatusShortCode : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RelieverTorvalixStatusShortCode, value))
                    {
                        Entity.RelieverTorvalixStatusShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RelieverTorvalixStatusShortCode);
                }
            }
        }

        public string RelieverTorvalixStatusColorCode
        {
            get
            {
                return Entity != null ? Entity.RelieverTorvalixStatusColorCode : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RelieverTorvalixStatusColorCode, value))
                    {
                        Entity.RelieverTorvalixStatusColorCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RelieverTorvalixStatusColorCode);
                }
            }
        }

        public string RelieverTorvalixMissingRemarks
        {
            get
            {
                return Entity != null ? Entity.RelieverTorvalixMissingRemarks : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RelieverTorvalixMissingRemarks, value))
                    {
                        Entity.RelieverTorvalixMissingRemarks = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RelieverTorvalixMissingRemarks);
                }
            }
        }

        public string HeaderStatusId
        {
            get
            {
                return Entity != null ? Entity.HeaderStatusId : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.HeaderStatusId, value))
                    {
                        Entity.HeaderStatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HeaderStatusId);
                }
            }
        }

        public string HeaderStatusDesc
        {
            get
            {
                return Entity != null ? Entity.HeaderStatusDesc : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.HeaderStatusDesc, value))
                    {
                        Entity.HeaderStatusDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HeaderStatusDesc);
                }
            }
        }

        public string HeaderStatusShortCode
        {
            get
            {
                return Entity != null ? Entity.HeaderStatusShortCode : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.HeaderStatusShortCode, value))
                    {
                        Entity.HeaderStatusShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HeaderStatusShortCode);
                }
            }
        }

        public string HeaderStatusColorCode
        {
            get
            {
                return Entity != null ? Entity.HeaderStatusColorCode : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.HeaderStatusColorCode, value))
                    {
                        Entity.HeaderStatusColorCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HeaderStatusColorCode);
                }
            }
        }

        /// <summary>
        /// Read at load to choose NotToBeReEmployedIcon, and on every read of IsCrewNTBR. Changing
        /// it updates neither the icon nor a notice for IsCrewNTBR.
        /// </summary>
        public string NTBRStatusId
        {
            get
            {
                return Entity != null ? Entity.NTBRStatusId : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NTBRStatusId, value))
                    {
                        Entity.NTBRStatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NTBRStatusId);
                }
            }
        }

        public string NTBRShortCode
        {
            get
            {
                return Entity != null ? Entity.NTBRShortCode : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NTBRShortCode, value))
                    {
                        Entity.NTBRShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NTBRShortCode);
                }
            }
        }

        public string NTBRStatusDesc
        {
            get
            {
                return Entity != null ? Entity.NTBRStatusDesc : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NTBRStatusDesc, value))
                    {
                        Entity.NTBRStatusDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NTBRStatusDesc);
                }
            }
        }

        public string NTBRColorCode
        {
            get
            {
                return Entity != null ? Entity.NTBRColorCode : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NTBRColorCode, value))
                    {
                        Entity.NTBRColorCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NTBRColorCode);
                }
            }
        }

        public bool IsRankTemporary
        {
            get
            {
                return Entity != null ? Entity.IsRankTemporary : false;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsRankTemporary, value))
                    {
                        Entity.IsRankTemporary = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsRankTemporary);
                }
            }
        }

        /// <summary>
        /// Counts in IsRelieverLocked every time SetCrewLockFromVesselConfigDetails runs, whatever
        /// the vessel configuration holds.
        /// </summary>
        public bool IsRelieverLockedForWageScale
        {
            get
            {
                return Entity != null ? Entity.IsRelieverLockedForWageScale : false;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsRelieverLockedForWageScale, value))
                    {
                        Entity.IsRelieverLockedForWageScale = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsRelieverLockedForWageScale);
                }
            }
        }

        /// <summary>
        /// SetCrewLockFromVesselConfigDetails can only keep or clear this flag. It must already be
        /// true before that call for the CBA lock to apply.
        /// </summary>
        public bool IsRelieverLockedForCBAMissing
        {
            get
            {
                return Entity != null ? Entity.IsRelieverLockedForCBAMissing : false;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsRelieverLockedForCBAMissing, value))
                    {
                        Entity.IsRelieverLockedForCBAMissing = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsRelieverLockedForCBAMissing);
                }
            }
        }

        /// <summary>
        /// Matched against the on-contract and temporary-contract keys. For those two types, the
        /// vessel's TPA-owner exclusion waives the contract and CBA locks.
        /// </summary>
        public string OnSignerEmployemntType
        {
            get
            {
                return Entity != null ? Entity.OnSignerEmployemntType : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OnSignerEmployemntType, value))
                    {
                        Entity.OnSignerEmployemntType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OnSignerEmployemntType);
                }
            }
        }

        public string WageScaleId
        {
            get
            {
                return Entity != null ? Entity.WageScaleId : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.WageScaleId, value))
                    {
                        Entity.WageScaleId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WageScaleId);
                }
            }
        }

        /// <summary>
        /// A signed contract removes the contract-signing lock, and a permanent contract removes it
        /// whatever this flag holds.
        /// </summary>
        public bool IsOnSignerContractSigned
        {
            get
            {
                return Entity != null ? Entity.IsOnSignerContractSigned : false;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsOnSignerContractSigned, value))
                    {
                        Entity.IsOnSignerContractSigned = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsOnSignerContractSigned);
                }
            }
        }

        public bool IsOnSignerContractUploaded
        {
            get
            {
                return Entity != null ? Entity.IsOnSignerContractUploaded : false;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsOnSignerContractUploaded, value))
                    {
                        Entity.IsOnSignerContractUploaded = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsOnSignerContractUploaded);
                }
            }
        }

        public string RelieverContractId
        {
            get
            {
                return Entity != null ? Entity.RelieverContractId : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RelieverContractId, value))
                    {
                        Entity.RelieverContractId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RelieverContractId);
                }
            }
        }

        /// <summary>
        /// True waives the signing, attachment and CBA locks and hides their validation markers. It
        /// does not affect the APS or wage-scale locks.
        /// </summary>
        public bool IsPermanentContract
        {
            get
            {
                return Entity != null ? Entity.IsPermanentContract : false;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsPermanentContract, value))
                    {
                        Entity.IsPermanentContract = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsPermanentContract);
                }
            }
        }

        public string SetDPLocation
        {
            get
            {
                return Entity != null ? Entity.SetDPLocation : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SetDPLocation, value))
                    {
                        Entity.SetDPLocation = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SetDPLocation);
                }
            }
        }

        /// <summary>
        /// A null value counts as zero in the APS lock test, so it never locks the joiner on its
        /// own.
        /// </summary>
        public int? OnsignerAPSValidationsCount
        {
            get
            {
                return Entity == null ? null : Entity.OnsignerAPSValidationsCount;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OnsignerAPSValidationsCount, value))
                    {
                        Entity.OnsignerAPSValidationsCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OnsignerAPSValidationsCount);
                }
            }
        }

        /// <summary>
        /// Split into APSErrorDescList only at load. A later change to this text does not rebuild
        /// the list.
        /// </summary>
        public string OnsignerAPSValidationDesc
        {
            get
            {
                return Entity != null ? Entity.OnsignerAPSValidationDesc : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OnsignerAPSValidationDesc, value))
                    {
                        Entity.OnsignerAPSValidationDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OnsignerAPSValidationDesc);
                }
            }
        }

        /// <summary>
        /// Holds the entity's pay id. The payroll check does not read it; it tests the PayId on
        /// OffsignerCrewPayPeriodDetails instead.
        /// </summary>
        public string PayId
        {
            get
            {
                return Entity != null ? Entity.PayId : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PayId, value))
                    {
                        Entity.PayId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PayId);
                }
            }
        }

        public int? OnSignerBerthLeavePeriod
        {
            get
            {
                return Entity == null ? null : Entity.OnSignerBerthLeavePeriod;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OnSignerBerthLeavePeriod, value))
                    {
                        Entity.OnSignerBerthLeavePeriod = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OnSignerBerthLeavePeriod);
                }
            }
        }

        public string OnSignerBerthLeavePeriodUnit
        {
            get
            {
                return Entity != null ? Entity.OnSignerBerthLeavePeriodUnit : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OnSignerBerthLeavePeriodUnit, value))
                    {
                        Entity.OnSignerBerthLeavePeriodUnit = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OnSignerBerthLeavePeriodUnit);
                }
            }
        }

        public string OnSignerSetExternalRecordId
        {
            get
            {
                return Entity != null ? Entity.OnSignerSetExternalRecordId : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OnSignerSetExternalRecordId, value))
                    {
                        Entity.OnSignerSetExternalRecordId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OnSignerSetExternalRecordId);
                }
            }
        }

        public string OffSignerSetExternalRecordId
        {
            get
            {
                return Entity != null ? Entity.OffSignerSetExternalRecordId : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OffSignerSetExternalRecordId, value))
                    {
                        Entity.OffSignerSetExternalRecordId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OffSignerSetExternalRecordId);
                }
            }
        }

        /// <summary>
        /// Backing field for the lazily built training command. Cleanup resets it to null.
        /// </summary>
        RelayCommand _getCrewTrainingDetailsCommand;

        public RelayCommand GetCrewTrainingDetailsCommand
        {
            // The command is created on first read. Cleanup clears the field, so a later read
            // builds a new command.
            get { return _getCrewTrainingDetailsCommand ?? (_getCrewTrainingDetailsCommand = new RelayCommand(GetCrewTrainingDetails, CanGetCrewTrainingDetails)); }
        }

        /// <summary>
        /// Built lazily like the training command. Its can-execute test reads OnSignerCrewId and
        /// OffSignerIsOverlapping each time it is queried.
        /// </summary>
        RelayCommand _navigateToPolicyAssigmentTabCommand;

        public RelayCommand NavigateToPolicyAssigmentTabCommand
        {
            get { return _navigateToPolicyAssigmentTabCommand ?? (_navigateToPolicyAssigmentTabCommand = new RelayCommand(NavigateToPolicyAssigmentTab, CanNavigateToPolicyAssigmentTab)); }
        }

        /// <summary>
        /// Wraps an existing entity with both transfer flags left false, so CreateValidations
        /// registers the crew-change-only rules as well.
        /// </summary>
        public CrewChangeDetailViewModel(CrewChangeDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Starts from a new CrewChangeDetail. OnInitialised still runs against it, so the new
        /// entity's values seed the travel days and set the baseline sign-off date.
        /// </summary>
        public CrewChangeDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new CrewChangeDetail(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Set only by the transfer-aware constructor. It decides whether the crew-change-only
        /// rules are registered, and it is also part of the reset-date choice in
        /// ValidatePayrollPeriodDate.
        /// </summary>
        readonly bool _isTransferCrew;

        /// <summary>
        /// Selects the date the sign-off rule compares against, the reset date and the wording of
        /// the payroll message.
        /// </summary>
        readonly bool _isTransferCrewTab;

        /// <summary>
        /// Baseline sign-off date, taken at the end of OnInitialised. A null baseline switches the
        /// payroll check off, because that check requires HasValue.
        /// </summary>
        public DateTime? _previousSignOffDate;

        /// <summary>
        /// The transfer flags are set before OnInitialised because CreateValidations reads
        /// _isTransferCrew once, when the validation rules are registered. Setting a flag after
        /// construction would not change which rules exist.
        /// </summary>
        public CrewChangeDetailViewModel(CrewChangeDetail entity, INavigationContext context, bool isStartMarkingDirty, bool isTransferCrew = false, bool isTransferCrewTab = false)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // A call with exactly three arguments binds to the first constructor, because C#
            // prefers the overload that needs no default arguments. Both paths leave the transfer
            // flags false.
            _isTransferCrew = isTransferCrew;
            _isTransferCrewTab = isTransferCrewTab;
            OnInitialised();
        }

        /// <summary>
        /// Runs once per construction. Order matters here: setters called in this method trigger
        /// their handlers, and the last two steps record the baseline and open the payroll check.
        /// </summary>
        private void OnInitialised()
        {
            CreateValidations();

            // A joiner whose rank differs from the berth rank is flagged as a rank conflict.
            if (!string.IsNullOrWhiteSpace(OnSignerServiceId) && !BerthRankId.Equals(OnSignerRankId))
            {
                // No branch here sets the flag back to false, so once set at load it stays set
                // until something outside assigns IsRankConflict.
                IsRankConflict = true;
            }

            // When a service id comes without a leaver crew id, the id is kept aside and cleared
            // from the entity, and the row is treated as a sign-off.
            // UpdateOffsignerServiceIdIfNecessary later writes the kept id back.
            if (!string.IsNullOrWhiteSpace(OffSignerServiceId) && string.IsNullOrWhiteSpace(OffSignerCrewId))
            {
                // The original id is saved first because the setter call below replaces the entity
                // value with null.
                _offsignerServiceId = OffSignerServiceId;
                _updateOffSignerServiceId = true;
                // Clearing through the setter means GetPayPeriodDetails and
                // UpdateOnSignerOverlapDays see no leaver service id until
                // UpdateOffsignerServiceIdIfNecessary writes it back to the entity.
                OffSignerServiceId = null;
                // Going through the setter also calls OnIsSignOffChanged whenever the stored flag
                // was false.
                IsSignOff = true;
            }

            // The joiner's contract length copy starts from the entity's ContractLength.
            // GetOnboardDetailsForOverlap may replace it later.
            OnSignerContractLength = ContractLength;
            // Sign-on is restricted when the same crew id appears as both leaver and joiner.
            IsSignOnRestricted = !string.IsNullOrWhiteSpace(OffSignerCrewId) && !string.IsNullOrWhiteSpace(OnSignerCrewId) && string.Equals(OffSignerCrewId, OnSignerCrewId);
            // Both travel-day fields start from the leaver's default, or 1 when none is set. Each
            // setter recomputes its contract date only if the value differs from the stored one.
            OffSignerTravelDays = OffSignerDefaultTravelDays.HasValue ? OffSignerDefaultTravelDays.Value : 1;
            // Both use the leaver's default. Example: with no default and an entity holding
            // OffSignerTravelDays 3, the value becomes 1, ContractEndDate becomes SignOffDate plus
            // 1 day, and ContractStartDate becomes SignOnDate minus 1 day.
            OnSignerTravelDays = OffSignerDefaultTravelDays.HasValue ? OffSignerDefaultTravelDays.Value : 1;
            // This must run after the travel days are set, because the vacation dates depend on
            // OffSignerTravelDays.
            CalculateOffSignerTransitAndVacationDates();

            // Every policy counts as signed when the agreed count equals the total, and this
            // includes zero of zero.
            IsAllPolicySigned = AgreedPolicyCount.Equals(TotalPolicyCount);
            // Only the MustNotLose status picks the first icon name. Every other NTBR id, null
            // included, gets the second.
            NotToBeReEmployedIcon = NTBRStatusId == EnumsHelper.GetKeyValue(CrewNTBRStatus.MustNotLose) ? "AuthorisedGeometry" : "MarkAsIgnoredGeometry";
            // This tooltip text is fixed at load, and nothing in this class changes it later.
            LockIconToolTip = "Onsigner is locked. Please click on (i) button for more details.";

            if (!string.IsNullOrWhiteSpace(OnsignerAPSValidationDesc))
            {
                // Each comma-separated part is trimmed and kept as one list entry. Adjacent commas
                // give empty entries.
                APSErrorDescList = OnsignerAPSValidationDesc.Split(',').Select(x => x.Trim()).ToList();

            }

            // This is captured last, after any recalculation during start-up. It is the baseline
            // that the sign-off validation and the payroll check compare against, so later edits
            // must not overwrite it.
            _previousSignOffDate = SignOffDate;
            // Set last so that ValidatePayrollPeriodDate, which requires this flag, stays off for
            // any sign-off change made while loading.
            IsInitialLoadDone = true;
        }

        #region NotifyProperty
        private string _onSignerLockIconToolTip;

        private string _offSignerLockIconToolTip;

        /// <summary>
        /// Holds the decoded joiner photo. Cleanup drops the reference directly, without raising a
        /// notice.
        /// </summary>
        private ImageSource _onSignerCrewImage;

        private ImageSource _offSignerCrewImage;

        private bool _isRankConflict;

        private bool _isRankTemporarySelected;

        /// <summary>
        /// Kept apart from the entity's ContractLength, so changes here neither reach the entity
        /// nor call AddConditionalIsDirty.
        /// </summary>
        private int? _onsignerContractLength;

        private bool _isSignOnRestricted;

        /// <summary>
        /// GetCrewTrainingDetails replaces this list as a whole, and Cleanup clears it.
        /// </summary>
        private List<CrewTrainingNeedDetailViewModel> _crewTrainingNeedDetailList;

        #region Workaround properties

        /// <summary>
        /// Holds the service id removed from the entity at load, until
        /// UpdateOffsignerServiceIdIfNecessary writes it back.
        /// </summary>
        private string _offsignerServiceId;

        /// <summary>
        /// Set only at load and never cleared, so every call to UpdateOffsignerServiceIdIfNecessary
        /// writes the kept id again.
        /// </summary>
        private bool _updateOffSignerServiceId;

        #endregion

        private bool _isAllPolicySigned;

        private string _notToBeReEmployedIcon;

        /// <summary>
        /// Computed by SetCrewLockFromVesselConfigDetails, and false until that method runs.
        /// </summary>
        private bool _isRelieverLocked;

        private string _lockIconToolTip;

        /// <summary>
        /// Assigned from outside this class. A null value switches off the sign-off versus transfer
        /// date check.
        /// </summary>
        private DateTime? _transferDate;
        /// <summary>
        /// Null until GetPayPeriodDetails completes, which keeps the payroll check off until then.
        /// </summary>
        private PayPeriodDetails _offsignerCrewPayPeriodDetails;
        /// <summary>
        /// The vacation and transit dates live only in this view model and are never written to the
        /// entity.
        /// </summary>
        private DateTime? _offSignerVacationStartDate;
        private DateTime? _offSignerVacationEndDate;
        private DateTime? _offSignerTransitStartDate;
        private bool _isInitialLoadDone;

        /// <summary>
        /// Unlike the entity-backed properties, this setter and the other local ones below always
        /// raise a notice, and they never compare values or call AddConditionalIsDirty.
        /// </summary>
        public int? OnSignerContractLength
        {
            get
            {
                return _onsignerContractLength;
            }
            set
            {
                _onsignerContractLength = value;
                RaisePropertyChanged(() => OnSignerContractLength);
            }
        }

        /// <summary>
        /// Stays null when the APS description is blank at load, so bindings get no list rather
        /// than an empty one.
        /// </summary>
        public List<string> APSErrorDescList
        {
            get
            {
                return _apsErrorDescList;
            }
            set
            {
                _apsErrorDescList = value;
                RaisePropertyChanged(() => APSErrorDescList);
            }
        }

        /// <summary>
        /// GetPayPeriodDetails sets this to null when it starts and to the first returned record
        /// when it ends.
        /// </summary>
        public PayPeriodDetails OffsignerCrewPayPeriodDetails
        {
            get
            {
                return _offsignerCrewPayPeriodDetails;
            }
            set
            {
                _offsignerCrewPayPeriodDetails = value;
                RaisePropertyChanged(() => OffsignerCrewPayPeriodDetails);
            }
        }

        public DateTime? OffSignerVacationStartDate
        {
            get
            {
                return _offSignerVacationStartDate;
            }
            set
            {
                _offSignerVacationStartDate = value;
                RaisePropertyChanged(() => OffSignerVacationStartDate);
            }
        }

        public DateTime? OffSignerVacationEndDate
        {
            get
            {
                return _offSignerVacationEndDate;
            }
            set
            {
                _offSignerVacationEndDate = value;
                RaisePropertyChanged(() => OffSignerVacationEndDate);
            }
        }

        /// <summary>
        /// Written only when travel days are above zero, so it can keep a value from an earlier
        /// calculation.
        /// </summary>
        public DateTime? OffSignerTransitStartDate
        {
            get
            {
                return _offSignerTransitStartDate;
            }
            set
            {
                _offSignerTransitStartDate = value;
                RaisePropertyChanged(() => OffSignerTransitStartDate);
            }
        }

        /// <summary>
        /// Setting this back to false from outside would switch the payroll check off again.
        /// </summary>
        public bool IsInitialLoadDone
        {
            get
            {
                return _isInitialLoadDone;
            }
            set
            {
                _isInitialLoadDone = value;
                RaisePropertyChanged(() => IsInitialLoadDone);
            }
        }

        #endregion

        /// <summary>
        /// These four visibility flags are written only when a vessel configuration is given. A
        /// null configuration keeps their previous values.
        /// </summary>
        private bool _isSignedContractValidationVisible;

        private bool _isContractUploadedValidationVisible;

        private bool _isCBAValidationVisible;

        private bool _isAPSValidationVisible;

        /// <summary>
        /// Backs APSErrorDescList. Cleanup clears and releases it.
        /// </summary>
        private List<string> _apsErrorDescList;

        #region Event Handlers

        /// <summary>
        /// Works on the ref parameter, so the setter compares and stores the normalised value. A
        /// null value passes through unchanged.
        /// </summary>
        private void OnSignOffDateChanging(ref DateTime? value)
        {
            if (value.HasValue)
            {
                // Example: 14:30 on 10 Mar with local kind becomes 00:00 on 10 Mar with
                // unspecified kind.
                value = DateTime.SpecifyKind(value.Value.Date, DateTimeKind.Unspecified);
            }
        }

        /// <summary>
        /// Runs only when the normalised sign-off date differs from the stored one.
        /// </summary>
        private void OnSignOffDateChanged()
        {
            // The contract end date and overlap days are derived before the vacation dates, and
            // the vacation dates read the new sign-off date.
            UpdateOffSignerSignOffDate();
            // This needs the leaver service id. If that id was moved aside at load, the result
            // here is zero days.
            UpdateOnSignerOverlapDays();
            CalculateOffSignerTransitAndVacationDates();

            // A sign-off earlier than the leaver's sign-on is pulled up to the sign-on date.
            // Assigning through the setter reruns this handler once with the clamped value, and
            // the condition is then false.
            if (SignOffDate < OffSignerSignOnDate)
            {
                // The inner run repeats the whole chain, ValidatePayrollPeriodDate included, with
                // the clamped value. The outer run then calls that check again, so one edit starts
                // it twice.
                SignOffDate = OffSignerSignOnDate;
            }

            // The payroll check comes last so that it sees the final, clamped sign-off date.
            ValidatePayrollPeriodDate();
        }

        /// <summary>
        /// With no sign-off date, the contract end date stays as it is. The vacation step still
        /// runs and also finds nothing to do.
        /// </summary>
        private void OnOffSignerTravelDaysChanged()
        {
            if (SignOffDate.HasValue)
            {
                if (OffSignerTravelDays.HasValue)
                {
                    // Example: a sign-off on 10 Mar with 2 travel days gives a contract end of 12
                    // Mar.
                    ContractEndDate = SignOffDate.Value.AddDays(OffSignerTravelDays.Value);
                }
                else
                {
                    ContractEndDate = SignOffDate.Value;
                }
            }

            // The vacation dates are refreshed here because they add the travel days to the
            // sign-off date.
            CalculateOffSignerTransitAndVacationDates();
        }

        /// <summary>
        /// Example: 08:15 on 8 Mar with local kind becomes 00:00 on 8 Mar with unspecified kind. A
        /// null value passes through unchanged.
        /// </summary>
        private void OnSignOnDateChanging(ref DateTime? value)
        {
            if (value.HasValue)
            {
                value = DateTime.SpecifyKind(value.Value.Date, DateTimeKind.Unspecified);
            }
        }

        /// <summary>
        /// Uses the same formula as UpdateOnSignerSignOnDate, so a change to one should be made in
        /// both. Without a sign-on date, the contract start stays as it is.
        /// </summary>
        private void OnOnSignerTravelDaysChanged()
        {
            if (SignOnDate.HasValue)
            {
                if (OnSignerTravelDays.HasValue)
                {
                    // Example: a sign-on on 8 Mar with 2 travel days gives a contract start of 6
                    // Mar.
                    ContractStartDate = SignOnDate.Value.AddDays(-OnSignerTravelDays.Value);
                }
                else
                {
                    ContractStartDate = SignOnDate.Value;
                }
            }
        }
        #endregion Event Handlers


        #region Properties
        /// <summary>
        /// Requests pay period details for the leaver's current service id and keeps the first
        /// record returned. Cancellation leaves the property null. Any other exception reaches the
        /// caller after the busy count is released, and the property is also left null.
        /// </summary>
        public async Task GetPayPeriodDetails(CancellationToken token)
        {
            List<PayPeriodDetails> crewPayPeriodDetails = null;

            if (OffsignerCrewPayPeriodDetails != null)
            {
                // Old details are dropped before the call so that the payroll check cannot use
                // another service's data while the request is running.
                OffsignerCrewPayPeriodDetails = null;
            }

            // AddIsBusy and RemoveIsBusy are paired through finally, so the busy count is released
            // on success, cancellation or error.
            AddIsBusy();
            try
            {
                // If the service id was cleared at load, the request list holds a single null
                // entry.
                crewPayPeriodDetails = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPayPeriodDetails(new PayPeriodDetailRequest() { ServiceIds = new List<string>() { OffSignerServiceId } }, token);
            }
            catch (OperationCanceledException)
            {
                //intentionally ignored
            }
            finally
            {
                RemoveIsBusy();
            }

            // Only the first record is used, even though the request is built from a single
            // service id.
            OffsignerCrewPayPeriodDetails = crewPayPeriodDetails != null ? crewPayPeriodDetails.FirstOrDefault() : null;
        }

        /// <summary>
        /// Each rule returns an empty string to pass or a message to fail. The rules read live
        /// property values when evaluated, so they follow later edits, but the set of rules is
        /// fixed here.
        /// </summary>
        private void CreateValidations()
        {

            // Registered in every mode, crew transfer included.
            AddPropertyValidation(() => SignOffReasonId, () =>
            {
                string errorMessage = string.Empty;

                if (string.IsNullOrEmpty(SignOffReasonId))
                {
                    errorMessage = "Sign Off reason cannot be empty.";
                }

                return errorMessage;

            });

            AddPropertyValidation(() => ContractEndDate, () =>
            {
                // Example: a sign-off on 10 Mar with a contract end on 9 Mar fails. An end on 10
                // Mar passes, because equal dates are allowed.
                string errorMessage = string.Empty;

                if (!ContractEndDate.HasValue)
                {
                    errorMessage = "Contract End date cannot be empty.";
                    return errorMessage;
                }

                // If SignOffDate is null, this lifted comparison is false and the check passes.
                if (ContractEndDate < SignOffDate)
                {
                    errorMessage = "Contract End date cannot be less than Sign Off date.";
                    return errorMessage;
                }

                return errorMessage;

            });

            AddPropertyValidation(() => SignOffDate, () =>
            {
                string errorMessage = string.Empty;

                if (!SignOffDate.HasValue)
                {
                    errorMessage = "Sign Off date cannot be empty.";
                    return errorMessage;
                }

                // The checks below do not return early, so when several of them fail, the last
                // failing message is the one shown.
                if (SignOffDate > DateTime.Today)
                {
                    // SignOffDate is stored at midnight, so today passes and any later day fails.
                    errorMessage = "Sign Off date cannot be in future.";
                }

                // A null TransferDate makes this comparison false.
                if (SignOffDate > TransferDate)
                {
                    errorMessage = "Sign off date cannot be greater than transfer date";
                }

                // This applies only to an active leaver whose leave of type SignOn starts today or
                // later, and only for users who do not hold this security key.
                if (base.Entity.OffSignerSetActiveStatusId == Convert.ToInt32(EnumsHelper.GetKeyValue(CrewServiceActiveStatus.Active)) && base.Entity.OffSignerLeaveType == (int)LeaveType.SignOn && base.Entity.OffSignerLeaveStartDate >= DateTime.Today && !VMService.ModuleService.GetSecurityKey("Crew", "FBE21EFA-B5B1-4650-A3E5-CF44FC1ED8C1").Permission)
                {
                    // On the transfer tab, the date must equal ContractEndDate. Otherwise it must
                    // equal the sign-off date captured at load.
                    if (!object.Equals(SignOffDate, _isTransferCrewTab ? ContractEndDate : _previousSignOffDate))
                    {
                        // A date that fails this equality test is not then compared with the leave
                        // start date. Only an unchanged date reaches the next branch.
                        errorMessage = string.Format("{0} operation can't be performed with updated date of active service as the crew is active in the leave management.", _isTransferCrewTab ? "Crew transfer" : "Crew change");
                    }
                    else if (SignOffDate < base.Entity.OffSignerLeaveStartDate)
                    {
                        // Example: an unchanged sign-off of 5 Mar with leave starting on 7 Mar
                        // fails here.
                        errorMessage = "Sign off date cannot be less than leave start date.";
                    }
                }

                return errorMessage;

            });

            // Unlike the sign-off rule, no transfer date or leave checks apply to the sign-on
            // date.
            AddPropertyValidation(() => SignOnDate, () =>
            {
                string errorMessage = string.Empty;

                if (!SignOnDate.HasValue)
                {
                    errorMessage = "Sign on date cannot be empty.";
                    return errorMessage;
                }

                // Today passes and tomorrow fails, because the stored sign-on date carries no time
                // of day.
                if (SignOnDate > DateTime.Today)
                {
                    errorMessage = "Sign on date cannot be in future.";
                }

                return errorMessage;

            });

            // These rules are registered only for a crew change, not for a crew transfer, and this
            // choice is fixed when the object is constructed.
            if (!_isTransferCrew)
            {
                // Example: with a joiner crew id and no overlap, a sign-on on 8 Mar and a contract
                // start on 9 Mar fail. A start on 6 Mar, derived from 2 travel days, passes.
                AddPropertyValidation(() => ContractStartDate, () =>
                {
                    string errorMessage = string.Empty;

                    if (!string.IsNullOrWhiteSpace(OnSignerCrewId) && !ContractStartDate.HasValue)
                    {
                        errorMessage = "Contract Start date cannot be empty.";
                        return errorMessage;
                    }

                    // An overlapping leaver skips the order check between contract start and
                    // sign-on.
                    if (!string.IsNullOrWhiteSpace(OnSignerCrewId) && !OffSignerIsOverlapping && ContractStartDate > SignOnDate)
                    {
                        errorMessage = "Contract Start date cannot be greater than Sign On date.";
                    }

                    return errorMessage;

                });

                AddPropertyValidation(() => ContractLengthUnit, () =>
                {
                    string errorMessage = string.Empty;

                    // The unit is required only for a sign-on that does not overlap.
                    if (IsSignOn && !OffSignerIsOverlapping && ContractLengthUnit == null)
                    {
                        errorMessage = "Contract Length Unit cannot be empty.";
                    }
                    return errorMessage;
                });
            }
        }

        /// <summary>
        /// Fetches the joiner photo by crew id and decodes it through GetImage. A blank crew id
        /// skips the request. Exceptions other than cancellation propagate to the caller.
        /// </summary>
        private async Task GetOnSignerCrewImage(CancellationToken token)
        {
            if (!string.IsNullOrWhiteSpace(OnSignerCrewId))
            {
                ShipSureDocumentDownloadResponse result = null;
                try
                {
                    // Cancellation or an unsuccessful result leaves the current image unchanged.
                    result = await VMService.DataService.CrewingDataserviceAPI.GetCrewImage(new ShipSureDocumentDownloadRequest() { Identifier = OnSignerCrewId }, token);
                }
                catch (OperationCanceledException)
                {
                    //intentionally ignored
                }

                // A failed decode in GetImage returns null, and that null then replaces any
                // existing image.
                if (result != null && result.OperationSuccess)
                {
                    OnSignerCrewImage = GetImage(result.ByteStream);
                }
            }
        }

        /// <summary>
        /// Follows the same flow as the joiner loader, keyed by OffSignerCrewId and writing
        /// OffSignerCrewImage.
        /// </summary>
        private async Task GetOffSignerCrewImage(CancellationToken token)
        {
            if (!string.IsNullOrWhiteSpace(OffSignerCrewId))
            {
                ShipSureDocumentDownloadResponse result = null;
                try
                {
                    result = await VMService.DataService.CrewingDataserviceAPI.GetCrewImage(new ShipSureDocumentDownloadRequest() { Identifier = OffSignerCrewId }, token);
                }
                catch (OperationCanceledException)
                {
                    //intentionally ignored
                }
                if (result != null && result.OperationSuccess)
                {
                    OffSignerCrewImage = GetImage(result.ByteStream);
                }
            }
        }

        public async Task InitImagesAndOnboardDetailsAsync(CancellationToken token)
        {
            // Despite the name, this only loads the onboard details. The image loaders are not
            // called here.
            await GetOnboardDetailsForOverlap(token);
        }

        /// <summary>
        /// Returns null for a null or unreadable stream and for any decoding error. It takes
        /// ownership of the stream it is given and disposes it in every case.
        /// </summary>
        private BitmapImage GetImage(Stream result)
        {
            BitmapImage image = null;

            try
            {
                if (result != null && result.CanRead)
                {
                    // The stream is copied in 16 KB chunks into memory. OnLoad decodes the image
                    // during EndInit, so the image stays usable after the memory stream is
                    // disposed.
                    byte[] buffer = new byte[16384];
                    using (MemoryStream ms = new MemoryStream())
                    {
                        int read;
                        // Read returns 0 only at the end of the stream, which ends the loop. Each
                        // partial read is written with its real length.
                        while ((read = result.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            ms.Write(buffer, 0, read);
                        }

                        image = new BitmapImage();
                        // The copy leaves the position at the end, so it must be reset or the
                        // decoder would read nothing.
                        ms.Seek(0, SeekOrigin.Begin);
                        image.BeginInit();
                        image.CacheOption = BitmapCacheOption.OnLoad;
                        image.StreamSource = ms;
                        image.EndInit();
                    }
                }
            }
            catch (Exception)
            {
                //logging is not required here. Client's can see missing image with no error
            }
            finally
            {
                try
                {
                    if (result != null)
                    {
                        // The source stream is always disposed here, whether or not the image was
                        // decoded.
                        result.Dispose();
                    }
                }
                catch
                {
                    //intentionally consume any disposing exceptions
                }
            }

            return image;
        }

        /// <summary>
        /// Counts the days both crew share, from the joiner's sign-on up to the leaver's sign-off.
        /// </summary>
        private void UpdateOnSignerOverlapDays()
        {
            if (!string.IsNullOrWhiteSpace(OffSignerServiceId) && SignOffDate.HasValue && SignOnDate.HasValue)
            {
                // The count is inclusive and never negative. Example: a sign-off on 10 Mar and a
                // sign-on on 8 Mar give 3 days. A sign-on on 12 Mar gives 0.
                OverlapDays = Math.Max((SignOffDate.Value.Date - SignOnDate.Value.Date).Days + 1, 0);
            }
            else
            {
                OverlapDays = 0;
            }
        }

        /// <summary>
        /// Sets ContractStartDate to SignOnDate minus the joiner's travel days, or to SignOnDate
        /// itself when travel days are null. Without a sign-on date, nothing changes.
        /// </summary>
        private void UpdateOnSignerSignOnDate()
        {
            if (SignOnDate.HasValue)
            {
                if (OnSignerTravelDays.HasValue)
                {
                    ContractStartDate = SignOnDate.Value.AddDays(-OnSignerTravelDays.Value);
                }
                else
                {
                    ContractStartDate = SignOnDate.Value;
                }
            }
        }

        /// <summary>
        /// Gives the same result as the first half of OnOffSignerTravelDaysChanged, without the
        /// vacation refresh. OnSignOffDateChanged runs that refresh itself straight afterwards.
        /// </summary>
        private void UpdateOffSignerSignOffDate()
        {
            if (SignOffDate.HasValue)
            {
                if (OffSignerTravelDays.HasValue)
                {
                    ContractEndDate = SignOffDate.Value.AddDays(OffSignerTravelDays.Value);
                }
                else
                {
                    ContractEndDate = SignOffDate.Value;
                }
            }
        }

        /// <summary>
        /// Cancellation leaves the current travel days and contract values untouched. Other
        /// exceptions propagate to the caller.
        /// </summary>
        public async Task GetOnboardDetailsForOverlap(CancellationToken token)
        {
            // Onboard details are fetched only for an overlapping row that already has a joiner
            // service.
            if (OffSignerIsOverlapping && !string.IsNullOrWhiteSpace(OnSignerServiceId))
            {
                CrewServiceOnBoard onboardDetails = null;
                try
                {
                    onboardDetails = await VMService.DataService.CrewingDataserviceAPI.GetCrewServiceOnboardDetail(OnSignerServiceId, token);
                }
                catch (OperationCanceledException)
                {
                    //intentionally ignored
                }

                if (onboardDetails != null)
                {
                    // Assigning through the setter also recomputes ContractStartDate from
                    // SignOnDate.
                    OnSignerTravelDays = onboardDetails.TransitDays;
                    // Example: an initial length of 6 replaces OnSignerContractLength, while the
                    // entity's ContractLength keeps its old value.
                    if (onboardDetails.InitialContractLength.HasValue)
                    {
                        // A missing initial length keeps the current value, but the unit is always
                        // overwritten, even with null.
                        OnSignerContractLength = onboardDetails.InitialContractLength.Value;
                    }
                    // A null unit here does not trip the unit rule, because that rule skips
                    // overlapping rows and this method runs only for them.
                    ContractLengthUnit = onboardDetails.InitialContractLengthUnit;
                }
            }
        }

        /// <summary>
        /// Derives the leaver's transit and vacation window from the sign-off date, the leaver's
        /// sign-on date and the travel days. It writes only view-model fields, never the entity.
        /// </summary>
        private void CalculateOffSignerTransitAndVacationDates()
        {
            // Nothing is computed without a sign-off date, a leaver crew id or a leaver sign-on
            // date. The previous dates stay as they are.
            if (this.SignOffDate.HasValue && this.OffSignerCrewId != null && this.OffSignerSignOnDate.HasValue)
            {
                // Example: a sign-on on 1 Jan, a sign-off on 10 Mar and 2 travel days. Onboard
                // days are 68, the vacation starts on 13 Mar and ends 69 days later, on 21 May,
                // and transit starts on 11 Mar.
                var travelDays = this.OffSignerTravelDays.HasValue ? this.OffSignerTravelDays.Value : 0;
                // A sign-off earlier than the leaver's sign-on gives a negative count. The clamp
                // in OnSignOffDateChanged runs after this step, and its re-entry recomputes these
                // dates with the clamped sign-off.
                var OnboardDays = (this.SignOffDate.Value - this.OffSignerSignOnDate.Value).Days;
                //// Off Signer
                this.OffSignerVacationStartDate = this.SignOffDate.Value.AddDays(travelDays + 1);
                this.OffSignerVacationEndDate = this.OffSignerVacationStartDate.Value.AddDays(OnboardDays + 1);
                // With no travel days, the transit start date is left unchanged rather than
                // cleared.
                if (travelDays > 0)
                {
                    // Transit starts the day after sign-off, so it covers travelDays days before
                    // the vacation starts. Example: sign-off on 10 Mar with 2 days gives transit
                    // on 11 and 12 Mar and a vacation from 13 Mar.
                    this.OffSignerTransitStartDate = this.SignOffDate.Value.AddDays(1);
                }
            }
        }

        #endregion

        #region Methods
        private bool CanGetCrewTrainingDetails()
        {
            // The command is enabled only when the joiner has at least one training record.
            return AllTrainingCount > 0;
        }

        /// <summary>
        /// Command handler that uses the view model's current cancellation token and replaces
        /// CrewTrainingNeedDetailList with one child view model per record returned.
        /// </summary>
        private async void GetCrewTrainingDetails()
        {
            List<CrewTrainingNeedDetail> data = null;

            AddIsBusy();
            try
            {
                // Cancellation leaves data null. The busy flag is still removed in finally.
                data = await VMService.DataService.CrewingDataserviceAPI.GetTrainingNeedListByCrewId(OnSignerCrewId, CrewTrainingNeedsFilter.AllTrainings, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {
                //ignore
            }
            finally
            {
                RemoveIsBusy();
            }

            // An empty result keeps the previous list instead of clearing it.
            if (data != null && data.Any())
            {
                // A new list is built each time, so the setter's notice hands bindings a fresh
                // reference.
                CrewTrainingNeedDetailList = data.Select(x => new CrewTrainingNeedDetailViewModel(x, NavigationContext, false)).ToList();
            }
        }

        /// <summary>
        /// Does nothing unless OnInitialised moved the leaver service id aside at load.
        /// </summary>
        public void UpdateOffsignerServiceIdIfNecessary()
        {
            if (_updateOffSignerServiceId)
            {
                // This writes to the entity directly, so restoring the kept id neither marks the
                // model dirty nor raises a notice.
                Entity.OffSignerServiceId = _offsignerServiceId;
            }
        }

        /// <summary>
        /// Recomputes IsRelieverLocked from the joiner's contract, APS, CBA and wage-scale states
        /// against one vessel configuration. It also refreshes the validation marker flags when a
        /// configuration is given.
        /// </summary>
        public void SetCrewLockFromVesselConfigDetails(CrewListVesselConfigDetail vesselConfig)
        {
            // The two employment types that the vessel's TPA-owner exclusion applies to.
            var employmentTypes = new List<string>
                   {
                       EnumsHelper.GetKeyValue(CrewEmploymentType.OnContract),
                       EnumsHelper.GetKeyValue(CrewEmploymentType.OnTemporaryContract)
                   };

            bool isContractSigningMandatory = false, isContractAttachmentMandatory = false, isAPSValidationMandatory = false;
            // Contract-signing, attachment and CBA rules are skipped for on-contract or
            // temporary-contract joiners when the vessel excludes TPA owner crew, and they are
            // also skipped when there is no vessel configuration.
            if (vesselConfig != null && (!employmentTypes.Contains(OnSignerEmployemntType) || !vesselConfig.IsExcludeTPAOwnerCrew))
            {
                // Example: an unsigned, non-permanent contract on a vessel that requires signing
                // sets this lock. A signed or permanent contract does not.
                isContractSigningMandatory = !IsPermanentContract && !IsOnSignerContractSigned && vesselConfig.IsContractSignedMandatory;

                isContractAttachmentMandatory = !IsPermanentContract && !IsOnSignerContractUploaded && vesselConfig.IsContractAttachmentMandatory;

                // The APS lock needs the vessel setting, the nationality "PHL", and at least one
                // validation count. A null count counts as zero.
                isAPSValidationMandatory = vesselConfig.IsAPSValidationEnabled && OnSignerNationality == "PHL" && (OnsignerAPSValidationsCount ?? 0) > 0;

                // The CBA lock can only stay set or be cleared here; it is never switched on.
                IsRelieverLockedForCBAMissing = !IsPermanentContract && IsRelieverLockedForCBAMissing && vesselConfig.IsCBAMandatory;
            }
            else
            {
                // On this path the APS lock flag also keeps its false starting value.
                isContractSigningMandatory = false;
                isContractAttachmentMandatory = false;
                IsRelieverLockedForCBAMissing = false;
            }

            if (vesselConfig != null)
            {
                // Visibility follows the vessel configuration alone, apart from the APS
                // nationality test. The lock state does not change it.
                IsAPSValidationVisible = vesselConfig.IsAPSValidationEnabled && OnSignerNationality == "PHL";
                IsCBAValidationVisible = !IsPermanentContract && vesselConfig.IsCBAMandatory;
                IsSignedContractValidationVisible = !IsPermanentContract && vesselConfig.IsContractSignedMandatory;
                IsContractUploadedValidationVisible = !IsPermanentContract && vesselConfig.IsContractAttachmentMandatory;
            }

            // The wage-scale lock always counts, even when vesselConfig is null.
            IsRelieverLocked = isContractSigningMandatory || isContractAttachmentMandatory || IsRelieverLockedForWageScale || isAPSValidationMandatory || IsRelieverLockedForCBAMissing;
        }

        /// <summary>
        /// Called from OnSignOffDateChanged as async void, so the setter returns before the delayed
        /// reset below takes place.
        /// </summary>
        private async void ValidatePayrollPeriodDate()
        {
            // The check runs only after initial load, on a sign-off, when the date differs from
            // the one captured at load, and only for a permanent employee with payroll details and
            // a pay id.
            bool isPermanentEmployeeAndHasPayrollDetails = _previousSignOffDate.HasValue && SignOffDate != null && _previousSignOffDate != SignOffDate && OffsignerCrewPayPeriodDetails != null && !string.IsNullOrWhiteSpace(OffsignerCrewPayPeriodDetails.PayId) && OffsignerCrewPayPeriodDetails.IsPermanentEmployee && IsInitialLoadDone && IsSignOff;

            // Users who hold this security key may set dates inside a paid period. For everyone
            // else, a date on or before PaidUptoDate is rejected.
            if (isPermanentEmployeeAndHasPayrollDetails && !VMService.ModuleService.GetSecurityKey("Crew", "5891A319-3B07-4DB9-89D6-963AE2DF1B0B").Permission && OffsignerCrewPayPeriodDetails.PaidUptoDate != null && SignOffDate <= OffsignerCrewPayPeriodDetails.PaidUptoDate.Value)
            {
                // The short delay lets the current setter and binding update finish before the
                // date is overwritten.
                await Task.Delay(10);
                // The entity is written directly, so no change handlers, dirty marking or payroll
                // re-check run. Only the transfer tab resets to yesterday; every other case resets
                // to today.
                base.Entity.SignOffDate = DateTime.SpecifyKind(_isTransferCrew ? DateTime.Today : _isTransferCrewTab ? DateTime.Today.AddDays(-1) : DateTime.Today, DateTimeKind.Unspecified);
                // The notice makes bindings re-read the reset date, because the entity write above
                // bypasses the setter.
                RaisePropertyChanged(() => SignOffDate);

                DateTime paidUptoDate = OffsignerCrewPayPeriodDetails.PaidUptoDate.Value;
                // The month named comes from PaidUptoDate. Example: 31 Jan gives "January"
                // followed by that year.
                string message = _isTransferCrewTab ? String.Format("Payroll for the month of {0} has already been processed and paid.\nThe {1} date cannot be applied in this case.", paidUptoDate.ToString("MMMM yyyy"), "crew transfer") : String.Format("Payroll for the month of {0} has already been processed and paid.\nThe {1} date cannot be applied in this case.", paidUptoDate.ToString("MMMM yyyy"), "crew change");
                VMService.DialogService.Alert(string.Format(message, "sign off date"));
            }
        }

        /// <summary>
        /// Opens the joiner's crew summary with the policy assignment tab selected, and passes the
        /// crew id and both names as navigation parameters.
        /// </summary>
        private void NavigateToPolicyAssigmentTab()
        {
            var parameters = new Dictionary<string, object>()
                                {
                                    { "CrewId", OnSignerCrewId },
                                    { "CrewForeName", OnSignerFirstName },
                                    { "CrewLastName", OnSignerLastName },
                                    { "SelectPolicyAssignmentTab", true }
                                };

            // Without a navigation context, the command does nothing.
            if (NavigationContext != null)
            {
                VMService.ModuleNavigationService.Crew.CrewNavigateCrewSummary(parameters, this.OnSignerCrewId, this.NavigationContext, false);
            }
        }

        private bool CanNavigateToPolicyAssigmentTab()
        {
            // The command is disabled for overlapping rows and when there is no joiner.
            return !string.IsNullOrWhiteSpace(OnSignerCrewId) && !OffSignerIsOverlapping;
        }
        #endregion Methods

        #region Dispose
        /// <summary>
        /// Releases the images, lists, payroll details and commands, then calls the base cleanup.
        /// The image fields are cleared directly and raise no notice, while
        /// OffsignerCrewPayPeriodDetails goes through its setter and does raise one.
        /// </summary>
        public override void Cleanup()
        {
            if (_onSignerCrewImage != null)
            {
                _onSignerCrewImage = null;
            }

            if (_offSignerCrewImage != null)
            {
                _offSignerCrewImage = null;
            }

            if (_crewTrainingNeedDetailList != null)
            {
                // The lists are cleared before being released so that other holders of the same
                // list see it empty.
                _crewTrainingNeedDetailList.Clear();
                _crewTrainingNeedDetailList = null;
            }

            if (_apsErrorDescList != null)
            {
                _apsErrorDescList.Clear();
                _apsErrorDescList = null;
            }

            if (OffsignerCrewPayPeriodDetails != null)
            {
                OffsignerCrewPayPeriodDetails = null;
            }

            // The commands are dropped so that the next read of either command property builds a
            // new command.
            _getCrewTrainingDetailsCommand = null;
            _navigateToPolicyAssigmentTabCommand = null;

            base.Cleanup();
        }
        #endregion Dispose
        /// <summary>
        /// Partial hook called from the IsSignOff setter after a real change of the flag.
        /// </summary>
        partial void OnIsSignOffChanged();
        /// <summary>
        /// Partial hook called from the SignOnDate setter after a real change of the normalised
        /// date.
        /// </summary>
        partial void OnSignOnDateChanged();

        /// <summary>
        /// This raises a notice only for its own name, not for IsOnsignerCrewEditable, so bindings
        /// to that property do not refresh from this setter.
        /// </summary>
        public bool IsEditOnSignerRecordAllowed
        {
            get { return _isEditOnSignerRecordAllowed; }
            set
            {
                _isEditOnSignerRecordAllowed = value;
                RaisePropertyChanged(() => IsEditOnSignerRecordAllowed);
            }
        }

        /// <summary>
        /// Like the joiner flag, this raises no notice for IsOffsignerCrewEditable.
        /// </summary>
        public bool IsEditOffSignerRecordAllowed
        {
            get { return _isEditOffSignerRecordAllowed; }
            set
            {
                _isEditOffSignerRecordAllowed = value;
                RaisePropertyChanged(() => IsEditOffSignerRecordAllowed);
            }
        }

        public ImageSource OnSignerCrewImage
        {
            get { return _onSignerCrewImage; }
            set
            {
                _onSignerCrewImage = value;
                RaisePropertyChanged(() => OnSignerCrewImage);
            }
        }

        public ImageSource OffSignerCrewImage
        {
            get { return _offSignerCrewImage; }
            set
            {
                _offSignerCrewImage = value;
                RaisePropertyChanged(() => OffSignerCrewImage);
            }
        }

        public bool IsRankConflict
        {
            get { return _isRankConflict; }
            set
            {
                _isRankConflict = value;
                RaisePropertyChanged(() => IsRankConflict);
            }
        }

        /// <summary>
        /// Computed once at load from the two crew ids. The comparison is ordinal, so ids that
        /// differ only in case count as different crew.
        /// </summary>
        public bool IsSignOnRestricted
        {
            get { return _isSignOnRestricted; }
            set
            {
                _isSignOnRestricted = value;
                RaisePropertyChanged(() => IsSignOnRestricted);
            }
        }

        public List<CrewTrainingNeedDetailViewModel> CrewTrainingNeedDetailList
        {
            get { return _crewTrainingNeedDetailList; }
            set
            {
                _crewTrainingNeedDetailList = value;
                RaisePropertyChanged(() => CrewTrainingNeedDetailList);
            }
        }

        /// <summary>
        /// Example: 3 agreed of 3 gives true, and 2 of 3 gives false.
        /// </summary>
        public bool IsAllPolicySigned
        {
            get { return _isAllPolicySigned; }
            set
            {
                _isAllPolicySigned = value;
                RaisePropertyChanged(() => IsAllPolicySigned);
            }
        }

        /// <summary>
        /// Holds one of two icon names, chosen once at load from NTBRStatusId.
        /// </summary>
        public string NotToBeReEmployedIcon
        {
            get { return _notToBeReEmployedIcon; }
            set
            {
                _notToBeReEmployedIcon = value;
                RaisePropertyChanged(() => NotToBeReEmployedIcon);
            }
        }

        public bool IsRelieverLocked
        {
            get { return _isRelieverLocked; }
            set
            {
                _isRelieverLocked = value;
                RaisePropertyChanged(() => IsRelieverLocked);
            }
        }

        public string LockIconToolTip
        {
            get { return _lockIconToolTip; }
            set
            {
                _lockIconToolTip = value;
                RaisePropertyChanged(() => LockIconToolTip);
            }
        }

        public DateTime? TransferDate
        {
            get { return _transferDate; }
            set
            {
                _transferDate = value;
                RaisePropertyChanged(() => TransferDate);
            }
        }

        /// <summary>
        /// Set only by SetCrewLockFromVesselConfigDetails. These flags show whether each vessel
        /// rule applies, not whether the joiner currently fails it.
        /// </summary>
        public bool IsSignedContractValidationVisible
        {
            get { return _isSignedContractValidationVisible; }
            set
            {
                _isSignedContractValidationVisible = value;
                RaisePropertyChanged(() => IsSignedContractValidationVisible);
            }
        }

        public bool IsContractUploadedValidationVisible
        {
            get { return _isContractUploadedValidationVisible; }
            set
            {
                _isContractUploadedValidationVisible = value;
                RaisePropertyChanged(() => IsContractUploadedValidationVisible);
            }
        }

        public bool IsCBAValidationVisible
        {
            get { return _isCBAValidationVisible; }
            set
            {
                _isCBAValidationVisible = value;
                RaisePropertyChanged(() => IsCBAValidationVisible);
            }
        }

        public bool IsAPSValidationVisible
        {
            get { return _isAPSValidationVisible; }
            set
            {
                _isAPSValidationVisible = value;
                RaisePropertyChanged(() => IsAPSValidationVisible);
            }
        }
    }
}
