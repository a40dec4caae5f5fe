/*
 * Wraps a CreateTBASlotsResponse entity for data binding. Entity-backed property setters write
 * through to the entity, mark it dirty only on a real change, and raise change notifications. A
 * change of TBAStartDate starts an asynchronous lookup of crew service records for the berth. The
 * lookup derives the TBA end date from ContractLength and ContractLengthUnit and narrows that
 * window by OverlapGracePeriod. Records that overlap the window become an overlap message, which
 * the TBAStartDate validation rule reports. The selection flags decide which validation rules
 * produce messages, and CalculateStartDate derives TBAStartDate from LastTBADate, which starts the
 * same lookup.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Crew;
using EvraTo.Framework.Common.Module.Helper.Crew.EnumMetadataCache;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Helpers;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.DataServices.Shared.Enumerations.Crew;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Viewmodel for CreateTBASlotsResponse
    /// </summary>
    public partial class CreateTBASlotsResponseViewModel : BaseEntityWrapper<CreateTBASlotsResponse>
    {
        #region Private Variables
        /// <summary>
        /// The is contiguous action
        /// </summary>
        private Func<bool> _getIsContiguousAction;
        /// <summary>
        /// The start TBA date overlap message
        /// </summary>
        private string _startTBADateOverlapMessage;
        /// <summary>
        /// The crew service detail
        /// </summary>
        private List<CrewServiceDetailResponse> _crewServiceDetail;
        /// <summary>
        /// The is number of rotation selected
        /// </summary>
        private bool _isNumberOfRotationSelected = false;
        /// <summary>
        /// The is plan until selected
        /// </summary>
        private bool _isPlanUntilSelected = false;
        /// <summary>
        /// The is start and end date selected
        /// </summary>
        private bool _isStartAndEndDateSelected = false;
        /// <summary>
        /// The is berth detail selected
        /// </summary>
        private bool _isBerthDetailSelected = false;
        /// <summary>
        /// The can berth detail selected
        /// </summary>
        private bool _canBerthDetailSelected = false;
        /// <summary>
        /// The ovelap grace period
        /// </summary>
        private int _overlapGracePeriod;
        /// <summary>
        /// The planned reliver detail
        /// </summary>
        private List<PlannedRelieverDetail> _plannedRelieverDetail;
        #endregion

        #region Public Properties
        /// <summary>
        /// Gets or sets the berth id.
        /// </summary>
        /// <value>
        /// The berth id.
        /// </value>
        public string BerthId
        {
            get
            {
                return Entity == null ? default(string) : Entity.BerthId;
            }
            set
            {

                // When no entity is wrapped, writes are silently dropped and no notification is
                // raised. The getter then returns the type's default.
                if (Entity != null)
                {
                    // Only a real change marks the entity dirty, but the notification below is
                    // raised even for an equal value, so bound controls still refresh. The other
                    // entity-backed properties follow the same pattern.
                    if (!object.Equals(Entity.BerthId, value))
                    {
                        Entity.BerthId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BerthId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the rank id.
        /// </summary>
        /// <value>
        /// The rank id.
        /// </value>
        public string RankId
        {
            get
            {
                return Entity == null ? default(string) : Entity.RankId;
            }
            set
            {

                if (Entity != null)
                {
                    if (!object.Equals(Entity.RankId, value))
                    {
                        Entity.RankId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the rank.
        /// </summary>
        /// <value>
        /// The rank.
        /// </value>
        public string RankDescription
        {
            get
            {
                return Entity == null ? default(string) : Entity.RankDescription;
            }
            set
            {

                if (Entity != null)
                {
                    if (!object.Equals(Entity.RankDescription, value))
                    {
                        Entity.RankDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankDescription);
                }
            }
        }

        /// <summary>
        /// Gets or sets the department id.
        /// </summary>
        /// <value>
        /// The department id.
        /// </value>
        public string DepartmentId
        {
            get
            {
                return Entity == null ? default(string) : Entity.DepartmentId;
            }
            set
            {

                if (Entity != null)
                {
                    if (!object.Equals(Entity.DepartmentId, value))
                    {
                        Entity.DepartmentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DepartmentId);
                }
            }
        }
        /// <summary>
        /// Gets or sets the department description.
        /// </summary>
        /// <value>
        /// The department description.
        /// </value>
        public string DepartmentDescription
        {
            get
            {
                return Entity == null ? default(string) : Entity.DepartmentDescription;
            }
            set
            {

                if (Entity != null)
                {
                    if (!object.Equals(Entity.DepartmentDescription, value))
                    {
                        Entity.DepartmentDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DepartmentDescription);
                }
            }
        }

       /// <summary>
        /// Gets or sets the contract length.
        /// </summary>
        /// <value>
        /// The contract length.
        /// </value>
        public int? ContractLength
        {
            get
            {
                return Entity == null ? default(int?) : Entity.ContractLength;
            }
            set
            {

                if (Entity != null)
                {
                    if (!object.Equals(Entity.ContractLength, value))
                    {
                        Entity.ContractLength = value;
                        AddConditionalIsDirty();
                        // Runs only on an actual change. It keeps CanBerthDetailSelected in step
                        // with whether a contract length is present.
                        OnContractLengthChanged();
                    }
                    RaisePropertyChanged(() => ContractLength);
                }
            }
        }
       
        /// <summary>
        /// Gets or sets the contract length unit.
        /// </summary>
        /// <value>
        /// The contract length unit.
        /// </value>
        public string ContractLengthUnit
        {
            get
            {
                return Entity == null ? default(string) : Entity.ContractLengthUnit;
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


        /// <summary>
        /// Gets or sets the last TBA date.
        /// </summary>
        /// <value>
        /// The last TBA date.
        /// </value>
        public DateTime? LastTBADate
        {
            get
            {
                return Entity == null ? default(DateTime?) : Entity.LastTBADate;
            }
            set
            {

                if (Entity != null)
                {
                    if (!object.Equals(Entity.LastTBADate, value))
                    {
                        Entity.LastTBADate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LastTBADate);
                }
            }
        }
        /// <summary>
        /// Gets or sets the tba start date.
        /// </summary>
        /// <value>
        /// The tba start date.
        /// </value>
        public DateTime? TBAStartDate
        {
            get
            {
                return Entity == null ? default(DateTime?) : Entity.TBAStartDate;
            }
            set
            {

                if (Entity != null)
                {
                    if (!object.Equals(Entity.TBAStartDate, value))
                    {
                        Entity.TBAStartDate = value;
                        AddConditionalIsDirty();
                        // Runs only when the start date really changes. It re-notifies the end
                        // date and starts the planned-record overlap lookup.
                        OnTBAStartDateChanged();
                    }
                    RaisePropertyChanged(() => TBAStartDate);
                }
            }
        }
        /// <summary>
        /// Gets or sets the tba end date.
        /// </summary>
        /// <value>
        /// The tba end date.
        /// </value>
        public DateTime? TBAEndDate
        {
            get
            {
                return Entity == null ? default(DateTime?) : Entity.TBAEndDate;
            }
            set
            {

                if (Entity != null)
                {
                    if (!object.Equals(Entity.TBAEndDate, value))
                    {
                        Entity.TBAEndDate = value;
                        AddConditionalIsDirty();
                        // Re-notifies the start date so its bindings and validation see the new
                        // end date.
                        OnTBAEndDateChanged();
                    }
                    RaisePropertyChanged(() => TBAEndDate);
                }
            }
        }
        /// <summary>
        /// Gets or sets the number of rotations.
        /// </summary>
        /// <value>
        /// The number of rotations.
        /// </value>
        public int? NumberOfRotations
        {
            get
            {
                return Entity == null ? default(int?) : Entity.NumberOfRotations;
            }
            set
            {

                if (Entity != null)
                {
                    if (!object.Equals(Entity.NumberOfRotations, value))
                    {
                        Entity.NumberOfRotations = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NumberOfRotations);
                }
            }
        }
        /// <summary>
        /// Gets or sets the overlap days.
        /// </summary>
        /// <value>
        /// The overlap days.
        /// </value>
        public int? OverlapDays
        {
            get
            {
                return Entity == null ? default(int?) : Entity.OverlapDays;
            }
            set
            {

                if (Entity != null)
                {
                    if (!object.Equals(Entity.OverlapDays, value))
                    {
                        Entity.OverlapDays = value;
                        AddConditionalIsDirty();
                        // Partial hook; it does nothing unless another part of this partial class
                        // supplies a body.
                        OnOverlapDaysChanged();
                    }
                    RaisePropertyChanged(() => OverlapDays);
                }
            }
        }

        /// <summary>
        /// Held on the view model, not on the entity, so setting it never marks the entity dirty.
        /// The lookup fills it only when more than one overlapping record is found.
        /// </summary>
        public List<PlannedRelieverDetail> PlannedRelieverDetail
        {
            get
            {
                return _plannedRelieverDetail;
            }
            set
            {
                _plannedRelieverDetail = value;
                RaisePropertyChanged(() => PlannedRelieverDetail);
            }
        }

        #endregion

        #region Constructor
        /// <summary>
        /// Starts from a fresh, empty entity, so every entity-backed property reads its default
        /// until set. OnInitialised runs after the base constructor has finished.
        /// </summary>
        public CreateTBASlotsResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new CreateTBASlotsResponse(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Called when [contract length changed].
        /// </summary>
        private void OnContractLengthChanged()
        {
            // Any value, including zero, enables berth detail selection; only null disables it.
            CanBerthDetailSelected = ContractLength.HasValue ? true : false;
        }

        /// <summary>
        /// Called when [tba start date changed].
        /// </summary>
        private void OnTBAStartDateChanged()
        {
            // The end-date validation compares against the start date, so the end date is
            // re-notified to keep its state current.
            RaisePropertyChanged(() => TBAEndDate);
            // Fire-and-forget: the setter returns before the lookup completes, and validation is
            // refreshed when the lookup ends.
            GetPlannedRecords();
        }

        /// <summary>
        /// Called when [tba end date changed].
        /// </summary>
        private void OnTBAEndDateChanged()
        {
            RaisePropertyChanged(() => TBAStartDate);
        }

        /// <summary>
        /// Gets a value indicating whether this instance is contiguous.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is contiguous; otherwise, <c>false</c>.
        /// </value>
        private bool _isContiguous
        {
            get
            {
                // With no delegate set, the start date is treated as non-contiguous, and
                // CalculateStartDate adds no extra day.
                return _getIsContiguousAction != null ? _getIsContiguousAction() : false;
            }
        }
        /// <summary>
        /// Occurs when [is berth detail selected changed].
        /// </summary>
        public event EventHandler IsBerthDetailSelectedChanged;
        #endregion
        #region data Methods
        /// <summary>
        /// Gets the planned records.
        /// </summary>
        private async void GetPlannedRecords()
        {
            // The async void wrapper lets synchronous property setters start the lookup without
            // awaiting it.
            await GetPlannedRecordsAsync();
        }

        /// <summary>
        /// Gets the planned records asynchronous.
        /// </summary>
        /// <returns></returns>
        private async Task GetPlannedRecordsAsync()
        {
            // Earlier results and the overlap message are cleared before each run, so nothing from
            // a previous start date survives if this run finds nothing.
            PlannedRelieverDetail = null; //reset all records
            _startTBADateOverlapMessage = null;      
            // Service details are fetched once and then cached. Later start-date changes reuse the
            // cached list. If the fetch is cancelled, the field stays null and the next change
            // tries again. A fetch needs a start date and berth detail mode.
            if (_crewServiceDetail == null && TBAStartDate != null && IsBerthDetailSelected)
            {
                // Paired with RemoveIsBusy in the finally block, so the busy indicator is released
                // even when the call is cancelled or throws.
                AddIsBusy();
                // Asks for one berth only, with crew statuses Active and Upcoming and service
                // statuses InService and Upcoming. TBA records and inactive crews are excluded.
                var request = new CrewServiceDetailRequest()
                {
                    SvlIds = new List<string>() { BerthId },
                    StsIds = new List<string>() { EvraTo.DataServices.Shared.Enumerations.Crew.CrewStatus.Active.GetCachedKey(), EvraTo.DataServices.Shared.Enumerations.Crew.CrewStatus.Upcoming.GetCachedKey() },
                    SasIds = new List<int>() { CrewServiceActiveStatus.InService.GetCachedKeyInt(), CrewServiceActiveStatus.Upcoming.GetCachedKeyInt() },
                    ExcludeTBARecords = true,
                    IncludeInactiveCrews = false
                };
                try
                {
                    // Uses the view model's current cancellation token, so navigating away or
                    // cancelling ends the wait through OperationCanceledException.
                    _crewServiceDetail = await VMService.DataService.CrewPlanningAPI.GetCrewServiceDetails(request, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException ex)
                {
                    //Request has been cancelled by user, continue execution.  
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
            // An empty or missing list skips the overlap check entirely and falls through to
            // Validate.
            if (_crewServiceDetail != null && _crewServiceDetail.Any() && TBAStartDate != null)
            {
                DateTime? tbaEndDate;
                // The month unit uses calendar months through AddMonths, with no minus one. A null
                // ContractLength counts as zero months. For example, 31 Jan plus one month gives
                // the last day of February.
                if (ContractLengthUnit == EvraTo.DataServices.Shared.Enumerations.Crew.ContractLengthUnit.Months.GetCachedKey())
                {
                    tbaEndDate = Convert.ToDateTime(TBAStartDate).AddMonths(ContractLength.GetValueOrDefault());
                }
                else if (ContractLengthUnit == EvraTo.DataServices.Shared.Enumerations.Crew.ContractLengthUnit.Weeks.GetCachedKey())
                {
                    // The enum value of Weeks is used as the number of days per unit. Minus one
                    // makes the end day inclusive.
                    tbaEndDate = Convert.ToDateTime(TBAStartDate).AddDays(ContractLength.Value * Convert.ToInt32(EvraTo.DataServices.Shared.Enumerations.Crew.ContractLengthUnit.Weeks)).AddDays(-1);
                }
                else
                {
                    // Any unit other than months or weeks, including null, is treated as days.
                    // ContractLength must have a value in this branch and in the weeks branch,
                    // because Nullable.Value throws InvalidOperationException when empty. With a
                    // unit value of u, a length of 3 gives the start date plus 3u minus 1 days.
                    tbaEndDate = Convert.ToDateTime(TBAStartDate).AddDays(ContractLength.Value * Convert.ToInt32(EvraTo.DataServices.Shared.Enumerations.Crew.ContractLengthUnit.Days)).AddDays(-1);
                }
                // The grace period shrinks the window from both ends, so small edge overlaps are
                // ignored. For example, 1 Mar to 30 Mar with a grace of 2 becomes 3 Mar to 28 Mar,
                // and a record ending on 2 Mar no longer counts.
                var adjustedTBAStartDate = TBAStartDate.Value.AddDays(OverlapGracePeriod);
                // If the grace period is large enough, the adjusted start passes the adjusted end
                // and no record can match.
                var adjustedTBAEndDate = tbaEndDate.Value.AddDays(-OverlapGracePeriod);
                // Records whose CsaId is one of these planning statuses are left out of the
                // overlap check.
                var lstPlanningStatus = new List<string>() { EvraTo.DataServices.Shared.Enumerations.Crew.CrewPlanningStatus.PlannedinActive.GetCachedKey(),
                    EvraTo.DataServices.Shared.Enumerations.Crew.CrewPlanningStatus.PlannedinSTS.GetCachedKey(), EvraTo.DataServices.Shared.Enumerations.Crew.CrewPlanningStatus.PlannedinApproval.GetCachedKey() };
                // Uses an inclusive interval overlap test: a record overlaps when it starts on or
                // before the window end and ends on or after the window start. Sorting by start
                // date keeps the reported records in chronological order.
                var plannedRelieverDetailInternal = _crewServiceDetail.Where(csd => !lstPlanningStatus.Contains(csd.CsaId) && ((csd.ServiceStartDate <= adjustedTBAEndDate && csd.ServiceEndDate >= adjustedTBAStartDate)))
                                                 .OrderBy(csd => csd.ServiceStartDate).Select(csd => new PlannedRelieverDetail()
                                                 {
                                                     SetStartDate = csd.ServiceStartDate,
                                                     SetEndDate = csd.ServiceEndDate
                                                 }).ToList();
                // ToList never returns null, so in practice this check comes down to Any.
                if (plannedRelieverDetailInternal != null && plannedRelieverDetailInternal.Any())
                {
                    // A single overlap is reported with its own date range and the list stays
                    // null. Several overlaps get a generic message, and the full list is exposed
                    // for the view.
                    if (plannedRelieverDetailInternal.Count == 1)
                    {
                        // Both dates are formatted with the application's date format constant.
                        _startTBADateOverlapMessage = string.Format("Start date overlaps with an existing planned record with range of {0} to {1}.", plannedRelieverDetailInternal[0].SetStartDate.Value.ToString(Constants.ApplicationDateFormat), plannedRelieverDetailInternal[0].SetEndDate.Value.ToString(Constants.ApplicationDateFormat));
                    }
                    else
                    {
                        _startTBADateOverlapMessage = "Start date overlaps with an existing planned record.";
                        PlannedRelieverDetail = plannedRelieverDetailInternal;
                    }
                }
                else
                {
                    // Both paths end in Validate; the early return only avoids calling it a second
                    // time.
                    Validate();
                    return;
                }
            }
            // Validate re-runs the rules, so the TBAStartDate rule picks up whatever overlap
            // message this run produced, or none.
            Validate();
        }
        #endregion

        /// <summary>
        /// Adds the validation.
        /// </summary>
        public void AddValidation()
        {
            // Each rule is registered only if absent, so calling this method again adds no
            // duplicate rule.
            if (!ValidationRules.ContainsKey(nameof(TBAEndDate)))
            {
                // Later checks overwrite earlier ones, so the last matching message wins. A null
                // end date fails only the empty checks, because the lifted <= comparison is false
                // when either side is null.
                AddPropertyValidation(() => TBAEndDate, () =>
                {
                    string errorMessage = string.Empty;
                    if (IsStartAndEndDateSelected && IsBerthDetailSelected && TBAEndDate == null)
                    {
                        errorMessage = "End date cannot be empty.";
                    }
                    // When TBAStartDate is null this comparison is false, so no ordering message
                    // appears until both dates exist.
                    if (IsStartAndEndDateSelected && IsBerthDetailSelected && (TBAEndDate <= TBAStartDate))
                    {
                        errorMessage = "End date should not be less than or equal to start date.";
                    }
                    // The plan-until mode uses the same two checks with its own wording, and
                    // applies only when berth detail mode is on.
                    if (IsPlanUntilSelected && IsBerthDetailSelected && TBAEndDate == null)
                    {
                        errorMessage = "Plan until date should not be null.";
                    }
                    if (IsPlanUntilSelected && IsBerthDetailSelected && (TBAEndDate <= TBAStartDate))
                    {
                        errorMessage = "Plan until date should not be less than or equal to start date.";
                    }
                    return errorMessage;
                });
            }

            if (!ValidationRules.ContainsKey(nameof(NumberOfRotations)))
            {
                // This rule applies only in the number-of-rotations mode with berth detail
                // selected.
                AddPropertyValidation(() => NumberOfRotations, () =>
                {
                    string errorMessage = string.Empty;
                    if (IsNumberOfRotationSelected && IsBerthDetailSelected && NumberOfRotations == null)
                    {
                        errorMessage = "Number of rotations cannot be empty.";
                    }
                    // For a null value, <= 0 is false, so only the empty message applies. Values
                    // of zero or less are rejected.
                    if (IsNumberOfRotationSelected && IsBerthDetailSelected && (NumberOfRotations <= 0))
                    {
                        errorMessage = "Number of rotations should not be negative or zero.";
                    }
                    return errorMessage;
                });
            }

            if (!ValidationRules.ContainsKey(nameof(OverlapDays)))
            {
                AddPropertyValidation(() => OverlapDays, () =>
                {
                    string errorMessage = string.Empty;
                    // Applies in every mode. Null is allowed; any value of zero or less is
                    // rejected.
                    if (OverlapDays.HasValue && OverlapDays.Value <= 0)
                    {
                        errorMessage = "Number of overlap days should not be negative or zero.";
                    }
                    return errorMessage;
                });
            }
        }

        /// <summary>
        /// Adds the validation rules for TBA start date.
        /// </summary>
        public void AddValidationRulesForTbaStartDate()
        {
            // The start-date rule is registered separately from AddValidation and is likewise
            // skipped if it already exists.
            if (!ValidationRules.ContainsKey(nameof(TBAStartDate)))
            {
                AddPropertyValidation(() => TBAStartDate, () =>
                {
                    string errorMessage = string.Empty;
                    // The empty check wins over the overlap message because of else-if. It applies
                    // only in start-and-end mode, while the overlap message shows in any mode once
                    // berth detail is selected.
                    if (IsStartAndEndDateSelected && IsBerthDetailSelected && TBAStartDate == null)
                    {
                        errorMessage = "Start date should not be empty.";
                    }
                    else if (IsBerthDetailSelected && !string.IsNullOrWhiteSpace(_startTBADateOverlapMessage))
                    {
                        errorMessage = _startTBADateOverlapMessage;
                    }
                    return errorMessage;
                });

            }
        }
        /// <summary>
        /// Updates the is berth detail selected internally.
        /// </summary>
        /// <param name="value">if set to <c>true</c> [value].</param>
        public void UpdateIsBerthDetailSelectedInternally(bool value)
        {
            // The value is applied only while berth detail selection is allowed. The notification
            // is raised either way, so a bound control that was refused snaps back to the stored
            // value.
            if (CanBerthDetailSelected)
            {
                _isBerthDetailSelected = value;
            }
            RaisePropertyChanged(() => IsBerthDetailSelected);
        }

        /// <summary>
        /// Calculates the start date.
        /// </summary>
        public void CalculateStartDate()
        {
            // Today's date with the time part dropped and the kind set to Unspecified.
            DateTime today = System.DateTime.SpecifyKind(DateTime.Now.Date, DateTimeKind.Unspecified);
            // A contiguous start adds one day after LastTBADate.
            int contiguousDays = _isContiguous ? 1 : 0;
            // Overlap days pull the start earlier; for example, an OverlapDays of 3 gives an
            // offset of -3.
            int overlapDays = -OverlapDays.GetValueOrDefault();
            // LastTBADate is used as the reference only when it lies after today; otherwise the
            // start is simply today.
            DateTime? referenceDate = LastTBADate != null && LastTBADate?.Date > today ? LastTBADate?.Date : null;
            // Example: today is 10 Mar, LastTBADate is 20 Mar, contiguous, and OverlapDays is 3.
            // This gives 20 Mar + 1 - 3 = 18 Mar.
            DateTime nextStartDate = referenceDate != null ? referenceDate.Value.AddDays(contiguousDays + overlapDays) : today;
            // The computed date is kept only if it is no later than LastTBADate plus the
            // contiguous day (18 Mar ≤ 21 Mar here). A negative OverlapDays of -5 would give 26
            // Mar, so the start falls back to today. Assigning a changed value starts the overlap
            // lookup.
            TBAStartDate = LastTBADate != null && nextStartDate <= LastTBADate?.Date.AddDays(contiguousDays) ? nextStartDate : today;
        }

        /// <summary>
        /// Cleanups this instance.
        /// </summary>
        public override void Cleanup()
        {
            // Clears the delegate, detaches every handler from the event, and empties both lists
            // before the base cleanup runs.
            _getIsContiguousAction = null;
            if (IsBerthDetailSelectedChanged != null)
            {
                foreach (var del in IsBerthDetailSelectedChanged.GetInvocationList())
                {
                    IsBerthDetailSelectedChanged -= (EventHandler)del;
                }
                IsBerthDetailSelectedChanged = null;
            }
            if (_crewServiceDetail != null)
            {
                _crewServiceDetail.Clear();
                _crewServiceDetail = null;
            }
            if (PlannedRelieverDetail != null)
            {
                PlannedRelieverDetail.Clear();
                // Assigning null through the property also raises a change notification for bound
                // views.
                PlannedRelieverDetail = null;
            }
            base.Cleanup();
        }
        /// <summary>
        /// Declares the partial hook called from the OverlapDays setter.
        /// </summary>
        partial void OnOverlapDaysChanged();

        /// <summary>
        /// Mode flags are view-model state only. Setting them neither marks the entity dirty nor
        /// re-runs validation; they only affect the rules' next evaluation.
        /// </summary>
        public bool IsNumberOfRotationSelected
        {
            get { return _isNumberOfRotationSelected; }
            set
            {
                _isNumberOfRotationSelected = value;
                RaisePropertyChanged(() => IsNumberOfRotationSelected);
            }
        }

        public bool IsPlanUntilSelected
        {
            get { return _isPlanUntilSelected; }
            set
            {
                _isPlanUntilSelected = value;
                RaisePropertyChanged(() => IsPlanUntilSelected);
            }
        }

        public bool IsStartAndEndDateSelected
        {
            get { return _isStartAndEndDateSelected; }
            set
            {
                _isStartAndEndDateSelected = value;
                RaisePropertyChanged(() => IsStartAndEndDateSelected);
            }
        }

        /// <summary>
        /// Unlike UpdateIsBerthDetailSelectedInternally, this setter applies the value without
        /// checking CanBerthDetailSelected.
        /// </summary>
        public bool IsBerthDetailSelected
        {
            get { return _isBerthDetailSelected; }
            set
            {
                _isBerthDetailSelected = value;
                RaisePropertyChanged(() => IsBerthDetailSelected);
            }
        }

        /// <summary>
        /// Set from OnContractLengthChanged whenever ContractLength changes, and it gates
        /// UpdateIsBerthDetailSelectedInternally.
        /// </summary>
        public bool CanBerthDetailSelected
        {
            get { return _canBerthDetailSelected; }
            set
            {
                _canBerthDetailSelected = value;
                RaisePropertyChanged(() => CanBerthDetailSelected);
            }
        }

        /// <summary>
        /// Read only while a lookup is running. Changing it afterwards does not re-run the overlap
        /// check until the start date changes again.
        /// </summary>
        public int OverlapGracePeriod
        {
            get { return _overlapGracePeriod; }
            set
            {
                _overlapGracePeriod = value;
                RaisePropertyChanged(() => OverlapGracePeriod);
            }
        }
    }
}
