/*
 * Wraps one crew member's day record for a work and rest grid, with header values written straight
 * through to the wrapped entity and 24 hour cells standing for the hours of the day. When a cell
 * changes state it calls OnHourStatusChange with its previous state, its new state and its column.
 * That method removes the old state's share from the running totals, adds the new state's share,
 * and writes the column's two half-hour codes through UpdateHours. It then recomputes total and
 * rest hours and calls the optional update callback. The totals are correct only if every cell
 * reports every change, starting from a state the totals already include. Cleanup releases the
 * comment list, the callback and the cells, then runs the base cleanup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.WorkAndRest;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase.WorkAndRest;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewMonthHistoryResponseViewModel : BaseEntityWrapper<CrewMonthHistoryResponse>
    {
        #region OtherProperties
        private string _newComment;
        /// <summary>
        /// Cleanup empties this list and then drops the reference, so after Cleanup it is null.
        /// </summary>
        private List<TransactionComments> _comments;
        /// <summary>
        /// The setter does nothing when there is no Entity. It marks the record dirty only when the
        /// value actually changes, but it raises PropertyChanged on every set so bindings always
        /// refresh. Status and ApprovedDate behave the same way.
        /// </summary>
        public DateTime TransactionDate
        {
            // Returns DateTime.MinValue when there is no Entity.
            get => Entity?.TransactionDate ?? default(DateTime);
            // Writes go straight into the wrapped entity and the getter reads from it, so this
            // view model holds no second copy of the date.
            set
            {
                if (Entity != null)
                {
                    
                    // The static object.Equals boxes both DateTime values and compares them by
                    // value, so assigning the same date again leaves the dirty state alone.
                    if (!Equals(Entity.TransactionDate, value))
                    {
                        Entity.TransactionDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TransactionDate);
                }
            }
        }
        public WorkAndRestStatus? Status
        {
            // Null here means either that there is no Entity or that the entity has no status.
            // CanEditCrewHours treats both of these like any status other than Approved.
            get => Entity?.Status;
            set
            {
                if (Entity != null)
                {
                    
                    // For nullable values Equals(null, null) is true, so setting null over null
                    // changes nothing. Going from null to Approved counts as a change, so it
                    // writes the value and marks the record dirty.
                    if (!Equals(Entity.Status, value))
                    {
                        Entity.Status = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Status);
                }
            }
        }
        public DateTime? ApprovedDate
        {
            // Unlike TransactionDate, which falls back to DateTime.MinValue, this returns null
            // when there is no Entity.
            get => Entity?.ApprovedDate;
            set
            {
                if (Entity != null)
                {
                    
                    if (!Equals(Entity.ApprovedDate, value))
                    {
                        Entity.ApprovedDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ApprovedDate);
                }
            }
        }
        #endregion
        #region Booleans
        private bool _isCommentRequired;
        private bool _isCommentIgnored;
        private bool _isCommentAvailable;
        private bool _isCommentCount;
        private bool _isInitialLoad;
        private bool _isSelected;
        private bool _isChecked;
        private bool _isRowEnable;
        private bool _isWarning;
        private bool _isCheckBoxEnable;
        /// <summary>
        /// Hours can never be edited once the record is Approved. Otherwise editing is allowed in
        /// the vessel view, or when the WorkAndRest security key grants permission.
        /// </summary>
        public bool CanEditCrewHours => Status != WorkAndRestStatus.Approved && (IsVesselView || VMService.ModuleService.GetSecurityKey("WorkAndRest", "903FBB7F-5584-4075-B766-AEAB565E66EB").Permission);
        private int _crewErrorsCount;
        /// <summary>
        /// A null CrewErrors counts as no violation, so this is true only when at least one error
        /// exists.
        /// </summary>
        public bool IsViolation => Entity is { CrewErrors: { } } && Entity.CrewErrors.Any();
        /// <summary>
        /// True only when CrewErrors is non-null and at least one of its errors is a week error.
        /// </summary>
        public bool IsWeekError => Entity is { CrewErrors: { } } && Entity.CrewErrors.Where(x => x.IsWeekError).Any();
        private string _firstName;
        private string _surname;
        #endregion
        #region Hour Properties
        /// <summary>
        /// There is one cell per hour column, "00" to "23". Cleanup calls Cleanup on each non-null
        /// cell and then sets its field to null.
        /// </summary>
        private CrewHourStateViewModel _hour00;
        private CrewHourStateViewModel _hour01;
        private CrewHourStateViewModel _hour02;
        private CrewHourStateViewModel _hour03;
        private CrewHourStateViewModel _hour04;
        private CrewHourStateViewModel _hour05;
        private CrewHourStateViewModel _hour06;
        private CrewHourStateViewModel _hour07;
        private CrewHourStateViewModel _hour08;
        private CrewHourStateViewModel _hour09;
        private CrewHourStateViewModel _hour10;
        private CrewHourStateViewModel _hour11;
        private CrewHourStateViewModel _hour12;
        private CrewHourStateViewModel _hour13;
        private CrewHourStateViewModel _hour14;
        private CrewHourStateViewModel _hour15;
        private CrewHourStateViewModel _hour16;
        private CrewHourStateViewModel _hour17;
        private CrewHourStateViewModel _hour18;
        private CrewHourStateViewModel _hour19;
        private CrewHourStateViewModel _hour20;
        private CrewHourStateViewModel _hour21;
        private CrewHourStateViewModel _hour22;
        private CrewHourStateViewModel _hour23;
        /// <summary>
        /// In this code these totals change only inside OnHourStatusChange, in steps of 0.5 or 1.
        /// Both steps are exact in binary floating point, so any run of additions and subtractions
        /// ends on a whole or half value with no rounding residue.
        /// </summary>
        private double _totalNormalHours;
        private double _totalOverTimeHours;
        private double _totalDrillHours;
        private double _totalMedicalHours;
        /// <summary>
        /// TotalHours and TotalRestHours are never adjusted step by step. OnHourStatusChange
        /// recomputes both from the category totals after every change.
        /// </summary>
        private double _totalHours;
        private double _totalRestHours;
        #endregion
        #region WorkAndRest KPI
        private KPI _workAndRestStatusColour;
        private string _workAndRestStatusShortCode;
        private string _workAndRestStatusDescription;
        #endregion
        #region Initialisation on Creation of Entity
        /// <summary>
        /// The date given here always replaces the entity's TransactionDate. This is a direct
        /// entity write, so it does not mark the record dirty or raise a change notification.
        /// </summary>
        public CrewMonthHistoryResponseViewModel(CrewMonthHistoryResponse entity, INavigationContext context,DateTime date, Action onIsWorkAndRestRecordUpdated,bool isStartMarkingDirty = true) : this(entity, context,isStartMarkingDirty)
        {
            // Entity comes from the chained constructor, so with a null entity the date argument
            // is simply not used.
            if (Entity != null)
            {
                Entity.TransactionDate = date;
            }

            // Until this line runs the field is null, and OnHourStatusChange skips a null
            // callback, so any earlier hour change only updates the totals.
            _onIsWorkAndRestRecordUpdated = onIsWorkAndRestRecordUpdated;
        }

        /// <summary>
        /// Every hour cell reports its state changes to OnHourStatusChange with its own column. All
        /// 24 must be created before the grid starts editing, or changes to a missing hour are
        /// never counted.
        /// </summary>
        private void InitialiseHours()
        {
            // All cells get the same handler, so every total is kept in this object. A cell
            // created with a different handler would change state without the totals moving.
            Hour00 = new CrewHourStateViewModel(NavigationContext, OnHourStatusChange);
            Hour01 = new CrewHourStateViewModel(NavigationContext, OnHourStatusChange);
            Hour02 = new CrewHourStateViewModel(NavigationContext, OnHourStatusChange);
            Hour03 = new CrewHourStateViewModel(NavigationContext, OnHourStatusChange);
            Hour04 = new CrewHourStateViewModel(NavigationContext, OnHourStatusChange);
            Hour05 = new CrewHourStateViewModel(NavigationContext, OnHourStatusChange);
            Hour06 = new CrewHourStateViewModel(NavigationContext, OnHourStatusChange);
            Hour07 = new CrewHourStateViewModel(NavigationContext, OnHourStatusChange);
            Hour08 = new CrewHourStateViewModel(NavigationContext, OnHourStatusChange);
            Hour09 = new CrewHourStateViewModel(NavigationContext, OnHourStatusChange);
            Hour10 = new CrewHourStateViewModel(NavigationContext, OnHourStatusChange);
            Hour11 = new CrewHourStateViewModel(NavigationContext, OnHourStatusChange);
            Hour12 = new CrewHourStateViewModel(NavigationContext, OnHourStatusChange);
            Hour13 = new CrewHourStateViewModel(NavigationContext, OnHourStatusChange);
            Hour14 = new CrewHourStateViewModel(NavigationContext, OnHourStatusChange);
            Hour15 = new CrewHourStateViewModel(NavigationContext, OnHourStatusChange);
            Hour16 = new CrewHourStateViewModel(NavigationContext, OnHourStatusChange);
            Hour17 = new CrewHourStateViewModel(NavigationContext, OnHourStatusChange);
            Hour18 = new CrewHourStateViewModel(NavigationContext, OnHourStatusChange);
            Hour19 = new CrewHourStateViewModel(NavigationContext, OnHourStatusChange);
            Hour20 = new CrewHourStateViewModel(NavigationContext, OnHourStatusChange);
            Hour21 = new CrewHourStateViewModel(NavigationContext, OnHourStatusChange);
            Hour22 = new CrewHourStateViewModel(NavigationContext, OnHourStatusChange);
            // The last cell covers column "23", which is also the last case that UpdateHours
            // accepts.
            Hour23 = new CrewHourStateViewModel(NavigationContext, OnHourStatusChange);
        }
        #endregion
        #region Updating Hours
        /// <summary>
        /// Maps an hour column "00" to "23" onto its pair of half-hour slots: hour n writes
        /// HourCount(2n+1) and HourCount(2n+2). For example, "13" writes HourCount27 and
        /// HourCount28. A column outside "00" to "23" matches no case and nothing is written.
        /// </summary>
        private void UpdateHours(string currentColumn, byte firstHalf, byte secondHalf)
        {
            // The switch compares strings exactly and case-sensitively, so "7" without its leading
            // zero, or a null column, matches no case and leaves every half-hour slot as it was.
            switch (currentColumn)
            {
                // Slot numbers start at 1, so hour "00" fills the first pair, HourCount1 and
                // HourCount2.
                case "00":
                    HourCount1 = firstHalf;
                    HourCount2 = secondHalf;
                    break;
                // Each later hour moves two slots on, so "01" writes slots 3 and 4 and "02" writes
                // slots 5 and 6.
                case "01":
                    HourCount3 = firstHalf;
                    HourCount4 = secondHalf;
                    break;
                case "02":
                    HourCount5 = firstHalf;
                    HourCount6 = secondHalf;
                    break;
                case "03":
                    HourCount7 = firstHalf;
                    HourCount8 = secondHalf;
                    break;
                case "04":
                    HourCount9 = firstHalf;
                    HourCount10 = secondHalf;
                    break;
                case "05":
                    HourCount11 = firstHalf;
                    HourCount12 = secondHalf;
                    break;
                case "06":
                    HourCount13 = firstHalf;
                    HourCount14 = secondHalf;
                    break;
                case "07":
                    HourCount15 = firstHalf;
                    HourCount16 = secondHalf;
                    break;
                case "08":
                    HourCount17 = firstHalf;
                    HourCount18 = secondHalf;
                    break;
                case "09":
                    HourCount19 = firstHalf;
                    HourCount20 = secondHalf;
                    break;
                // The pattern holds past the single digits: "10" gives 2 × 10 + 1 = 21 and 22.
                case "10":
                    HourCount21 = firstHalf;
                    HourCount22 = secondHalf;
                    break;
                case "11":
                    HourCount23 = firstHalf;
                    HourCount24 = secondHalf;
                    break;
                case "12":
                    HourCount25 = firstHalf;
                    HourCount26 = secondHalf;
                    break;
                case "13":
                    HourCount27 = firstHalf;
                    HourCount28 = secondHalf;
                    break;
                case "14":
                    HourCount29 = firstHalf;
                    HourCount30 = secondHalf;
                    break;
                case "15":
                    HourCount31 = firstHalf;
                    HourCount32 = secondHalf;
                    break;
                case "16":
                    HourCount33 = firstHalf;
                    HourCount34 = secondHalf;
                    break;
                case "17":
                    HourCount35 = firstHalf;
                    HourCount36 = secondHalf;
                    break;
                case "18":
                    HourCount37 = firstHalf;
                    HourCount38 = secondHalf;
                    break;
                case "19":
                    HourCount39 = firstHalf;
                    HourCount40 = secondHalf;
                    break;
                case "20":
                    HourCount41 = firstHalf;
                    HourCount42 = secondHalf;
                    break;
                case "21":
                    HourCount43 = firstHalf;
                    HourCount44 = secondHalf;
                    break;
                case "22":
                    HourCount45 = firstHalf;
                    HourCount46 = secondHalf;
                    break;
                // Hour "23" writes the last pair, 47 and 48, so the 24 columns cover 48 half-hour
                // slots in total.
                case "23":
                    HourCount47 = firstHalf;
                    HourCount48 = secondHalf;
                    break;
            }
        }

        /// <summary>
        /// Keeps the day totals in step when one hour cell changes state: first the previous
        /// state's share is subtracted, then the current state's share is added. Each half hour
        /// counts 0.5, so a whole hour counts 1 and a split hour adds 0.5 to each of its two
        /// categories. For example, going from NormalHour to OvertimeFirstHalfAndNormalSecondHalf
        /// leaves TotalNormalHours at minus 1 plus 0.5 and adds 0.5 to TotalOverTimeHours. The
        /// ErrorTemplate variants count exactly like their plain forms, so marking an hour as an
        /// error never changes any total.
        /// </summary>
        private void OnHourStatusChange(WorkAndRestHourState previousState, WorkAndRestHourState currentState, string currentColumn)
        {
            // Update hours based on previous state
            switch (previousState)
            {
                // A rest hour adds nothing to any total, so leaving it subtracts nothing. A state
                // with no case here also subtracts nothing, so a new state has to be added to both
                // switches or the totals will drift.
                case WorkAndRestHourState.RestHour:
                    break;
                // A state that fills only one half removes 0.5 from its category, whichever half
                // it was in.
                case WorkAndRestHourState.NormalSecondHalf:
                case WorkAndRestHourState.NormalFirstHalf:
                case WorkAndRestHourState.NormalSecondHalfErrorTemplate:
                case WorkAndRestHourState.NormalFirstHalfErrorTemplate:
                    TotalNormalHours -= 0.5;
                    break;
                // Overtime halves follow the same rule as normal halves, taking 0.5 off
                // TotalOverTimeHours.
                case WorkAndRestHourState.OvertimeSecondHalf:
                case WorkAndRestHourState.OvertimeFirstHalf:
                case WorkAndRestHourState.OvertimeSecondHalfErrorTemplate:
                case WorkAndRestHourState.OvertimeFirstHalfErrorTemplate:
                    TotalOverTimeHours -= 0.5;
                    break;
                case WorkAndRestHourState.DrillFirstHalf:
                case WorkAndRestHourState.DrillSecondHalf:
                case WorkAndRestHourState.DrillFirstHalfErrorTemplate:
                case WorkAndRestHourState.DrillSecondHalfErrorTemplate:
                    TotalDrillHours -= 0.5;
                    break;
                // A full hour in one category removes a whole 1 from that category's total.
                case WorkAndRestHourState.NormalHour:
                case WorkAndRestHourState.NormalHourErrorTemplate:
                    TotalNormalHours--;
                    break;
                // A mixed state removes 0.5 from each of its two categories. Which category sits
                // in which half does not matter to the totals; it matters only for the codes
                // written in the second switch.
                case WorkAndRestHourState.NormalFirstHourAndOvertimeSecondHalf:
                case WorkAndRestHourState.OvertimeFirstHalfAndNormalSecondHalf:
                case WorkAndRestHourState.NormalFirstHourAndOvertimeSecondHalfErrorTemplate:
                case WorkAndRestHourState.OvertimeFirstHalfAndNormalSecondHalfErrorTemplate:
                    TotalNormalHours -= 0.5;
                    TotalOverTimeHours -= 0.5;
                    break;
                case WorkAndRestHourState.DrillFirstHalfAndNormalSecondHalf:
                case WorkAndRestHourState.NormalFirstHalfAndDrillSecondHalf:
                case WorkAndRestHourState.DrillFirstHalfAndNormalSecondHalfErrorTemplate:
                case WorkAndRestHourState.NormalFirstHalfAndDrillSecondHalfErrorTemplate:
                    TotalNormalHours -= 0.5;
                    TotalDrillHours -= 0.5;
                    break;
                // Example: a cell going from OvertimeHour to DrillFirstHalfAndOvertimeSecondHalf
                // loses 1 from overtime in the first switch. The second switch then adds 0.5 to
                // overtime and 0.5 to drill and writes codes 3 and 2. Overall overtime drops by
                // 0.5, drill rises by 0.5 and TotalHours stays the same.
                case WorkAndRestHourState.DrillFirstHalfAndOvertimeSecondHalf:
                case WorkAndRestHourState.OvertimeFirstHalfAndDrillSecondHalf:
                case WorkAndRestHourState.DrillFirstHalfAndOvertimeSecondHalfErrorTemplate:
                case WorkAndRestHourState.OvertimeFirstHalfAndDrillSecondHalfErrorTemplate:
                    TotalOverTimeHours -= 0.5;
                    TotalDrillHours -= 0.5;
                    break;
                case WorkAndRestHourState.OvertimeHour:
                case WorkAndRestHourState.OvertimeHourErrorTemplate:
                    TotalOverTimeHours--;
                    break;
                case WorkAndRestHourState.DrillHour:
                case WorkAndRestHourState.DrillHourErrorTemplate:
                    TotalDrillHours--;
                    break;
                // Medical time has its own total, but the sum at the end leaves it out of
                // TotalHours.
                case WorkAndRestHourState.MedicalHour:
                case WorkAndRestHourState.MedicalHourErrorTemplate:
                    TotalMedicalHours--;
                    break;
                case WorkAndRestHourState.MedicalFirstHalf:
                case WorkAndRestHourState.MedicalSecondHalf:
                case WorkAndRestHourState.MedicalFirstHalfErrorTemplate:
                case WorkAndRestHourState.MedicalSecondHalfErrorTemplate:
                    TotalMedicalHours -= 0.5;
                    break;
                // Mixed medical states take 0.5 from TotalMedicalHours and 0.5 from the other
                // category, the same as every other mixed state.
                case WorkAndRestHourState.MedicalFirstHalfAndNormalSecondHalf:
                case WorkAndRestHourState.NormalFirstHalfAndMedicalSecondHalf:
                case WorkAndRestHourState.MedicalFirstHalfAndNormalSecondHalfErrorTemplate:
                case WorkAndRestHourState.NormalFirstHalfAndMedicalSecondHalfErrorTemplate:
                    TotalMedicalHours -= 0.5;
                    TotalNormalHours -= 0.5;
                    break;
                case WorkAndRestHourState.MedicalFirstHalfAndDrillSecondHalf:
                case WorkAndRestHourState.DrillFirstHalfAndMedicalSecondHalf:
                case WorkAndRestHourState.MedicalFirstHalfAndDrillSecondHalfErrorTemplate:
                case WorkAndRestHourState.DrillFirstHalfAndMedicalSecondHalfErrorTemplate:
                    TotalMedicalHours -= 0.5;
                    TotalDrillHours -= 0.5;
                    break;
                case WorkAndRestHourState.MedicalFirstHalfAndOvertimeSecondHalf:
                case WorkAndRestHourState.OvertimeFirstHalfAndMedicalSecondHalf:
                case WorkAndRestHourState.MedicalFirstHalfAndOvertimeSecondHalfErrorTemplate:
                case WorkAndRestHourState.OvertimeFirstHalfAndMedicalSecondHalfErrorTemplate:
                    TotalMedicalHours -= 0.5;
                    TotalOverTimeHours -= 0.5;
                    break;
                    
            }

            // Update hours based on current state
            switch (currentState)
            {
                // Only this second switch writes the half-hour codes through UpdateHours. The code
                // values used here are 0 rest, 1 normal, 2 overtime, 3 drill and 4 medical, given
                // first half then second half.
                case WorkAndRestHourState.RestHour:
                    // Rest adds to no total, and writing 0 and 0 clears any codes the column held.
                    // When the previous and current states are the same, the first switch removes
                    // exactly what this switch adds back, so only the codes are rewritten.
                    UpdateHours(currentColumn, 0, 0);
                    break;
                // A single-half state adds 0.5 and writes 0 into the half that stays rest, so
                // NormalSecondHalf writes 0 then 1.
                case WorkAndRestHourState.NormalSecondHalf:
                case WorkAndRestHourState.NormalSecondHalfErrorTemplate:
                    TotalNormalHours += 0.5;
                    UpdateHours(currentColumn, 0, 1);
                    break;
                case WorkAndRestHourState.OvertimeSecondHalf:
                case WorkAndRestHourState.OvertimeSecondHalfErrorTemplate:
                    TotalOverTimeHours += 0.5;
                    UpdateHours(currentColumn, 0, 2);
                    break;
                case WorkAndRestHourState.DrillSecondHalf:
                case WorkAndRestHourState.DrillSecondHalfErrorTemplate:
                    TotalDrillHours += 0.5;
                    UpdateHours(currentColumn, 0, 3);
                    break;
                case WorkAndRestHourState.NormalFirstHalf:
                case WorkAndRestHourState.NormalFirstHalfErrorTemplate:
                    TotalNormalHours += 0.5;
                    UpdateHours(currentColumn, 1, 0);
                    break;
                case WorkAndRestHourState.NormalHour:
                case WorkAndRestHourState.NormalHourErrorTemplate:
                    // Going back to rest writes 0,0 to the column, so the stored half hours stay
                    // in step with the totals.
                    UpdateHours(currentColumn, 1, 1);
                    TotalNormalHours++;
                    break;
                // A mixed state writes its first-half code and then its second-half code in the
                // order of its name, so normal then overtime gives 1 then 2.
                case WorkAndRestHourState.NormalFirstHourAndOvertimeSecondHalf:
                case WorkAndRestHourState.NormalFirstHourAndOvertimeSecondHalfErrorTemplate:
                    TotalNormalHours += 0.5;
                    TotalOverTimeHours += 0.5;
                    UpdateHours(currentColumn, 1, 2);
                    break;
                case WorkAndRestHourState.NormalFirstHalfAndDrillSecondHalf:
                case WorkAndRestHourState.NormalFirstHalfAndDrillSecondHalfErrorTemplate:
                    TotalNormalHours += 0.5;
                    TotalDrillHours += 0.5;
                    UpdateHours(currentColumn, 1, 3);
                    break;
                // The overtime cases reuse code 2 in whichever half is overtime. A first half
                // alone gives 2 then 0.
                case WorkAndRestHourState.OvertimeFirstHalf:
                case WorkAndRestHourState.OvertimeFirstHalfErrorTemplate:
                    TotalOverTimeHours += 0.5;
                    UpdateHours(currentColumn, 2, 0);
                    break;
                case WorkAndRestHourState.OvertimeFirstHalfAndNormalSecondHalf:
                case WorkAndRestHourState.OvertimeFirstHalfAndNormalSecondHalfErrorTemplate:
                    TotalOverTimeHours += 0.5;
                    TotalNormalHours += 0.5;
                    UpdateHours(currentColumn, 2, 1);
                    break;
                case WorkAndRestHourState.OvertimeHour:
                case WorkAndRestHourState.OvertimeHourErrorTemplate:
                    TotalOverTimeHours++;
                    UpdateHours(currentColumn, 2, 2);
                    break;
                case WorkAndRestHourState.OvertimeFirstHalfAndDrillSecondHalf:
                case WorkAndRestHourState.OvertimeFirstHalfAndDrillSecondHalfErrorTemplate:
                    TotalOverTimeHours += 0.5;
                    TotalDrillHours += 0.5;
                    UpdateHours(currentColumn, 2, 3);
                    break;
                // Drill uses code 3, so a drill first half writes 3 then 0 and a full drill hour
                // writes 3 and 3.
                case WorkAndRestHourState.DrillFirstHalf:
                case WorkAndRestHourState.DrillFirstHalfErrorTemplate:
                    TotalDrillHours += 0.5;
                    UpdateHours(currentColumn, 3, 0);
                    break;
                case WorkAndRestHourState.DrillFirstHalfAndNormalSecondHalf:
                case WorkAndRestHourState.DrillFirstHalfAndNormalSecondHalfErrorTemplate:
                    TotalDrillHours += 0.5;
                    TotalNormalHours += 0.5;
                    UpdateHours(currentColumn, 3, 1);
                    break;
                case WorkAndRestHourState.DrillFirstHalfAndOvertimeSecondHalf:
                case WorkAndRestHourState.DrillFirstHalfAndOvertimeSecondHalfErrorTemplate:
                    TotalDrillHours += 0.5;
                    TotalOverTimeHours += 0.5;
                    UpdateHours(currentColumn, 3, 2);
                    break;
                case WorkAndRestHourState.DrillHour:
                case WorkAndRestHourState.DrillHourErrorTemplate:
                    TotalDrillHours++;
                    UpdateHours(currentColumn, 3, 3);
                    break;
                // Medical uses code 4 in both halves. This case raises TotalMedicalHours by 1 and
                // leaves TotalHours unchanged.
                case WorkAndRestHourState.MedicalHour:
                case WorkAndRestHourState.MedicalHourErrorTemplate:
                    TotalMedicalHours++;
                    UpdateHours(currentColumn, 4, 4);
                    break;
                case WorkAndRestHourState.MedicalFirstHalf:
                case WorkAndRestHourState.MedicalFirstHalfErrorTemplate:
                    TotalMedicalHours += 0.5;
                    UpdateHours(currentColumn, 4, 0);
                    break;
                // This is the only single-half medical case with the medical code in the second
                // slot, giving 0 then 4.
                case WorkAndRestHourState.MedicalSecondHalf:
                case WorkAndRestHourState.MedicalSecondHalfErrorTemplate:
                    TotalMedicalHours += 0.5;
                    UpdateHours(currentColumn, 0, 4);
                    break;
                case WorkAndRestHourState.MedicalFirstHalfAndNormalSecondHalf:
                case WorkAndRestHourState.MedicalFirstHalfAndNormalSecondHalfErrorTemplate:
                    TotalMedicalHours += 0.5;
                    TotalNormalHours += 0.5;
                    UpdateHours(currentColumn, 4, 1);
                    break;
                case WorkAndRestHourState.NormalFirstHalfAndMedicalSecondHalf:
                case WorkAndRestHourState.NormalFirstHalfAndMedicalSecondHalfErrorTemplate:
                    TotalMedicalHours += 0.5;
                    TotalNormalHours += 0.5;
                    UpdateHours(currentColumn, 1, 4);
                    break;
                // For a medical and drill mix, the half order decides the codes: medical first
                // writes 4 then 3, while the next case, drill first, writes 3 then 4.
                case WorkAndRestHourState.MedicalFirstHalfAndDrillSecondHalf:
                case WorkAndRestHourState.MedicalFirstHalfAndDrillSecondHalfErrorTemplate:
                    TotalMedicalHours += 0.5;
                    TotalDrillHours += 0.5;
                    UpdateHours(currentColumn, 4, 3);
                    break;
                case WorkAndRestHourState.DrillFirstHalfAndMedicalSecondHalf:
                case WorkAndRestHourState.DrillFirstHalfAndMedicalSecondHalfErrorTemplate:
                    TotalMedicalHours += 0.5;
                    TotalDrillHours += 0.5;
                    UpdateHours(currentColumn, 3, 4);
                    break;
                case WorkAndRestHourState.MedicalFirstHalfAndOvertimeSecondHalf:
                case WorkAndRestHourState.MedicalFirstHalfAndOvertimeSecondHalfErrorTemplate:
                    TotalMedicalHours += 0.5;
                    TotalOverTimeHours += 0.5;
                    UpdateHours(currentColumn, 4, 2);
                    break;
                case WorkAndRestHourState.OvertimeFirstHalfAndMedicalSecondHalf:
                case WorkAndRestHourState.OvertimeFirstHalfAndMedicalSecondHalfErrorTemplate:
                    TotalMedicalHours += 0.5;
                    TotalOverTimeHours += 0.5;
                    UpdateHours(currentColumn, 2, 4);
                    break;
            }

            // Update total hours and rest hours
            TotalHours = TotalNormalHours + TotalOverTimeHours + TotalDrillHours;
            // Worked out from a fixed 24-hour day. It goes below zero only if the work totals pass
            // 24, which the subtract-then-add bookkeeping prevents as long as every state change
            // is reported.
            TotalRestHours = 24 - TotalHours;

            // Called after every change to an hour, once the totals are up to date, so the owner
            // sees the new values. This callback is only set by the constructor that takes a date,
            // so with the other constructor nothing is notified.
            if (_onIsWorkAndRestRecordUpdated != null)
            {
                _onIsWorkAndRestRecordUpdated();
            }
        }
        #endregion

        /// <summary>
        /// This is the optional owner notification for hour changes. Null means nobody is told. The
        /// constructor that takes a date sets it, and Cleanup clears it.
        /// </summary>
        private Action _onIsWorkAndRestRecordUpdated;
        /// <summary>
        /// Releases the comment list, the update callback and all 24 hour cells before the base
        /// cleanup runs. Clearing the callback stops any later hour change from calling back into
        /// the owner. Each field is checked for null, so calling this a second time does nothing.
        /// </summary>
        public override void Cleanup()
        {
            if (_comments != null) 
            { 
                // The list is cleared before its reference is dropped, so any other holder of the
                // same list also sees it empty.
                _comments.Clear();
                // With the reference dropped, a second Cleanup finds null and skips this block.
                _comments = null;
            }
            if (_onIsWorkAndRestRecordUpdated != null)
            {
                _onIsWorkAndRestRecordUpdated = null;
            }
            if (_hour00 != null)
            {
                // Each hour cell runs its own Cleanup before its field is set to null.
                _hour00.Cleanup();
                // Setting the field to null after its Cleanup stops a repeat call from cleaning
                // the same cell twice.
                _hour00 = null;
            }
            if (_hour01 != null)
            {
                _hour01.Cleanup();
                _hour01 = null;
            }
            if (_hour02 != null)
            {
                _hour02.Cleanup();
                _hour02 = null;
            }
            if (_hour03 != null)
            {
                _hour03.Cleanup();
                _hour03 = null;
            }
            if (_hour04 != null)
            {
                _hour04.Cleanup();
                _hour04 = null;
            }
            if (_hour05 != null)
            {
                _hour05.Cleanup();
                _hour05 = null;
            }
            if (_hour06 != null)
            {
                _hour06.Cleanup();
                _hour06 = null;
            }
            if (_hour07 != null)
            {
                _hour07.Cleanup();
                _hour07 = null;
            }
            if (_hour08 != null)
            {
                _hour08.Cleanup();
                _hour08 = null;
            }
            if (_hour09 != null)
            {
                _hour09.Cleanup();
                _hour09 = null;
            }
            if (_hour10 != null)
            {
                _hour10.Cleanup();
                _hour10 = null;
            }
            if (_hour11 != null)
            {
                _hour11.Cleanup();
                _hour11 = null;
            }
            if (_hour12 != null)
            {
                _hour12.Cleanup();
                _hour12 = null;
            }
            if (_hour13 != null) 
            { 
                _hour13.Cleanup();
                _hour13 = null;
            }
            if (_hour14 != null)
            {
                _hour14.Cleanup();
                _hour14 = null;
            }
            if (_hour15 != null)
            {
                _hour15.Cleanup();
                _hour15 = null;
            }
            if (_hour16 != null)
            {
                _hour16.Cleanup();
                _hour16 = null;
            }
            if (_hour17 != null)
            {
                _hour17.Cleanup();
                _hour17 = null;
            }
            if (_hour18 != null)
            {
                _hour18.Cleanup();
                _hour18 = null;
            }
            if (_hour19 != null)
            {
                _hour19.Cleanup();
                _hour19 = null;
            }
            if (_hour20 != null)
            {
                _hour20.Cleanup();
                _hour20 = null;
            }
            if (_hour21 != null)
            {
                _hour21.Cleanup();
                _hour21 = null;
            }
            if (_hour22 != null)
            {
                _hour22.Cleanup();
                _hour22 = null;
            }
            // This is the last cell. After a first call every field here is null, so a repeat call
            // skips every block and only base.Cleanup runs again.
            if (_hour23 != null)
            {
                _hour23.Cleanup();
                _hour23 = null;
            }

            // The base cleanup runs last, after this class has released its own resources.
            base.Cleanup();
        }
    }
}
